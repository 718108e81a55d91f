/*
 * Runs a fill-in-the-number puzzle built from shapes. Start registers the sound clips and attaches
 * mouse-event components to the background, every form, every hover slot and every number button,
 * then calls PutQuestion. PutQuestion chains four equations from one random number and turns input
 * on. The player picks an editable form (tempForm), then one of its hover slots (tempHover), then
 * a number button. A matching digit fills the slot, and a wrong one costs a life. When a form is
 * complete, its colour set is revealed and locked, and the game is won once every form in
 * formsToComplete is locked.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.IO;

public class FormsMathGameManager : CusomGameScript {

	#region Fields
	public LifeHUD life;
	public AudioClip clickFX, goodFX, badFX;
	public GameObject bg;
	public FormsMathFormNumberHover[] allHovers;
	public FormsMathForm[] allForm;
	public ObjectSequence[] numberButtons;
	public FormsMathQuestion question1, question2, question3, question4;
	public int minValue, maxValue;
	public FormsMathForm[] formsSet1, formsSet2, formsSet3, formsSet4;
	public FormsMathForm startForm;
	/// <summary>
	/// Draws random child indices of startForm's sequence, and PutQuestion uses four of them as the
	/// colours of the four form sets.
	/// </summary>
	Randomizer randomFormColor;
	/// <summary>
	/// Stays false until PutQuestion finishes and is set false again by either ending, so every
	/// handler ignores input outside a running round.
	/// </summary>
	bool canClick;
	List<int> formsColorList = new List<int> ();
	/// <summary>
	/// The slot the next number button fills. It is set only by doHoverClick and cleared on a
	/// correct answer, on a background click or when another form is chosen.
	/// </summary>
	public FormsMathFormNumberHover tempHover;
	public FormsMathForm tempForm;
	public FormsMathForm[] formsToComplete;
	/// <summary>
	/// Wrong buttons already charged since the last correct answer. Pressing the same wrong button
	/// again costs no further life until a correct answer clears the list.
	/// </summary>
	List<ObjectSequence> badClick = new List<ObjectSequence> ();
	SoundManager sManager;
	SoundClip clickFXClip, goodFXClip, badFXClip;
	/// <summary>
	/// Kept so that replaying the bad sound or the click sound first stops the previous instance
	/// instead of overlapping it.
	/// </summary>
	AudibleSound badSound, clickSound;
	#endregion

	private void Start() {

		// The sound manager is reset before clips are added, so clips from an earlier scene do not
		// remain registered.
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		clickFXClip = sManager.addSound(clickFX,"SFX");
		goodFXClip = sManager.addSound(goodFX,"SFX");
		badFXClip = sManager.addSound(badFX,"SFX");

		randomFormColor = new Randomizer (startForm.formSequence.children, false);
			
		bg.AddComponent<MouseEventSystem> ().MouseEvent += doBackgroundClick;

		for(int i = 0; i < allForm.Length; i++) {
			allForm [i].gameObject.AddComponent<FormsMathFormEvent>().MouseEvent += doFormClick;
		}

		for(int i = 0; i < allHovers.Length; i++) {
			allHovers [i].gameObject.AddComponent<FormsMathHoverEvent>().MouseEvent += doHoverClick;
		}

		for(int i = 0; i < numberButtons.Length; i++) {
			numberButtons [i].gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += doNumberButtonClick;
		}

		MouseEventProccessor.Instance.captureMouseMouveEvents = true;

		// Called last, after every handler is attached, because it sets canClick and opens input.
		PutQuestion ();
	}

	/// <summary>
	/// A background click drops the current selection: the slot colour is reset, the form's hovers
	/// are hidden and both references are cleared.
	/// </summary>
	void doBackgroundClick(GameObject target, MouseEventType type) {
		if (type == MouseEventType.CLICK && canClick) {
			if (tempHover != null) {
				tempHover.HoverChangeColor (false);
			}
			if (tempForm != null) {
				tempForm.numberScript.SetHoverActive (false);
			}
			tempHover = null;
			tempForm = null;
		}
	}

	void doNumberButtonClick(ObjectSequence target, MouseEventType type) {
		if (type == MouseEventType.CLICK && canClick) {
			if (tempHover != null) {
				// The button's current child index is the digit it shows. For example, a slot
				// asking for 6 accepts only a button whose CurrentChildIndex is 6.
				if (tempHover.askedNumber == target.CurrentChildIndex) {
					badClick.Clear ();
					// Tweens are tagged with the digit as their id, so a pulse already running on
					// that digit is not restarted. The yoyo scales to 1.4 over 0.5 s and back.
					if (DOTween.IsTweening (target.CurrentChildIndex) == false) {
						target.transform.DOScale (Vector3.one * 1.4f, 0.5f).SetEase(Ease.Linear).SetLoops(2,LoopType.Yoyo).SetId(target.CurrentChildIndex);
					}
					tempHover.numberHovering.SetActive (true);
					tempHover.gameObject.SetActive (false);
					tempHover.HoverChangeColor (false);
					tempHover.canBeEdit = false;
					tempHover = null;
					sManager.Play(goodFXClip);
					Debug.Log ("Good");
					// A form can hold several slots, so it locks and reveals its set only when
					// CheckForm reports every slot filled. After that, CheckGame tests for a win.
					if (tempForm.CheckForm ()) {
						CheckFormInSet (tempForm);
						tempForm.canBeEdit = false;
						tempForm = null;
						CheckGame ();
					}
				} else { 
					if (DOTween.IsTweening (target.CurrentChildIndex) == false) {
						target.transform.DOScale (Vector3.one * 0.6f, 0.5f).SetEase(Ease.Linear).SetLoops(2,LoopType.Yoyo).SetId(target.CurrentChildIndex);
					}
					//CHECK IF IT IS ALREADY IN LIST
					if (badClick.Contains (target)) {
						return;
					}
					badClick.Add (target);
					//CHECK IF THERE IS AUDIO IF YES STOP AND PLAY AGAIN
					if (badSound != null) {
						badSound.Stop ();
					}
					badSound = sManager.Play(badFXClip);
					Debug.Log ("Bad");
					// decreaseLifes returns the lives left, and reaching zero ends the round as a
					// loss with die(0).
					if (life.decreaseLifes () <= 0) {
						Debug.Log ("End Game Bad");
						canClick = false;
						die(0);
					}
				}
			}
		}
		// The parent is enlarged on hover only while a slot is selected, but EXIT always restores
		// scale 1.
		if (type == MouseEventType.ENTER && canClick) {
			if (tempHover != null) {
				target.transform.parent.localScale = Vector3.one * 1.4f;
			}
		}
		if (type == MouseEventType.EXIT && canClick) {
			target.transform.parent.localScale = Vector3.one * 1f;
		}
	}

	void doFormClick(FormsMathForm target, MouseEventType type) {
		if (type == MouseEventType.CLICK && canClick) {
			// Clicking the form that is already selected does nothing, not even the click sound.
			if (target == tempForm) {
				return;
			}
			if (clickSound != null) {
				clickSound.Stop ();
			}
			clickSound = sManager.Play(clickFXClip);

			// Locked forms still play the click sound but cannot be selected. Switching forms
			// clears the old slot and hides the old form's hovers first.
			if (target.canBeEdit) {
				Debug.Log (target.askedNumber);
				if (tempForm != null) {
					if (tempHover != null) {
						tempHover.HoverChangeColor (false);
					}
					tempHover = null;
					tempForm.numberScript.SetHoverActive (false);
				}
				tempForm = target;
				target.numberScript.SetHoverActive (true);
			}
		}
	}

	void doHoverClick(FormsMathFormNumberHover target, MouseEventType type) {
		if (type == MouseEventType.CLICK && canClick) {
			if (target.canBeEdit == false) {
				return;
			}
			if (clickSound != null) {
				clickSound.Stop ();
			}
			clickSound = sManager.Play (clickFXClip);

			// The previous slot is always uncoloured first. Clicking the selected slot again
			// therefore works as a toggle and leaves nothing selected.
			if (tempHover != null) {
				tempHover.HoverChangeColor (false);
			}
			if (tempHover == target) {
				tempHover = null;
				return;
			}
			tempHover = target;
			target.HoverChangeColor (true);
		}
	}

	void PutQuestion() {
		// The four results feed into each other. For a known number 3: q1 = 3×3 = 9, q2 = 9−3 = 6,
		// q3 = 6/3 = 2, and question 4 uses 2 and asks for 2/2 = 1.
		Randomizer r = new Randomizer (minValue, maxValue, false);
		int knownNumber = r.getRandom ();
		int q1 = question1.InitQuestion1 (knownNumber);
		int q2 = question2.InitQuestion2 (knownNumber, q1);
		int q3 = question3.InitQuestion3 (knownNumber, q2);
		question4.InitQuestion4 (q3);
		// The start form is filled in from the beginning, so its set is revealed before the player
		// acts.
		startForm.currentNumber = startForm.askedNumber;
		CheckFormInSet (startForm);
		// Indices 0 to 3 below assume the list held no entries before this call.
		for (int i = 0; i < 4; i++) {
			formsColorList.Add (randomFormColor.getRandom ());
		}
		SetFormsSetColor (formsSet1, formsColorList [0]);
		SetFormsSetColor (formsSet2, formsColorList [1]);
		SetFormsSetColor (formsSet3, formsColorList [2]);
		SetFormsSetColor (formsSet4, formsColorList [3]);
		canClick = true;
	}

	/// <summary>
	/// Each of the four sets is searched. A form found in several sets reveals each of them, and a
	/// form found in none changes nothing.
	/// </summary>
	void CheckFormInSet(FormsMathForm form) {
		for (int i = 0; i < formsSet1.Length; i++) {
			if (form == formsSet1 [i]) {
				RevealFormsSet (formsSet1, form);
			}
		}
		for (int i = 0; i < formsSet2.Length; i++) {
			if (form == formsSet2 [i]) {
				RevealFormsSet (formsSet2, form);
			}
		}
		for (int i = 0; i < formsSet3.Length; i++) {
			if (form == formsSet3 [i]) {
				RevealFormsSet (formsSet3, form);
			}
		}
		for (int i = 0; i < formsSet4.Length; i++) {
			if (form == formsSet4 [i]) {
				RevealFormsSet (formsSet4, form);
			}
		}
	}

	/// <summary>
	/// Every form in the set is locked and shown with the completed form's number, so all forms in
	/// one set display the same value.
	/// </summary>
	void RevealFormsSet(FormsMathForm[] formsSet, FormsMathForm form) {
		int currentNumber = form.currentNumber;
		for(int i = 0; i < formsSet.Length; i++) {
			formsSet [i].canBeEdit = false;
			formsSet [i].SetNumberForm (currentNumber);
			formsSet [i].numberScript.SetNumberActive (true);
		}
	}

	void SetFormsSetColor(FormsMathForm[] formsSet, int colorIndex) {
		for(int i = 0; i < formsSet.Length; i++) {
			formsSet[i].formSequence.setCurrentChildIndex (colorIndex);
		}
	}

	void CheckGame() {
		// Starts at 1 and drops to 0 if any form still accepts edits. An empty formsToComplete
		// array therefore counts as a win at once.
		int endCount = 1;
		for(int i = 0; i < formsToComplete.Length; i++) {
			if (formsToComplete [i].canBeEdit == false) {
				endCount = endCount;
			} else { 
				endCount = 0;
			}
		}
		if (endCount == 1) {
			Debug.Log ("End Game Good");
			canClick = false;
			die(1);
		}
	}
}
