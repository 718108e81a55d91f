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
        oldRotation = base.transform.get2DRotation();
    }

    private void Update()
    {
        if (canMove)
        {
            Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            dir.z = 0;
            this.transform.LookAt2D(dir);
            this.transform.set2DRotation(Mathf.Round(this.transform.eulerAngles.z));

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
            
            acOra.set2DRotation(acOra.get2DRotation() + difrence * 30 / 360);
            
            if(this.transform.get2DRotation() > 80 && this.transform.get2DRotation() < 100 && this.changeHour)
            {
                this.changeHour = false;
                float aux = acOra.get2DRotation();
                float aux2;

                if (aux % 30 != 0)
                {
                    aux2 = 30 * Mathf.Round(aux / 30);
                    acOra.set2DRotation(aux2);
                }
            }

            if(this.transform.get2DRotation() < 80 || this.transform.get2DRotation() > 100)
            {
                this.changeHour = true;
            }
        }
        else
        {
            int auxNum;

            this.transform.set2DRotation(30 * Mathf.Round(this.transform.get2DRotation() / 30));
            if (Mathf.Abs(this.transform.get2DRotation() / 30 - 15) >= 12)
            {
                auxNum = (int)(Mathf.Round(Mathf.Abs(this.transform.get2DRotation() / 30 - 3)));
            }
            else
            {
                auxNum = (int)(Mathf.Round(Mathf.Abs(this.transform.get2DRotation() / 30 - 15)));
            }

            minute = auxNum * 5;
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
        oldRotation = 90f;
    }
    
}
