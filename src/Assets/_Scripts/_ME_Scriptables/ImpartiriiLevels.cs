/*
 * Serializable holder grouping one level's first-term number slots, second-term slot, question,
 * answer slots and two hover arrays.
 */
using System;
using UnityEngine;

[Serializable]
public class ImpartiriiLevels
{
    public ImpartiriiNumber[] questionNumbersTerm1;
    public ImpartiriiNumber questionNumbersTerm2;
    public ImpartiriiQuestion question;
    public ImpartiriiNumber[] asnwers;

    public GameObject[] badHovers;
    public GameObject[] hovers;
}
