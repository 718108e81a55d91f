/*
 * A shape split into pieces that acts as a fraction: the filled pieces give the numerator, the
 * piece count gives the denominator, and two number displays show both values.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using DG.Tweening;


namespace EduUtils.ElevUtils{
	public class FormCompareFractionForm : MonoBehaviour{
		
		public ObjectSequence[] formPiece;
		
		public FormCompareFractionNumber numaratorScript;
		public FormCompareFractionNumber numitorScript;
		
		[ReadOnly]
		public int numarator;
		
		/// <summary>
		/// Random.Range excludes its upper bound, so with 4 pieces sign 0 gives 2 or 3, sign 1
		/// gives 1 or 2, and sign 2 gives 1 to 3; each range leaves a nonzero answer that the
		/// manager's matching comparison can accept.
		/// </summary>
		public int SetNumaratorLockForm(int semnIndex) {
			if(semnIndex == 0){
				numarator = Random.Range (2, formPiece.Length);
			} else if (semnIndex == 1) {
				numarator = Random.Range (1, formPiece.Length - 1);
			} else if (semnIndex == 2) {
				numarator = Random.Range (1, formPiece.Length);
			}

			for (int i = 0; i < numarator; i++) {
				formPiece[i].setCurrentChildIndex(1);
			}
			numaratorScript.SetNumber (numarator);
			return numarator;
		}

		/// <summary>
		/// Counts the pieces on frame 1 instead of tracking clicks, and hides the numerator while
		/// the count is zero.
		/// </summary>
		public int SetNumaratorOnClick() {
			numarator = 0;
			for (int i = 0; i < formPiece.Length; i++) {
				if (formPiece[i].CurrentChildIndex == 1) {
					numarator++;
				}
			}
			if (numarator == 0) {
				numaratorScript.gameObject.SetActive (false);
			} else {
				numaratorScript.gameObject.SetActive (true);
			}
			numaratorScript.SetNumber (numarator);
			return numarator;
		}
		
		public void SetNumitor() {
			numitorScript.SetNumber (formPiece.Length);
		}
		
		public void ResetForm(bool active) {
			numaratorScript.gameObject.SetActive (active);

			numaratorScript.SetNumber (0);
			numitorScript.SetNumber (0);
			
			for (int i = 0; i < formPiece.Length; i++) {
				
				formPiece[i].setCurrentChildIndex(0);
				
			}
			
			numarator = 0;
		}
		
	}
	
}
