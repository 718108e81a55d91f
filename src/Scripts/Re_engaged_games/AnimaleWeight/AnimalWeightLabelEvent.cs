/*
 * Mouse event component whose handlers receive an AnimalWeightLabel as their target.
 */
using UnityEngine;
using EduUtils.Events;

public class AnimalWeightLabelEvent : GenericMouseEvent<AnimalWeightLabel>
{

}
