/*
 * Runs a division exercise. Each round picks a random level layout and generates a divisor and a
 * dividend that it divides exactly. The player fills the answer slots digit by digit with the
 * number buttons, undoes with the eraser and submits with the check button. A correct submission
 * plays a star effect and, after a delay, either ends the game once toAsk rounds have been put or
 * fades the screen, whose INVISIBLE event starts the next round. A wrong submission costs a life,
 * and the game ends when lives run out.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Extensions;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using DG.Tweening.Core.Easing;

public class ImpartiriiGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip clickFX;
    public AudioClip goodFX;
    public AudioClip badFX;

    // obiectele 
    public GameObject[] levelsGameObject;
    public ImpartiriiLevels[] levels;
    public GameObject eraser;
    public GameObject checkButton;
    public Transform starSpawnPos;
    public ParticleSystem starFX;

    public ObjectSequence[] buttons;

    [ReadOnly]
    public List<int> correctAnswersIndex = new List<int>();
    [ReadOnly]
    public List<int> playerInput = new List<int>();
    [ReadOnly]
    public int currentAnswer;


    /// <summary>
    /// This copies the last submitted input so that a repeated check of unchanged digits can be
    /// ignored.
    /// </summary>
    private int[] lastInput = new int[0];
    /// <summary>
    /// This is false between rounds and after the game ends, so clicks and hover scaling are
    /// ignored at those times.
    /// </summary>
    private bool canClick;

    // probleme 
    [ReadOnly]
    public float total;
    [ReadOnly]
    public int levelIndex;
    private Randomizer levelRandom;

    // nr intrebari 
    public int toAsk;
    [ReadOnly]
    public int asked;

    // FX 
    private SoundManager sManager;
    private SoundClip clickFXClip;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private AudibleSound badSound;
    private AudibleSound clickSound;



    // fade
    private FadeScreen fadeScreen;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // The fade screen starts invisible, and its INVISIBLE event starts every round after the
        // first.
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;
        levelRandom = new Randomizer(levelsGameObject, false);

        // nr pt impartire
        foreach (ObjectSequence seq in buttons)
        {
            // Each digit button reports with its ObjectSequence, whose current child index is the
            // digit that button enters.
            seq.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doButtonClick;
        }

        // stergere
        eraser.AddComponent<MouseEventSystem>().MouseEvent += doEraserClick;
        checkButton.AddComponent<MouseEventSystem>().MouseEvent += doCheckProblem;

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        // The first round is put directly, without a fade.
        PutQuestion();
    }

    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        if (state == FadeState.INVISIBLE)
        {
            PutQuestion();
        }
    }

    private void LoadLevel()
    {
        // asked already includes the round just solved, so with toAsk at 5 the game ends after the
        // fifth correct round.
        if (asked >= toAsk)
        {
            sManager.Play(goodFXClip);
            Debug.Log("End game good");
            die(1);
        }
        else
        {
            // The next round starts from the fade's INVISIBLE event, not from here.
            fadeScreen.FadeInOut(0.7f, 0.5f);
        }
    }
    private void doCheckProblem(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {
            // acolada 1
            if (correctAnswersIndex.Count == playerInput.Count)
            {
                bool hasChanged = false;
                // Each slot is compared with the previous submission and then copied over it. If
                // nothing changed, the click returns early, so no life is lost for resubmitting.
                System.Array.Resize(ref lastInput, playerInput.Count);

                // verific sa aiba valorile diferite cand apas din nou sa nu ma ia in considerare 
                for (int i = 0; i < lastInput.Length; i++)
                {
                    // daca da intra in acolada 2
                    if (hasChanged == false && lastInput[i] != playerInput[i])
                    {
                        // sa nu mai verifice 
                        hasChanged = true;
                    }
                    lastInput[i] = playerInput[i];
                }

                // daca nu sunt valabil pot trimite valori
                if (hasChanged == false)
                {
                    return;
                }
                int correctAnswerNumb = 0;

                // This resets the button from its hovered 0.8 scale back to 0.6.
                target.transform.localScale = Vector3.one * 0.6f;
                // Slots are compared position by position; each wrong slot shows its bad marker
                // and each right one hides it.
                for (int i = 0; i < correctAnswersIndex.Count; i++)
                {
                    // gasesti un match 
                    if (correctAnswersIndex[i] == playerInput[i])
                    {
                        correctAnswerNumb++;
                        levels[levelIndex].badHovers[i].SetActive(false);
                    }
                    else
                    {
                        levels[levelIndex].badHovers[i].SetActive(true);
                    }
                }

                // corect answer totul corect 
                if (correctAnswerNumb == correctAnswersIndex.Count)
                {
                    sManager.Play(goodFXClip);
                    canClick = false;

                    Instantiate(starFX, starSpawnPos.position, Quaternion.identity);
                    // LoadLevel runs 1.5 seconds later, and canClick stays false until the next
                    // round sets it.
                    Invoke("LoadLevel", 1.5f);
                }
                else
                {
                    // Stopping the previous bad sound keeps rapid wrong answers from overlapping.
                    if (badSound != null)
                    {
                        badSound.Stop();
                    }
                    badSound = sManager.Play(badFXClip);
                    // inima
                    if (life.decreaseLifes()<=0)
                    {
                        Debug.Log("End game bad");
                        die(0);
                        canClick = false;
                        return;
                    }
                }
            }
            else
            {
                Debug.Log("Empty spot");
            }
        }

        // pt animatie la hover 
        if (type == MouseEventType.ENTER && canClick)
        {
            target.transform.localScale = Vector3.one * 0.8f;
        }
        if (type == MouseEventType.EXIT && canClick)
        {
            target.transform.localScale = Vector3.one * 0.6f;
        }
    }


    // stergere
    private void doEraserClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {
            if (clickSound != null)
            {
                clickSound.Stop();
            }
            clickSound = sManager.Play(clickFXClip);
            // At the first slot there is nothing to erase.
            if (currentAnswer > 0)
            {
                // hover answer
                if (correctAnswersIndex.Count > currentAnswer)
                {
                    levels[levelIndex].hovers[currentAnswer].SetActive(false);
                }

                // hover question
                currentAnswer--;
                levels[levelIndex].badHovers[currentAnswer].SetActive(false);

                // trec inapoi 
                playerInput.RemoveAt(currentAnswer);

                levels[levelIndex].asnwers[currentAnswer].gameObject.SetActive(false);
                levels[levelIndex].hovers[currentAnswer].SetActive(true);

                // An incomplete answer can't be checked, so the check button is hidden again.
                if (checkButton.activeInHierarchy)
                {
                    checkButton.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.Log("Can't erase");
            }
        }

        // pt animatie la hover 
        if (type == MouseEventType.ENTER && canClick)
        {
            target.transform.localScale = Vector3.one * 1.3f;
        }
        if (type == MouseEventType.EXIT && canClick)
        {
            target.transform.localScale = Vector3.one * 1f;
        }
    }

    // nr pt impartire
    private void doButtonClick(ObjectSequence target, MouseEventType type)
    {
        // on click 
        if (type == MouseEventType.CLICK && canClick)
        {
            if (clickSound != null)
            {
                clickSound.Stop();
            }
            clickSound = sManager.Play(clickFXClip);
            // Clicks after the last slot is filled are ignored.
            if (currentAnswer < correctAnswersIndex.Count)
            {
                int index = target.CurrentChildIndex;

                // pun in raspuns 
                playerInput.Add(index);
                levels[levelIndex].asnwers[currentAnswer].SetNumber(index);
                levels[levelIndex].asnwers[currentAnswer].gameObject.SetActive(true);

                currentAnswer++;

                // hover pt urmatorul raspuns
                if (currentAnswer < correctAnswersIndex.Count)
                {
                    levels[levelIndex].hovers[currentAnswer].SetActive(true);
                    levels[levelIndex].hovers[currentAnswer-1].SetActive(false);
                }
                else
                {
                    levels[levelIndex].hovers[currentAnswer-1].SetActive(false);
                }

                // butonul de verificare
                if (correctAnswersIndex.Count == playerInput.Count)
                {
                    checkButton.SetActive(true);
                }
            }
            else
            {
                Debug.Log("Can't add");
            }
        }

        // pt animatie la hover 
        if (type == MouseEventType.ENTER && canClick)
        {
            // Digit buttons scale their parent, while the eraser and the check button scale
            // themselves.
            target.transform.parent.localScale = Vector3.one * 1.3f;
        }
        if (type == MouseEventType.EXIT && canClick)
        {
            target.transform.parent.localScale = Vector3.one * 1f;
        }

    }

    // docket-ul de mijloc
    private void PutQuestion()
    {
        asked++;

        // This hides the previous layout; on the first call that is the layout at index 0.
        levelsGameObject[levelIndex].SetActive(false);
        // Once the layout randomizer reports no numbers left, it is reset before the next draw.
        if (!levelRandom.randomRule.hasNumbersLeft())
        {
            levelRandom.randomRule.Reset();
        }
        levelIndex = levelRandom.getRandom(false);
        levelsGameObject[levelIndex].SetActive(true);

        // primul termen raspuns
        levels[levelIndex].questionNumbersTerm1[0].PutNumberRandom(levels[levelIndex].questionNumbersTerm1[0].minNumber, levels[levelIndex].questionNumbersTerm1[0].maxNumber);

        // al doilea termen raspuns
        levels[levelIndex].questionNumbersTerm2.PutNumberRandom(levels[levelIndex].questionNumbersTerm2.minNumber, levels[levelIndex].questionNumbersTerm2.maxNumber);

        // impartitorul
        int dividend;
        // The first part of the dividend and the divisor are drawn above; this loop keeps
        // redrawing the last digit while the composed dividend is not an exact multiple of the
        // divisor. For example, with a first part of 4 and a divisor of 3, a draw giving 42, 45 or
        // 48 ends the loop.
        Randomizer tRandomUnit = new Randomizer(levels[levelIndex].questionNumbersTerm1[1].minNumber, levels[levelIndex].questionNumbersTerm1[1].maxNumber, false);

        do
        {
            // nr la sfarsit
            int numberToSet = tRandomUnit.getRandom(false);
            // The digit goes both to the display and to currentNumber, so later reads see the
            // value that is shown.
            levels[levelIndex].questionNumbersTerm1[1].number.setCurrentChildIndex(numberToSet);
            levels[levelIndex].questionNumbersTerm1[1].currentNumber = numberToSet;

            // compun nr + validez impartirea corecta
            dividend = ComposeNumber(levels[levelIndex].questionNumbersTerm1[0].currentNumber, numberToSet);
        } while (CheckNumbers(dividend, levels[levelIndex].questionNumbersTerm2.currentNumber));


        // This integer division is exact because of the loop above.
        total = dividend / levels[levelIndex].questionNumbersTerm2.currentNumber;
        
        // produsul celor 2 termeni raspuns
        levels[levelIndex].question.Init();


        // cand apas butonul 
        currentAnswer = 0;

        // hover 
        levels[levelIndex].hovers[currentAnswer].SetActive(true);
        
        // forme pt impartire
        correctAnswersIndex.Clear();
        playerInput.Clear();
        // Every answer slot stays hidden until the player types into it, and skipped slots get no
        // expected digit.
        for (int i = 0; i < levels[levelIndex].asnwers.Length; i++)
        {
            levels[levelIndex].asnwers[i].gameObject.SetActive(false);
            if (levels[levelIndex].asnwers[i].skip == false)
            {
                correctAnswersIndex.Add(levels[levelIndex].asnwers[i].currentNumber);
            }
   
        }

        // forme pt verif busu de verificare
        checkButton.gameObject.SetActive(false);
        // lastInput is sized to the expected count and zeroed, so the next check is compared
        // against zeros.
        System.Array.Resize(ref lastInput, correctAnswersIndex.Count);
        for (int i = 0; i < lastInput.Length; i++)
        {
            lastInput[i] = 0;
        }


        // Input is enabled only after the round is fully set up.
        canClick = true;
    }

    // validez impartirea 
    private bool CheckNumbers(int deimpartit, int impartitor)
    {
        // This returns true while deimpartit is not divisible by impartitor, so it serves as the
        // retry condition of the do-while. An impartitor of zero throws DivideByZeroException.
        bool check = false;

        if (deimpartit % impartitor == 0)
        {
            check = true;
        }

        return !check;
    }

    // compun nrul din cele doua parti
    private int ComposeNumber(int number1, int number2)
    {
        // The decimal texts are joined: (4, 2) gives 42 and (12, 5) gives 125.
        string first = number1.ToString();
        string second = number2.ToString();

        return int.Parse(first + second);
    }
}
