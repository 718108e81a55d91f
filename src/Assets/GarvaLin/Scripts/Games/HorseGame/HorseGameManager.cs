/*
 * Sets up and runs one round of a column-addition puzzle and judges the player's answer.
 * PutQuestion draws random digits for three terms, has HorseQuestion show them and their sum, and
 * then fills the expected-answer lists from the asnwers digits. Input runs in three steps:
 * clicking a hover slot selects it, clicking a digit button writes that digit into the selected
 * slot, and the check button compares every slot pair against the expected lists. A wrong check
 * costs a life and restores the lists, and the game ends through die(1) on success or die(0) when
 * no lives are left.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using EduSoft;
using EduUtils.DB.School;
using EduUtils.GameUtil;
using EduUtils.Interface.DRM.Core.V4.Api;
using EduUtils.Interface.DRM.Core.V4.Utils.Tracker;
using EduUtils.Events;
using EduUtils.Notifications;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.UGUI;
using SVGImporter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Color = UnityEngine.Color;

public class HorseGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX;
    public AudioClip badFX;

    public GameObject checkButton;
    
    public HorseQuestion question;

    /// <summary>
    /// Digits of the three generated terms; index 0 is the leading digit and is drawn with tighter
    /// limits than the rest.
    /// </summary>
    public AppleNumber[] termen1Raspuns;
    public AppleNumber[] termen2Raspuns;
    public AppleNumber[] termen3Raspuns;
    /// <summary>
    /// Read by AddToCorrcetLists as tens/units pairs, with the last two entries forming the final
    /// answer pair.
    /// </summary>
    public AppleNumber[] asnwers;

    public ObjectSequence[] buttons;

    /// <summary>
    /// Must line up pairwise with the asnwers layout: tens at even indices, units at odd, last two
    /// for the final answer.
    /// </summary>
    public HorseHover[] hovers; //zecimale, unitati..zecimale, unitati, raspuns1, raspuns2

    [ReadOnly]
    public int currentAnswer = 0;
    
    /// <summary>
    /// Gates all three input handlers; it stays false until PutQuestion finishes and is set back to
    /// false when the game ends.
    /// </summary>
    private bool canClick = false;

    [ReadOnly]
    public HorseHover tempHover;

    [ReadOnly]
    public List<int> correctNumbersZecimaleList;
    [ReadOnly]
    public List<int> correctNumbersUnitatiList;
    [ReadOnly]
    public List<int> correctAnswerList;
    
    /// <summary>
    /// Snapshot of every slot's digit after the last failed check, so an unchanged resubmission can
    /// be ignored.
    /// </summary>
    private int[] lastNumbers = new int[0];

    private SoundManager sManager;

    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    
    /// <summary>
    /// Kept so a new error sound can stop the one still playing instead of overlapping it.
    /// </summary>
    private AudibleSound badSound;
    
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        foreach (ObjectSequence b in buttons)
        {
            b.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doButtonClick;
        }
        foreach (HorseHover hover in hovers)
        {
            hover.gameObject.AddComponent<HorseHoverEvent>().MouseEvent += doHoverClick;
        }
        checkButton.AddComponent<MouseEventSystem>().MouseEvent += doCheckButtonClick;
        
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;

        PutQuestion();
    }

    private void doCheckButtonClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            // Counts slots whose digit matches the snapshot. Before the first failed check the
            // snapshot is all zeros, so untouched slots also count as unchanged.
            int unchangedCount = 0;
            for (int i = 0; i < lastNumbers.Length; i++)
            {
                if (lastNumbers[i] == hovers[i].hoverNumber)
                {
                    unchangedCount++;
                }
            }

            // When every slot is unchanged, nothing was edited since the last check, so it returns
            // without costing a life.
            if (correctNumbersZecimaleList.Count + correctNumbersUnitatiList.Count + correctAnswerList.Count == unchangedCount)
            {
                return;
            }
            
            // Clears the bad marks from the previous check before new ones are set.
            foreach (HorseHover hover in hovers)
            {
                hover.sequence.setCurrentChildIndex(0);
            }
            for (int i = 0; i < hovers.Length; i += 2)
            {
                if (i < hovers.Length - 2)
                {
                    // Looks up the tens digit among the still-unmatched pairs, so the pairs can be
                    // entered in any order.
                    if (correctNumbersZecimaleList.Contains(hovers[i].hoverNumber))
                    {
                        int index = correctNumbersZecimaleList.IndexOf(hovers[i].hoverNumber);
                        Debug.Log(index);
                        if (hovers[i].hoverNumber == correctNumbersZecimaleList[index] && 
                            hovers[i + 1].hoverNumber == correctNumbersUnitatiList[index])
                        {
                            // Consumes the matched pair, so two slots holding the same pair cannot
                            // both match a single expected entry.
                            correctNumbersZecimaleList.Remove(hovers[i].hoverNumber);
                            correctNumbersUnitatiList.Remove(hovers[i + 1].hoverNumber);
                        }
                        else
                        {
                            hovers[i].SetHoverBad();
                            hovers[i+1].SetHoverBad();
                        }
                    }
                    else
                    {
                        hovers[i].SetHoverBad();
                        hovers[i+1].SetHoverBad();
                    }
                }
                else
                {
                    Debug.Log(correctAnswerList.IndexOf(hovers[i].hoverNumber));
                    // Unlike the other pairs, the final pair must match position for position.
                    if (hovers[i].hoverNumber == correctAnswerList[0] && 
                        hovers[i + 1].hoverNumber == correctAnswerList[1])
                    {
                        correctAnswerList.Remove(hovers[i].hoverNumber);
                        correctAnswerList.Remove(hovers[i + 1].hoverNumber);
                    }
                    else
                    {
                        hovers[i].SetHoverBad();
                        hovers[i+1].SetHoverBad();
                    }
                }
            }
            
            // All lists empty means every pair was matched.
            if (correctNumbersZecimaleList.Count == 0 &&
                correctAnswerList.Count == 0 &&
                correctNumbersUnitatiList.Count == 0)
            {
                canClick = false;
                sManager.Play(goodFXClip);
                Debug.Log("End Game Good");
                die(1);
            }
            else
            {
                if (life.decreaseLifes() <= 0)
                {
                    canClick = false;
                    Debug.Log("End Game Bad");
                    die(0);
                    return;
                }
                else
                {
                    // Refills the lists because the matches above removed entries from them.
                    AddToCorrcetLists();
                }
                if(badSound!=null)
                    badSound.Stop();
                badSound = sManager.Play(badFXClip);
                int length = correctNumbersZecimaleList.Count + correctNumbersUnitatiList.Count + correctAnswerList.Count;
                // Records the current digits for the next unchanged check; this needs hovers to be
                // no longer than the combined list count.
                System.Array.Resize(ref lastNumbers, length);
                for (int i = 0; i < hovers.Length; i++)
                {
                    lastNumbers[i] = hovers[i].hoverNumber;
                }
            }
        }
    }

    private void doHoverClick(HorseHover target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            // Clicking the selected slot again deselects it; clicking another slot moves the
            // selection and its blinking there.
            if(tempHover==target)
            {
                tempHover.DoFadeHover(false);
                tempHover = null;
            }
            else
            {
                if (tempHover != null)
                    tempHover.DoFadeHover(false);
                tempHover = target;
                tempHover.DoFadeHover(true);
            }
            
        }
            
    }

    private void doButtonClick(ObjectSequence button, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick && tempHover!=null)
        {
            // The button's current child index is the digit it stands for; the selection is
            // cleared so each click fills a single slot.
            tempHover.SetNumber(button.CurrentChildIndex);
            tempHover = null;
        }
        if (type == MouseEventType.ENTER && canClick)
        {
            // Enlarges the button's parent while the pointer is over it, and EXIT restores it.
            button.transform.parent.localScale = Vector3.one * 1.3f;
        }
        if (type == MouseEventType.EXIT && canClick)
        {
            button.transform.parent.localScale = Vector3.one;
        }
    }

    private void PutQuestion()
    {
        foreach (AppleNumber number in termen1Raspuns)
        {
            number.PutNumber(number.minNumber, number.maxNumber);
        }

        for (int i = 0; i < termen2Raspuns.Length; i++)
        {
            if (i == 0)
            {
                // The second term's leading digit is capped one below the first term's leading
                // digit.
                termen2Raspuns[i].PutNumber(termen2Raspuns[i].minNumber, (termen1Raspuns[0].currentNumber - 1));
            }
            else
            {
                // The other digits are redrawn until they differ from the first term's digit in
                // the same column.
                do
                {
                    termen2Raspuns[i].PutNumber(termen2Raspuns[i].minNumber, termen2Raspuns[i].maxNumber);
                } while (termen2Raspuns[i].currentNumber == termen1Raspuns[i].currentNumber);
            }
        }
        
        for (int i = 0; i < termen3Raspuns.Length; i++)
        {
            if (i == 0)
            {
                int maxIt = termen1Raspuns[i].currentNumber + termen2Raspuns[i].currentNumber;
                // Caps the leading digits' sum below 9. Example: first term 5 and second term 2
                // give 9-7-1 = 1, and 1 is not above 2-1, so the third digit is drawn up to 1.
                maxIt = 9 - maxIt - 1;
                if (maxIt > termen2Raspuns[0].currentNumber - 1)
                    maxIt = termen2Raspuns[0].currentNumber - 1;
                termen3Raspuns[i].PutNumber(termen3Raspuns[i].minNumber, maxIt);
            }
            else
            {
                int maxIt = termen1Raspuns[i].currentNumber + termen2Raspuns[i].currentNumber;
                // Example: column digits 8 and 6 give 19-14 = 5, so the third digit is drawn up to
                // 5. Small sums are clamped to 9.
                maxIt = 19 - maxIt;
                if (maxIt >= 9)
                    maxIt = 9;

                // Redrawn until it differs from both other digits in its column.
                do
                {
                    termen3Raspuns[i].PutNumber(termen3Raspuns[i].minNumber, maxIt);
                } while (termen3Raspuns[i].currentNumber == termen2Raspuns[i].currentNumber ||
                         termen3Raspuns[i].currentNumber == termen1Raspuns[i].currentNumber);
            }
        }
        
        question.Init();
        question.InitFigura();

        // Fresh lists are created because the check step removes entries from them.
        correctNumbersZecimaleList = new List<int>();
        correctNumbersUnitatiList = new List<int>();
        correctAnswerList = new List<int>();
        
        AddToCorrcetLists();
        int length = correctNumbersZecimaleList.Count + correctNumbersUnitatiList.Count + correctAnswerList.Count;
        System.Array.Resize(ref lastNumbers, length);
        // Zeros the snapshot; a first check with every slot left at 0 is treated as unchanged.
        for (int i = 0; i < lastNumbers.Length; i++)
        {
            lastNumbers[i] = 0;
        }
    
        canClick = true;
    }

    void AddToCorrcetLists()
    {
        correctNumbersZecimaleList.Clear();
        correctNumbersUnitatiList.Clear();
        correctAnswerList.Clear();
        // Example: with 8 entries, indices 0,2,4 give tens, 1,3,5 give units, and 6,7 give the
        // final answer.
        for (int i = 0; i < asnwers.Length-2; i += 2)
        {
            correctNumbersZecimaleList.Add(asnwers[i].currentNumber);
        }

        for (int i = 1; i < asnwers.Length -2; i += 2)
        {
            correctNumbersUnitatiList.Add(asnwers[i].currentNumber);
        }

        for (int i = asnwers.Length - 2; i < asnwers.Length; i++)
        {
            correctAnswerList.Add(asnwers[i].currentNumber);
        }
    }
}
