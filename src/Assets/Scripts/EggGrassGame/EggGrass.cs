/*
 * One egg in the grass: it toggles a selection hover, resets to a hidden first frame, and after
 * grading shows a randomly picked good or bad frame.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;

namespace EduUtils.ElevUtils{
	public class EggGrass : MonoBehaviour {
		
		public Visual.ObjectSequence egg;
		public GameObject eggHover;
		public bool isSelected;
		public int[] goodIndexes;
		public int[] badIndexes;
		
		public void SetEggActive(bool active) {
			egg.gameObject.SetActive (active);
		}

		public void SetEggHoverActive(bool active) {
			eggHover.SetActive (active);
		}
		
		public bool SetEggHoverOnClick() {
			// activeInHierarchy also reads false when a parent is inactive, and in that case the
			// click selects the egg.
			if (eggHover.activeInHierarchy) {
				eggHover.SetActive(false);
				isSelected = false;
			}else {
				eggHover.SetActive(true);
				isSelected = true;
			}
			return isSelected;
		}
		
		public void ResetEgg () {
			egg.setCurrentChildIndex (0);
			egg.gameObject.SetActive(false);
			eggHover.SetActive(false);
			isSelected = false;
		}

		public void SetEggSequence(bool good) {
			Randomizer randomIndex;
			if (good) {
				// The randomizer's draw is used as a position in goodIndexes, and the value stored
				// there is the frame shown.
				randomIndex = new Randomizer(goodIndexes,false);
				egg.setCurrentChildIndex (goodIndexes [randomIndex.getRandom (false)]);
			} else {
				randomIndex = new Randomizer (badIndexes, false);
				egg.setCurrentChildIndex (badIndexes [randomIndex.getRandom (false)]);
			}
		}

	}
}
