/*
 * Drives a clock whose own transform is the minute hand. While canMove is set, the hand follows
 * the mouse and turns the hour hand with it; otherwise it snaps to a five-minute mark and derives
 * minute and ora from both hands' angles.
 */
using UnityEngine;

public class ClockTimeWallClock : MonoBehaviour
{
    public Transform acMinut, acOra;
    public bool canMove = false;
    float oldRotation;
    bool changeHour;
    [ReadOnly] public int minute, ora;

    private void Start()
    {
        this.changeHour = true;
        oldRotation = this.transform.get2DRotation();
    }

    private void Update()
    {
        if (canMove)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0;
            this.transform.LookAt2D(mousePos);
            this.transform.set2DRotation(Mathf.Round(this.transform.eulerAngles.z));

            // Frame-to-frame change, unwrapped across 0/360: a move from 359 to 1 gives -358,
            // which is corrected to +2.
            float difrence = this.transform.get2DRotation() - oldRotation;

            oldRotation = this.transform.get2DRotation();

            if (difrence > 300)
            {
                difrence -= 360;
            }

            if (difrence < -300)
            {
                difrence += 360;
            }
            
            // The hour hand turns 30 degrees for each full turn of the minute hand.
            acOra.set2DRotation(acOra.get2DRotation() + difrence * 30 / 360);
            
            // Near 90 degrees, the minute-zero position, the hour hand is rounded once to a
            // 30-degree mark. changeHour re-arms after the hand leaves the 80-100 band.
            if(this.transform.get2DRotation() > 80 && this.transform.get2DRotation() < 100 && this.changeHour)
            {
                this.changeHour = false;
                float hourAngle = acOra.get2DRotation();
                float roundedAngle;

                if (hourAngle % 30 != 0)
                {
                    roundedAngle = 30 * Mathf.Round(hourAngle / 30);
                    acOra.set2DRotation(roundedAngle);
                }
            }

            if(this.transform.get2DRotation() < 80 || this.transform.get2DRotation() > 100)
            {
                this.changeHour = true;
            }
        }
        else
        {
            int minuteMark;

            // Snaps to 30-degree steps. For angles from 0 to 360, minute is (3 - r/30) * 5 at 90
            // or less and (15 - r/30) * 5 above, so 60 gives 5 and 270 gives 30.
            this.transform.set2DRotation(30 * Mathf.Round(this.transform.get2DRotation() / 30));
            if (Mathf.Abs(this.transform.get2DRotation() / 30 - 15) >= 12)
            {
                minuteMark = (int)(Mathf.Round(Mathf.Abs(this.transform.get2DRotation() / 30 - 3)));
            }
            else
            {
                minuteMark = (int)(Mathf.Round(Mathf.Abs(this.transform.get2DRotation() / 30 - 15)));
            }

            minute = minuteMark * 5;
            // On the hour, ora is 12 minus the rounded hour-hand steps, or 0 for 0 steps.
            // Otherwise it is 11 minus the floored steps, so 45 degrees reads 10.
            if (minute == 0)
            {
                if (Mathf.Round(acOra.get2DRotation() / 30) == 0)
                {
                    ora = 0;
                }
                else
                {
                    ora = (int)(12 - Mathf.Round(acOra.get2DRotation() / 30));
                }
            }
            else
            {
                ora = 11 - Mathf.FloorToInt(acOra.get2DRotation() / 30);
            }
        }
    }

    public void ResetClock()
    {
        this.acOra.set2DRotation(0f);
        this.transform.set2DRotation(90f);
        // oldRotation is synced so the next drag frame does not count the reset as hand movement.
        oldRotation = 90f;
    }
    
}
