/*
 * Shows an integer with digit sprites, using one sequence frame for one-digit values and another
 * for two-digit values, and fades or restores all child sprites.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using DG.Tweening;


namespace EduUtils.ElevUtils{
	public class FormCompareFractionNumber : MonoBehaviour {
		
		public ObjectSequence numberSeqeunce;
		public ObjectSequence oneDigit;
		public ObjectSequence[] twoDigit;
		
		[ReadOnly]
		public int number;
		
		public void SetNumber(int NumberToSet) {
			
			string numberString = NumberToSet.ToString ();
			
			if (numberString.Length == 1) {
				numberSeqeunce.setCurrentChildIndex (0);
				// The value itself is used as the frame index, so the digit frames must be ordered
				// 0 to 9.
				oneDigit.setCurrentChildIndex (NumberToSet);
			}
			
			if (numberString.Length == 2) {
				numberSeqeunce.setCurrentChildIndex (1);
				
				char[] charArray = numberString.ToCharArray();
				// Digits go left to right: 12 sets twoDigit[0] to 1 and twoDigit[1] to 2.
				for (int i = 0; i < charArray.Length; i++) {
					
					int intNumber = int.Parse(charArray[i].ToString());
					twoDigit[i].setCurrentChildIndex(intNumber);
					
				}
			}
		}

		public void DoFadeBadButton(float alfa) {
			SpriteRenderer[] spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer spriteRenderer in spriteRenderers) {
				spriteRenderer.DOFade(alfa,1f).
					SetEase(Ease.Linear);
			}
		}

		public void ResetButton(){
			SpriteRenderer[] spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer spriteRenderer in spriteRenderers) {
				// White restores full alpha as well as the tint after a fade.
				spriteRenderer.color = Color.white;
			}
		}
		
	}
}
