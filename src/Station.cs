/*
 * Spawns a train at a station, picks its destination and starts it. DoStart must come first to
 * supply the grid, the station list and the auto-start delay. SpawnTrain then creates an inactive
 * train on the goodPoint cell, tints the button with the destination's color and enables clicks.
 * The train starts on a button click or when the countdown in Update runs out, and only while no
 * train or trailer overlaps the station. Listeners learn of new trains, arrived trains and earned
 * money through the three events.
 */
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Station : MonoBehaviour
{
    public AudioSource explosionFX;
    public ObjectSequence button;

    public ObjectSequence Pancard;
    public ObjectSequenceNumberDisplay MoneySequence;
    public Train train;

    public bool canClick;

    [ReadOnly]
    public string direction; //left or right

    [ReadOnly]
    public GridPoint goodPoint;
    [ReadOnly]
    public GridPoint endPoint;

    public int DistributionPrice;

    [ReadOnly]
    public bool hasTrain = false;

    /// <summary>
    /// Counts down only while a train waits and nothing blocks the station; fixedDelay keeps the
    /// DoStart value for each restart.
    /// </summary>
    private float autoStartDelay;
    private float fixedDelay;
    public List<Station> OtherStations = new List<Station>();

    public event UnityAction<int> TrainArrivedDone;
    public event UnityAction<Train> AddTrainEvent;
    public event UnityAction<Train> RemoveTrainAxction;

    public Train spawnedTrain;

    private TrainGrid grid;

    [ReadOnly]
    public int pancardColorIndex;

    private Station destStation;

    private void Start()
    {
        stColl = GetComponent<BoxCollider2D>();
        button.gameObject.SetActive(false);
        pancardColorIndex = Pancard.CurrentChildIndex;
    }


    public bool canStart = true;
    private BoxCollider2D stColl;
    private void Update()
    {
        // Any overlapping collider tagged train or trailer blocks starting, and with no overlaps
        // canStart keeps its last value. The third argument is the box angle in degrees.
        var col = Physics2D.OverlapBoxAll(transform.position, new Vector2(stColl.size.x, stColl.size.y), 10);
        foreach (var item in col)
        {
            if (item.tag == "train" || item.tag == "trailer")
            {
                canStart = false;
                break;
            }
            else
            {
                canStart = true;
            }
        }

        if (!canStart)
        {
            return;
        }


        if (spawnedTrain == null)
        {
            hasTrain = false;
        }

        if (!hasTrain)
        {
            return;
        }

        if (hasTrain)
        {
            if (!button.gameObject.activeSelf)
            {
                button.gameObject.SetActive(true);
            }
        }

        // Example: a startDelay of 5 fires the simulated click after about 5 s of unblocked
        // waiting. Later auto-clicks do nothing because canClick is already false.
        autoStartDelay -= Time.deltaTime;
        if (autoStartDelay <= 0)
        {
            autoStartDelay = fixedDelay;
            OnStationButtonClick(null, MouseEventType.CLICK);
        }
    }

    public void DoStart(List<Station> stations, float startDelay, TrainGrid Grid)
    {
        grid = Grid;
        OtherStations = stations;
        autoStartDelay = startDelay;
        fixedDelay = autoStartDelay;
    }

    public void OnStationButtonClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canClick)
            {
                button.gameObject.SetActive(false);
                canClick = false;
                StartTrain();
            }
        }
    }

    public void SpawnTrain(int stIndex)
    {
        hasTrain = true;
        button.gameObject.SetActive(true);
        spawnedTrain = Instantiate(train);

        AddTrainEvent?.Invoke(spawnedTrain);


        // The grid comes from DoStart, so this fails if SpawnTrain runs first.
        spawnedTrain.transform.parent = grid[goodPoint.x][goodPoint.y].transform;

        spawnedTrain.transform.localPosition = Vector3.zero;
        if (name.Contains("gara5") || name.Contains("gara6"))
        {

            if (direction == "RIGHT")
            {
                spawnedTrain.transform.localPosition = new Vector3(-0.5f, 0);
            }
            else
            {
                spawnedTrain.transform.localPosition = new Vector3(0.5f, 0);
            }
        }

        spawnedTrain.gameObject.SetActive(false);
        spawnedTrain.OnDefeat += SpawnedTrain_OnDefeat;

        // stIndex is handed to the randomizer's block rule before the destination index into
        // OtherStations is drawn.
        var ran = new Randomizer(OtherStations);
        ran.randomRule.addBlock(stIndex);
        destStation = OtherStations[ran.getRandom()];
        spawnedTrain.GetCurrentStation(destStation);

        endPoint = destStation.goodPoint;
        button.setCurrentChildIndex(destStation.pancardColorIndex);
        // Removing the handler before adding it leaves exactly one click handler on the chosen
        // child across repeated spawns.
        button.CurrentChild.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent -= OnStationButtonClick;
        button.CurrentChild.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += OnStationButtonClick;
        canClick = true;
    }

    private void SpawnedTrain_OnDefeat()
    {
        explosionFX.Play();
    }

    public void ArrivedDone(Train train)
    {
        RemoveTrainAxction?.Invoke(train);
        TrainArrivedDone?.Invoke(DistributionPrice);
    }

    public void DoBadSoundEffect()
    {
        explosionFX.Play();
    }


    private void StartTrain()
    {
        spawnedTrain.gameObject.SetActive(true);
        // The destination's color index is what Train compares with pancardColorIndex at each
        // Final trigger to detect arrival.
        spawnedTrain.TrainStart(direction, destStation.pancardColorIndex, DistributionPrice);
    }
}
