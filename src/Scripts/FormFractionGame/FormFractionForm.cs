/*
 * A shape whose filled pieces set the fraction the player must type: the filled count is the
 * numerator and the piece count is the denominator.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using DG.Tweening;

namespace EduUtils.ElevUtils{
	public class FormFractionForm : MonoBehaviour{
		
		public ObjectSequence[] formPiece;

		public FormFractionNumber numaratorScript;
		public FormFractionNumber numitorScript;

		[ReadOnly]
		public int numarator;
		[ReadOnly]
		public int numitor;

		public int SetNumaratorForm() {
			// The range is 1 to Length - 1, so the fraction is never zero or whole; with 6 pieces
			// the numerator is 1 to 5.
			numarator = Random.Range (1, formPiece.Length);

			for (int i = 0; i < numarator; i++) {
				formPiece[i].setCurrentChildIndex(1);
			}

			return numarator;
		}

		public int SetNumitorForm() {
			numitor = formPiece.Length;
			return numitor;
		}
		
		public void ResetForm() {
			//Toggle OFF
			numaratorScript.oneDigit.gameObject.SetActive (false);
			numitorScript.oneDigit.gameObject.SetActive (false);
			//Toggle OFF

			//Reset Number
			numaratorScript.SetNumber (0);
			numitorScript.SetNumber (0);
			//Reset Number

			//Reset Hover
			numaratorScript.HoverActive (false);
			numitorScript.HoverActive (false);
			//Reset Hover
			
			for (int i = 0; i < formPiece.Length; i++) {
				
				formPiece[i].setCurrentChildIndex(0);
				
			}
			
			numarator = 0;
			
		}
		
	}
	
}
