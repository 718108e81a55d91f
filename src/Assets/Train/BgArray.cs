/*
 * Per-background data: station spawn grid points and a maximum station count.
 */
using EduUtils.GameUtil;
using UnityEngine;

public class BgArray : MonoBehaviour
{
    public GridPoint[] StationSpawnPoints;
    public int maxStation;

}
