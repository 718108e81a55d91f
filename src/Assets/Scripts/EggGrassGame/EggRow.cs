/*
 * Groups eggs into a row that can be cleared as a whole or shown from its start.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;

namespace EduUtils.ElevUtils{
	public class EggRow : MonoBehaviour {
		
		public EggGrass[] eggsGrass;
		
		/// <summary>
		/// Only the first eggNumber eggs change, so eggNumber must not exceed eggsGrass.Length.
		/// </summary>
		public void SetEggsActive (bool activ,int eggNumber)
		{
			for (int i = 0; i < eggNumber; i++) {
				eggsGrass [i].SetEggActive (activ);
			}
		}
		
		public void ResetEggs() {
			for (int i = 0; i < eggsGrass.Length; i++) {
				eggsGrass [i].ResetEgg ();
			}
		}
	}
	
}
