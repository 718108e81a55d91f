/*
 * Runs a ticket-ordering round: every ticket gets a distinct random number, and the player clicks
 * them in ascending or descending order, shown by the arrow and alternating each question.
 * PutQuestion returns the tickets to their start positions, numbers them, lets SetOrder sort
 * ticketNumbers into click order and starts a pulsing highlight on the first slot. Each correct
 * ticket flies into the next trainTicketHover slot and the highlight moves on. After the last
 * ticket, LoadLevel ends with a full score once toAsk questions were asked or fades, and the
 * fade's INVISIBLE event calls PutQuestion again. Wrong tickets wobble and cost a life once per
 * ticket between correct clicks.
 */
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Sound;

public class TicketNumberGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX, badFX;
    public SpriteRenderer[] trainTicketHover;
    public ObjectSequence arrow;
    public TrainTicketPrefabScript[] tickets;
    public ObjectSequence[] ticketColor;
    public ParticleSystem starFX;
    [ReadOnly]
    public int ticketToClick;
    [ReadOnly]
    public float ticketScale = 0.7f;
    /// <summary>
    /// Ticket numbers in click order; ticketNumbers[ticketToClick] is the value the next correct
    /// ticket must carry.
    /// </summary>
    int[] ticketNumbers = new int[0];
    [ReadOnly]
    public int arrowIndex;
    [ReadOnly]
    public int asked;
    public int toAsk;
    /// <summary>
    /// Captured once in Start and restored in every PutQuestion, since correct tickets are moved
    /// into the hover slots.
    /// </summary>
    List<Vector3> ticketsStartPosition = new List<Vector3>();
    private bool canClick;
    /// <summary>
    /// The looping fade on the highlighted slot; it is killed when a ticket is placed and replaced
    /// by one on the next slot.
    /// </summary>
    private Tween curentHover;
    EduUtils.Visual.FadeScreen.FadeScreen fadeScreen;
    SoundManager sManager;
    SoundClip goodFXClip, badFXClip;
    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        fadeScreen = EduUtils.Visual.FadeScreen.FadeScreen.CreateFadeScreen(EduUtils.Visual.FadeScreen.FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;
        for (int i = 0; i < tickets.Length; i++)
        {
            ticketsStartPosition.Add(tickets[i].transform.position);
        }
        for (int i = 0; i < tickets.Length; i++)
        {
            tickets[i].gameObject.AddComponent<TicketMouseEvent>().MouseEvent += doTicketClick;
        }
        PutQuestion();
    }

    /// <summary>
    /// Wrong tickets since the last correct click; the list is cleared on each correct click, so
    /// the same ticket can cost a life again at a later step.
    /// </summary>
    private List<TrainTicketPrefabScript> badClickList = new List<TrainTicketPrefabScript>();
    private void doTicketClick(TrainTicketPrefabScript target,EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.DOWN && canClick)
        {
            if (ticketNumbers[ticketToClick] == target.ticketNumber)
            {
                // Disabling the collider stops a placed ticket from being clicked again.
                target.GetComponent<PolygonCollider2D>().enabled = false;
                badClickList.Clear();
                Instantiate(starFX, target.transform.position, Quaternion.identity);

                // Each placed ticket goes on a higher sorting layer than the one before, so the
                // first lands on Foreground3, the second on Foreground4, and later tickets draw
                // over earlier ones.
                int newLayer = ticketToClick + 3;
                string sortingLayerName = "Foreground" + newLayer;

                curentHover.Kill();
                foreach (var item in target.GetComponentsInChildren<SpriteRenderer>())
                {
                    item.sortingLayerName = sortingLayerName;
                }
                target.transform.DOMove(trainTicketHover[ticketToClick].transform.position, 0.5f).SetEase(Ease.Linear);

                var Final = target.transform.DOScale(Vector3.one * 0.7f, 0.5f).SetEase(Ease.Linear);
                ticketToClick++;
                sManager.Play(goodFXClip);
                Debug.Log("Good");
                // ticketToClick now counts placed tickets, so equality means all are placed, and
                // the next level waits for the final scale tween to complete.
                if (ticketToClick == tickets.Length)
                {
                    canClick = false;
                    Final.OnComplete(LoadLevel);
                }
                else
                {
                    curentHover = trainTicketHover[ticketToClick].DOFade(0, 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                }
            }
            else
            {
                // The wobble is tagged with the ticket's name and starts only when none is
                // running, so fast clicks don't stack rotations; tickets need distinct names, and
                // the wobble plays even on repeated wrong clicks.
                if (!DOTween.IsTweening(target.name))
                {
                    target.transform.DORotate(Vector3.forward * 10, 0.15f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).SetId(target.name);
                    target.transform.DORotate(Vector3.forward * -10, 0.15f).SetEase(Ease.Linear).SetDelay(0.3f).SetLoops(2, LoopType.Yoyo).SetId(target.name);
                }
                if (badClickList.Contains(target))
                {
                return;
                }
                sManager.Play(badFXClip);
                badClickList.Add(target);
                Debug.Log("Bad");
                if (life.decreaseLifes() <= 0)
                {
                    Debug.Log("End Game Bad");
                    canClick = false;                    
                    die(ECUS_SCORE.ZERO);
                }
            }
           
        }
    }
    void LoadLevel()
    {
        if (asked >= toAsk)
        {
            Debug.Log("End Game Good");
            die(ECUS_SCORE.FULL);
        }
        else
        {
            fadeScreen.FadeInOut(0.7f, 0.5f);
        }
    }

    private void doFadeScreen(EduUtils.Visual.FadeScreen.FadeScreen target, EduUtils.Visual.FadeScreen.FadeState state)
    {
        if (state == EduUtils.Visual.FadeScreen.FadeState.INVISIBLE)
        {
            PutQuestion();
        }
    }

    void PutQuestion()
    {
        asked++;
        // trainTicketHover is indexed by ticket, so it needs at least as many entries as tickets;
        // ticketColor has the same need in SetNumberOnTickets.
        for (int i = 0; i < tickets.Length; i++)
        {
            tickets[i].transform.position = ticketsStartPosition[i];
            tickets[i].transform.localScale = Vector3.one;
            SpriteRenderer[] allspriteRenderer = tickets[i].GetComponentsInChildren<SpriteRenderer>();
            tickets[i].GetComponent<PolygonCollider2D>().enabled = true;
            foreach (var item in allspriteRenderer)
            {
                item.sortingLayerName = "Foreground1";
            }
            trainTicketHover[i].color = Color.white;
        }
        ticketToClick = 0;
        ticketNumbers = SetNumberOnTickets();
        SetOrder();
        curentHover = trainTicketHover[ticketToClick].DOFade(0, 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        // Clicks open immediately here, with no wait after the fade.
        canClick = true;
    }

    /// <summary>
    /// Returns the numbers in ticket order; SetOrder sorts them afterwards.
    /// </summary>
    int[] SetNumberOnTickets()
    {
        Randomizer randomColor = new Randomizer(ticketColor, false);
        List<int> allNumbers = new List<int>();
        int current;
        for (int i = 0; i < tickets.Length; i++)
        {
            current = tickets[i].SetNumber();
            // Redraws until the number differs from every earlier ticket, so each step has exactly
            // one correct ticket.
            while (allNumbers.Contains(current))
            {
                current = tickets[i].SetNumber();
            }
            allNumbers.Add(current);
            ticketColor[i].setCurrentChildIndex(randomColor.getRandom(false));
        }
        return allNumbers.ToArray();
    }

    void SetOrder()
    {
        // arrowIndex cycles 0, 1, 0, 1 across questions; arrow child 0 means ascending and child 1
        // descending, so numbers 12, 5, 30 become 5, 12, 30 or 30, 12, 5.
        if (arrowIndex >= 2)
        {
            arrowIndex = 0;
        }
        arrow.setCurrentChildIndex(arrowIndex);
        arrowIndex++;
        System.Array.Sort(ticketNumbers);
        if (arrow.CurrentChildIndex == 1)
        {
            System.Array.Reverse(ticketNumbers);
        }
    }
}
