/*
 * A clickable numerator or denominator display. SetNumber shows an integer with one or two digit
 * sprites and stores it. HoverActive pulses or restores the alpha of the hover sprites that match
 * the stored value's digit count.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using DG.Tweening;

namespace EduUtils.ElevUtils{
	public class FormFractionNumber : MonoBehaviour {

		public ObjectSequence numberSeqeunce;
		public ObjectSequence oneDigit;
		public ObjectSequence[] twoDigit;
		public GameObject oneDigitHover;
		public GameObject[] twoDigitHover;
		
		[ReadOnly]
		public int number;
		/// <summary>
		/// Pulse tween for the one-digit hover; null means none is running.
		/// </summary>
		private Tween hover;
		/// <summary>
		/// Pulse tweens for the two-digit hovers, matched to twoDigitHover by index.
		/// </summary>
		private List<Tween> hovers = new List<Tween>();
		
		public void SetNumber(int NumberToSet) {
			
			string numberString = NumberToSet.ToString ();
			
			if (numberString.Length == 1) {
				number = NumberToSet;
				numberSeqeunce.setCurrentChildIndex (0);
				oneDigit.setCurrentChildIndex (NumberToSet);
			}
			
			if (numberString.Length == 2) {
				number = NumberToSet;
				numberSeqeunce.setCurrentChildIndex (1);
				
				char[] charArray = numberString.ToCharArray();
				for (int i = 0; i < charArray.Length; i++) {
					
					int intNumber = int.Parse(charArray[i].ToString());
					twoDigit[i].setCurrentChildIndex(intNumber);
					
				}
			}
		}

		public void HoverActive(bool active) {
			string numberString = number.ToString ();
			
			if (numberString.Length == 1) {
				if (active) {
					// The null check stops repeated activation from stacking pulses on the same
					// sprite.
					if (hover == null) {
						// Fades alpha to 0 over 1 second and back, forever, through yoyo loops.
						hover = oneDigitHover.GetComponent<SpriteRenderer> ().
							DOFade(0,1f).
								SetEase(Ease.Linear).
								SetLoops (-1, LoopType.Yoyo);
					}
				}else {
					if (hover != null) {
						// Kill(false) stops the pulse where it is, and the fade below returns
						// alpha to 1 over 1 second.
						hover.Kill (false);	
					}
					hover = null;
					oneDigitHover.GetComponent<SpriteRenderer> ().
							DOFade(1,1f).
								SetEase(Ease.Linear);
				}
				
			}
			
			if (numberString.Length == 2) {
				for (int i = 0; i < twoDigitHover.Length; i++) {
					if (active) {
						// A tween is added only for indexes not yet in hovers, which keeps hovers
						// parallel to twoDigitHover.
						if (hovers.Count <= i) {
							hover = twoDigitHover[i].GetComponent<SpriteRenderer> ().
								DOFade(0,1f).
									SetEase(Ease.Linear).
									SetLoops (-1, LoopType.Yoyo);
							hovers.Add(hover);
						}
					}else {
						if (hovers.Count > i) {
							hovers[i].Kill (false);	
						}
						twoDigitHover[i].GetComponent<SpriteRenderer> ().
							DOFade(1,1f).
								SetEase(Ease.Linear);
					}
						
				}
				if (!active) {
					hovers.Clear();
				}
				
			}
		}
	
	}
}
