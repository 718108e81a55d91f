/*
 * Sets up four three-form equations for the game manager. Each Init method writes the asked value
 * to a form and to that form's numberScript, lays out the hover slots, then displays the numbers.
 * The result is returned so the manager can feed it into the next question. Every formsQuestion
 * array needs at least three entries.
 */
using UnityEngine;

public class FormsMathQuestion : MonoBehaviour {

	public FormsMathForm[] formsQuestion1;
	public FormsMathForm[] formsQuestion2;
	public FormsMathForm[] formsQuestion3;
	public FormsMathForm[] formsQuestion4;
	/// <summary>
	/// Overwritten by each Init call, so after all four calls it holds question 4's result.
	/// </summary>
	public int unknowNumber;

	public int InitQuestion1(int knowNumber) {
		// The square of the known number. For example, 4 gives 16.
		unknowNumber = knowNumber * knowNumber;
		for (int i = 0; i < 2; i++) {
			formsQuestion1 [i].askedNumber = knowNumber;
			formsQuestion1 [i].numberScript.askedNumber = knowNumber;
			formsQuestion1[i].SetNumberForm (knowNumber);
		}
		formsQuestion1 [2].askedNumber = unknowNumber;
		formsQuestion1 [2].numberScript.askedNumber = unknowNumber;
		// Hover layout runs only after every form's asked value has been assigned.
		for (int i = 0; i < formsQuestion1.Length; i++) {
			formsQuestion1 [i].SetHoverLenghtAndNumber ();
		}
		formsQuestion1[0].SetNumberForm (knowNumber);
		formsQuestion1[1].SetNumberForm (knowNumber);
		formsQuestion1[2].SetNumberForm (unknowNumber);
		return unknowNumber;
	}

	public int InitQuestion2(int knowNumber1, int knowNumber2) {
		// A difference. With 3 and 9 it is 6, and it turns negative when knowNumber2 is smaller
		// than knowNumber1.
		unknowNumber = knowNumber2 - knowNumber1;
		formsQuestion2 [0].askedNumber = knowNumber1;
		formsQuestion2 [0].numberScript.askedNumber = knowNumber1;
		formsQuestion2 [1].askedNumber = knowNumber2;
		formsQuestion2 [1].numberScript.askedNumber = knowNumber2;
		formsQuestion2 [2].askedNumber = unknowNumber;
		formsQuestion2 [2].numberScript.askedNumber = unknowNumber;
		for (int i = 0; i < formsQuestion2.Length; i++) {
			formsQuestion2 [i].SetHoverLenghtAndNumber ();
		}
		formsQuestion2[0].SetNumberForm (knowNumber1);
		formsQuestion2[1].SetNumberForm (knowNumber2);
		formsQuestion2[2].SetNumberForm (unknowNumber);
		return unknowNumber;
	}

	public int InitQuestion3(int knowNumber1, int knowNumber2) {
		// Integer division truncates: 6/3 is 2 and 7/2 is 3.
		unknowNumber = knowNumber2 / knowNumber1;
		formsQuestion3 [0].askedNumber = knowNumber1;
		formsQuestion3 [0].numberScript.askedNumber = knowNumber1;
		formsQuestion3 [1].askedNumber = knowNumber2;
		formsQuestion3 [1].numberScript.askedNumber = knowNumber2;
		formsQuestion3 [2].askedNumber = unknowNumber;
		formsQuestion3 [2].numberScript.askedNumber = unknowNumber;
		for (int i = 0; i < formsQuestion3.Length; i++) {
			formsQuestion3 [i].SetHoverLenghtAndNumber ();
		}
		formsQuestion3[0].SetNumberForm (knowNumber1);
		formsQuestion3[1].SetNumberForm (knowNumber2);
		formsQuestion3[2].SetNumberForm (unknowNumber);
		return unknowNumber;
	}

	public void InitQuestion4(int knowNumber) {
		// Any nonzero input gives 1.
		unknowNumber = knowNumber / knowNumber;
		for (int i = 0; i < 2; i++) {
			formsQuestion4 [i].askedNumber = knowNumber;
			formsQuestion4 [i].numberScript.askedNumber = knowNumber;
		}
		formsQuestion4 [2].askedNumber = unknowNumber;
		formsQuestion4 [2].numberScript.askedNumber = unknowNumber;
		for (int i = 0; i < formsQuestion4.Length; i++) {
			formsQuestion4 [i].SetHoverLenghtAndNumber ();
		}
		formsQuestion4[0].SetNumberForm (knowNumber);
		formsQuestion4[1].SetNumberForm (knowNumber);
		formsQuestion4[2].SetNumberForm (unknowNumber);
	}
}
