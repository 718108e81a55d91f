/*
 * City marker: SetHover toggles its hover object, and the manager reads OrasAproape and
 * OrasDeparte as answers.
 */
using UnityEngine;

public class CityDistanceCity : MonoBehaviour
{
    public GameObject hover;

    public CityDistanceCity OrasAproape;
    public CityDistanceCity OrasDeparte;

    public void SetHover(bool active)
    {
        hover.SetActive(active);
    }
}
