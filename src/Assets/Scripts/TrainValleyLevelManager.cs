using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TrainValleyLevelManager : MonoBehaviour {

    // some of this variables should be set in the designer
    // currently are fix values
    public float[] rotAngles = new float[0];

    [ReadOnly]
    public List<Station> Stations = new List<Station>();

    [ReadOnly]
    public List<Train> Trains = new List<Train>();

    public ObjectSequenceNumberDisplay CoinSequence;

    public Station[] AllStations;

    public ParticleSystemCleaner poofFX;

    public GridPoint[] StationSpawnPoints;

    public RailsPanel railPanel;

    // when this amount of trains are processed game is over.
    public int MaxProcessedTrains;

    [ReadOnly]
    public int processedTrains;

    public int maxStationsOnLevel;

    public TrainGrid Grid;

    public float actionTimeDelay;

    public float speed;

    public float newStationToAddDelay;

    public float fixedDelay;

    public float minRange;

    public float maxRange;

    public float trainAutoStartDelay = 5;

    Randomizer rnd;

    public int levelIndex;

    public event UnityAction GameDone;

    // Use this for initialization
    void Start() {
        rnd = new Randomizer(StationSpawnPoints, false);
        StartCoroutine(SpawnStations());
    }

    /// <summary>
    /// Spawns maxStationsOnLevel stations a quarter second apart. Only after all exist is each one
    /// started with the full list and its events subscribed.
    /// </summary>
    IEnumerator SpawnStations() {
        Randomizer stationRandom = new Randomizer(AllStations, false);
        for (int k = 0; k < maxStationsOnLevel; k++) {
            int rndPos = rnd.getRandom();
            // rndPos indexes both StationSpawnPoints and rotAngles, so rotAngles needs an entry
            // for every spawn point.
            GridPoint st = StationSpawnPoints[rndPos];
            Station station = Instantiate(AllStations[stationRandom.getRandom()]);
            station.transform.SetParent(Grid[st.x][st.y].transform);
            station.transform.localPosition = Vector3.zero;
            station.goodPoint = st;
            Instantiate(poofFX, station.transform.position, Quaternion.identity);
            station.GetComponent<SpriteRenderer>().DOFade(1, 1.5f).SetEase(Ease.Linear);
            // use the rotation angle of the spawn point
            // this changes the rotation of the station and orientation of the command trigger
            // and also sets the dirction variable on station
            SetOrientation(station, rndPos);

            Stations.Add(station);
            yield return new WaitForSeconds(0.25f);
        }
        foreach (var s in Stations) {
            s.DoStart(Stations, trainAutoStartDelay, Grid);
        }

        foreach (var s in Stations) {
            // when a train deposit the money, increate the money amount.
            s.TrainArrivedDone += Station_TrainArrivedDone;

            // keep the list of trains up to date
            s.AddTrainEvent += Station_AddTrainEvent;
            s.RemoveTrainAxction += Station_RemoveTrainAxction;
        }
    }

    void Station_RemoveTrainAxction(Train train) {
        Trains.Remove(train);
    }

    /// <summary>
    /// Only the Y angle changes. An angle of 0 means "RIGHT" and any other angle "LEFT".
    /// </summary>
    void SetOrientation(Station station, int point) {
        float rot = 0;
        Quaternion q = station.transform.rotation;
        rot = rotAngles[point];

        q = Quaternion.Euler(q.eulerAngles.x, rot, q.eulerAngles.z);

        station.transform.rotation = q;
        station.direction = (rot == 0) ? "RIGHT" : "LEFT";
    }

    // Update is called once per frame
    void Update() {
        // The inspector value of fixedDelay sets the first spawn time. After that, each delay is
        // drawn from minRange..maxRange, inclusive for floats.
        fixedDelay -= Time.deltaTime;
        if (fixedDelay <= 0) {
            UpdateNextDelay();
            GetGoodStation();
        }
    }

    /// <summary>
    /// While Stations is still empty, or when every station has a train, this returns early.
    /// Without that, the do-while below would never end.
    /// </summary>
    void GetGoodStation() {
        Randomizer rnd = new Randomizer(Stations, false);
        int rndPos = -1;
        if (AllStationHasTrain()) {
            Debug.Log("all stations have a train generated");
            return;
        }
        // Random picks are retried until a free station is hit. It ends because at least one
        // station is free.
        do {
            rndPos = rnd.getRandom();
        }
        while (Stations[rndPos].hasTrain);
        Stations[rndPos].SpawnTrain(rndPos);
    }

    void Station_AddTrainEvent(Train train) {
        Trains.Add(train);
    }

    void Station_TrainArrivedDone(int earnedMoney) {
        // when processed trains reach a certaint number, stop the game
        processedTrains++;
        // The arrival that reaches MaxProcessedTrains ends the level and its money is not added.
        // Being ==, later arrivals only add coins.
        if (processedTrains == MaxProcessedTrains) {
            Debug.Log("END LEVEL GOOD!");
            // The rail being placed and its overlay are destroyed so they don't outlive the level.
            // overRender must be set whenever SelectedRail is.
            if (railPanel.SelectedRail != null) {
                Destroy(railPanel.SelectedRail.gameObject);
                Destroy(railPanel.overRender.gameObject);
            }
            if (GameDone != null) {
                GameDone();
            }
            return;
        }
        int currentM = CoinSequence.currentNumber;
        CoinSequence.setNumber(currentM + earnedMoney);
    }

    void UpdateNextDelay() {
        fixedDelay = Random.Range(minRange, maxRange);
    }

    bool AllStationHasTrain() {
        foreach (var s in Stations) {
            if (!s.hasTrain) {
                return false;
            }
        }
        return true;
    }
}
