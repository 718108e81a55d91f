using UnityEngine;

namespace EduUtils.GameUtil
{
    // The player's lives, set in the scene.
    public class LifeHUD : MonoBehaviour
    {
        public int lifes = 3;

        // Takes one life, shows what is left and returns it.
        public int decreaseLifes()
        {
            lifes--;
            Debug.Log("[life] " + lifes);
            return lifes;
        }
    }
}
