/*
 * Places the current question text just left of the current city image so that their edges meet.
 */
using EduUtils.Visual;
using UnityEngine;


public class CityDistanceQuestion : MonoBehaviour
{
    public ObjectSequence city;
    public ObjectSequence text;
    public void ArrangeText()
    {

        text.CurrentChild.transform.position = TextPosition(text, 0);

    }

    /// <summary>
    /// x is the city x minus both half-widths, keeping the text's y and setting z to 0; a city at x
    /// 5 with extents 1 and text extents 2 puts the text at x 2.
    /// </summary>
    private Vector3 TextPosition(ObjectSequence text, int flag)
    {
        var citySpriteRenderer = city.GetCurrentSavedComponent<SpriteRenderer>();
        var textSpriteRenderer = text.GetCurrentSavedComponent<SpriteRenderer>();
        var position = city.CurrentChild.transform.position;

        var textSide = citySpriteRenderer.bounds.extents.x + textSpriteRenderer.bounds.extents.x;

        return new Vector3(position.x - textSide, text.CurrentChild.transform.position.y);
    }
}
