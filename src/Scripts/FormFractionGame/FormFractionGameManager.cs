/*
 * Runs a round where the player writes the fraction shown by a partly filled shape. PutQuestion
 * fills the shape and stores the expected numerator and denominator. Clicking a number display
 * selects it as tempNumber, and clicking a number button writes that button's frame index into it.
 * doCheck compares both displays with the stored values, and LoadLevel ends the game or fades to
 * the next question, whose VISIBLE event runs PutQuestion again. canClick closes input from a
 * check until then.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using EduUtils.Sound;

namespace EduUtils.ElevUtils{
	public class FormFractionGameManager : CusomGameScript {
		
		public LifeHUD life;

		public AudioClip clickFX;
		public AudioClip goodFX;
		public AudioClip badFX;
		 
		public FormFractionNumber numarator;
		public FormFractionNumber numitor;
		public ObjectSequence[] numberButtons;
		public ObjectSequence form;
		public GameObject checkButton;
		public ParticleSystem confetiFX;
		
		[ReadOnly]
		public FormFractionNumber tempNumber;
		private FormFractionForm formScript;
		private Randomizer randomForm;
		private FadeScreen fadeScreen;

		[ReadOnly]
		public int asked;
		public int toAsk;

		[ReadOnly] public int numaratorAskedForm;
		[ReadOnly] public int numitorAskedForm;

		private bool canClick;


		//Sounds
		private SoundManager sManager;
		private SoundClip clickFXClip;
		private SoundClip goodFXClip;
		private SoundClip badFXClip;
		private AudibleSound clickSound;
		
		void Start () {
			
			SoundManager.reset();
			sManager = SoundManager.getInstance ();
			
			clickFXClip = sManager.addSound (clickFX, "SFX");
			goodFXClip = sManager.addSound(goodFX, "SFX");
			badFXClip = sManager.addSound(badFX, "SFX");
			
			
			fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
			fadeScreen.FadeEvent += doFadeScreen;

			//CheckButton Init
			MouseEventSystem checkMouseEvent = checkButton.gameObject.AddComponent<MouseEventSystem> ();
			checkMouseEvent.MouseEvent += doCheck;
			//CheckButton Init
			
			//NumberButton Init
			for(int i = 0; i < numberButtons.Length; i++) {
				ObjectSequence numberButtonScript = numberButtons [i];
				SequenceMouseEvent numberButtonScriptEvent = numberButtonScript.gameObject.AddComponent<SequenceMouseEvent> ();
				numberButtonScriptEvent.MouseEvent += doNumberButtonClick;
			}
			//NumberButton Init

			//NumberNumber Init
			FormFractionNumberEvent numaratorEvent = numarator.gameObject.AddComponent <FormFractionNumberEvent> ();
			numaratorEvent.MouseEvent += doNumberClick;
			FormFractionNumberEvent numitorEvent = numitor.gameObject.AddComponent <FormFractionNumberEvent> ();
			numitorEvent.MouseEvent += doNumberClick;
			//NumberNumber Init

			randomForm = new Randomizer (form.children, false);
			// Mouse-move capture is turned on in the shared event processor; the number buttons
			// handle ENTER and EXIT.
			MouseEventProccessor.Instance.captureMouseMouveEvents = true;
			doFadeScreen (null, FadeState.VISIBLE);

		}
		
		private void doFadeScreen(FadeScreen target, FadeState state) {
			if (state == FadeState.VISIBLE) {
				PutQuestion ();
				canClick = true;
			}
		}

		private void doNumberClick(FormFractionNumber target, MouseEventType type) {
			if (type == MouseEventType.CLICK) {
				if (canClick) {
						//AUDIO-SFX-CLICK
						if (clickSound != null){clickSound.Stop();}
						clickSound = sManager.Play(clickFXClip);
						//AUDIO-SFX-CLICK
					
						if (target == tempNumber) {
							tempNumber.HoverActive (false);
							tempNumber = null;
						}else {
							if (tempNumber != null) {
								tempNumber.HoverActive (false);
							}
							tempNumber = target;
							tempNumber.HoverActive (true);
						}
					
				}
			}
		}

		private void doNumberButtonClick (ObjectSequence target, MouseEventType type) {
			if (type == MouseEventType.CLICK) {
				if (canClick) {
						//AUDIO-SFX-CLICK
						if (clickSound != null){clickSound.Stop();}
						clickSound = sManager.Play(clickFXClip);
						//AUDIO-SFX-CLICK
					
						Debug.Log (target.CurrentChildIndex);
						if (tempNumber != null) {
							// The button's current frame index is the value written, so a button
							// on frame 7 sets 7.
							tempNumber.SetNumber (target.CurrentChildIndex);
							
							// Zero is shown by hiding the one-digit sprite, so a display reset to
							// 0 looks empty.
							if(tempNumber.number == 0){
								tempNumber.oneDigit.gameObject.SetActive (false);
							}else {
								tempNumber.oneDigit.gameObject.SetActive (true);
							}
					}
				}
			}

			// Pointer enter scales the button's parent, not the button, to 1.3 and exit restores
			// it, both only while input is open.
			if (type == MouseEventType.ENTER) {
				if (canClick) {
					target.transform.parent.localScale = Vector3.one * 1.3f;
				}
			}
			
			if (type == MouseEventType.EXIT) {
				if (canClick) {
					target.transform.parent.localScale = Vector3.one;
				}
			}
		}
		
		private void doCheck(GameObject target, MouseEventType type){
			if (type == MouseEventType.CLICK) {
				if (canClick) {
					// Checking with both displays still at 0 is ignored and costs no life.
					if (numarator.number == 0 && numitor.number == 0) {
						return;
					}else {
						canClick = false;
						// Both parts must match: for a shape of 5 pieces with 3 filled, only 3
						// over 5 is accepted.
						if (numaratorAskedForm == numarator.number && numitorAskedForm == numitor.number) {
							Debug.Log("Good");
							Instantiate(confetiFX,Vector3.zero,Quaternion.identity);
							//AUDIO-SFX-GOOD
							sManager.Play(goodFXClip);
							//AUDIO-SFX-GOOD
						} else {
							//AUDIO-SFX-BAD
							sManager.Play(badFXClip);
							Debug.Log("Bad");
							//AUDIO-SFX-BAD
							
							if (life.decreaseLifes() <= 0) {
								Debug.Log("End Game Bad");
								
								// No next question is scheduled once lives run out.
								die(0);
								return;
							}
						}
						// Invoked by name, so LoadLevel must keep that name.
						Invoke ("LoadLevel", 1.5f);
					}
				}
			}
		}
		
		private void LoadLevel() {
			if (asked >= toAsk) {
				Debug.Log("End Game Good");
				die(1);
			} else {
				fadeScreen.FadeInOut(0.7f, 0.5f);
			}
		}
		
		private void PutQuestion() {
			asked++;
			// When the form randomizer has no draws left, it is reset and given 0 through addBlock
			// before the next draw.
			if (!randomForm.randomRule.hasNumbersLeft ()) {
				randomForm.randomRule.Reset ();
					randomForm.randomRule.addBlock (0);
			}
			int formIndex = randomForm.getRandom (false);
			form.setCurrentChildIndex (formIndex);
			formScript = form.GetCurrentSavedComponent<FormFractionForm> ();
			formScript.ResetForm ();
			// Clearing the selection makes the number buttons do nothing until a display is
			// clicked.
			tempNumber = null;
			numaratorAskedForm = formScript.SetNumaratorForm ();
			numitorAskedForm = formScript.SetNumitorForm ();
		}

	}
	
}
