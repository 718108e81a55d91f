/*
 * Scene-wide candy settings reached through getInstance. The most recently awakened config becomes
 * the instance; when none exists, a default one is created on a new GameObject.
 */
using UnityEngine;

public class CandyCrushConfig : MonoBehaviour
{
    public bool startFilled;
    public float explosionLength = 0.8f;
    public bool canHaveIntialMatches;
    public Vector3 selectedScale = new Vector3(0.9f, 0.9f, 0.9f);
    public float selectedAnimLength = 0.25f;
    public float candyFallSpeed = 0.25f;
    public bool RemixOnNoMoves = true;

    private static CandyCrushConfig instance;

    void Awake()
    {
        instance = this;
    }

    public static CandyCrushConfig getInstance()
    {
        // Lazy creation means callers always receive a config, using the field defaults when the
        // scene has none.
        if (instance == null)
        {
            Debug.Log("Creating default config!");

            GameObject GOJ = new GameObject("CandyCrushConfig");
            instance = GOJ.AddComponent<CandyCrushConfig>();
        }
        return instance;
    }

    void OnDestroy()
    {
        instance = null;
    }
}
