/*
 * Runs a fraction comparison round: a filled shape, a comparison sign and an empty copy of the
 * same shape are shown, and the player fills pieces of the copy so that the sign holds between the
 * two numerators. PutQuestion picks the sign and the shape, doFormClick toggles pieces and
 * recounts, and doCheck grades the answer. LoadLevel then ends the game or fades to the next
 * question, whose VISIBLE event calls PutQuestion again. canClick blocks input from a check until
 * that fade completes.
 */
using UnityEngine;
using EduUtils.GameUtil;
using RandomizerRules = EduUtils.GameUtil.RandomizerRules;
using EduUtils.Events;
using EduUtils;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using EduUtils.Sound;

namespace EduUtils.ElevUtils{
	public class FormCompareFractionGameManager : CusomGameScript {
		
		public LifeHUD life;
		
		public AudioClip clickFX;
		public AudioClip goodFX;
		public AudioClip badFX;
		
		public ObjectSequence[] allForm;
		public ObjectSequence completedForm;
		public ObjectSequence toCompleteForm;
		public ObjectSequence semn;
		public GameObject checkButton;
		public ParticleSystem confetiFX;
		
		private FormCompareFractionForm completedFormScript;
		private FormCompareFractionForm toCompleteFormScript;
		private Randomizer randomForm;
		private Randomizer randomSemn;
		private FadeScreen fadeScreen;
		
		[ReadOnly] public int numaratorCompletedForm;
		[ReadOnly] public int numaratorToCompleteForm;
		/// <summary>
		/// 0 needs the filled shape's numerator to be larger than the player's, 1 smaller, 2 equal.
		/// </summary>
		private int semnIndex;

		private bool canClick;

		[ReadOnly]
		public int asked;
		public int toAsk;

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
			
			//AllForm Init
			for (int i = 0; i < allForm.Length; i++) {
				SequenceMouseEvent formScriptEvent = allForm[i].gameObject.AddComponent<SequenceMouseEvent>();
				formScriptEvent.MouseEvent += doFormClick;
			}
			//AllForm Init
			
			//CheckButton Init
			MouseEventSystem checkMouseEvent = checkButton.gameObject.AddComponent<MouseEventSystem>();
			checkMouseEvent.MouseEvent += doCheck;
			//CheckButton Init
			
			//Randomizer Init
			randomForm = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(completedForm.children, false);
			randomSemn = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(semn.children, false);
			//Randomizer Init

			doFadeScreen (null, FadeState.VISIBLE);
			
		}
		
		private void doFadeScreen(FadeScreen target, FadeState state) {
			if (state == FadeState.VISIBLE) {
				PutQuestion ();
				canClick = true;
			}
		}

		private void doCheck(GameObject target, MouseEventType type){
			if (type == MouseEventType.CLICK) {
				if (canClick) {
					// A copy with no filled pieces is ignored, so checking an empty shape costs no
					// life.
					if (numaratorToCompleteForm == 0) {
						return;
					} else {
						bool bad = false;
						canClick = false;
						if (semnIndex == 0){
							if (numaratorCompletedForm > numaratorToCompleteForm && numaratorToCompleteForm != 0) {
								Debug.Log(numaratorToCompleteForm);
								GoodClick();
							} else {
								bad = BadClick();
							}
						} else if (semnIndex == 1) {
							if (numaratorCompletedForm < numaratorToCompleteForm) {
								GoodClick();
							} else {
								bad = BadClick();
							}	
						} else if (semnIndex == 2) {
							if (numaratorCompletedForm == numaratorToCompleteForm) {
								GoodClick();
							} else {
								bad = BadClick();
							}	
						}
						// BadClick returns true only after die(0), and no next question may be
						// scheduled then; a wrong answer with lives left still moves on.
						if(bad) { return; }
						// Invoked by name, so LoadLevel must keep that name.
						Invoke("LoadLevel", 1f);
					}
				}
			}
		}

		private void GoodClick() {
			//AUDIO-SFX-GOOD
			sManager.Play(goodFXClip);
			Debug.Log("Good");
			//AUDIO-SFX-GOOD
			Instantiate(confetiFX,Vector3.zero,Quaternion.identity);
		}

		private bool BadClick() {
			sManager.Play(badFXClip);
			Debug.Log("Bad");

			return TakeLife ();
		}
		
		private void LoadLevel() {
			if (asked >= toAsk) {
				Debug.Log("End Game Good");
				die(1);
			} else {
				fadeScreen.FadeInOut(0.7f, 0.5f);
			}
		}
		
		/// <summary>
		/// True when the lost life was the last one; by then the game has already ended through
		/// die(0).
		/// </summary>
		private bool TakeLife() {
			bool bad = false;
			if (life.decreaseLifes() <= 0) {
				Debug.Log("End Game Bad");
				die(0);
				bad = true;
			}
			return bad;
		}
		
		private void doFormClick(ObjectSequence target, MouseEventType type) {
			if (type == MouseEventType.CLICK) {
				if (canClick) {
						
					//AUDIO-SFX-CLICK
					if (clickSound != null){clickSound.Stop();}
					clickSound = sManager.Play(clickFXClip);
					//AUDIO-SFX-CLICK
					
						target.setCurrentChildIndex ((target.CurrentChildIndex == 0) ? 1 : 0);
						// The clicked piece has just flipped between frames 0 and 1; the copy's
						// numerator is recounted from all its pieces instead of being adjusted by
						// one.
						numaratorToCompleteForm = toCompleteFormScript.SetNumaratorOnClick ();
				}
			}
		}
		
		private void PutQuestion() {
			asked++;
			// Cleared so that a check before any click is ignored.
			numaratorToCompleteForm = 0;

			semnIndex = randomSemn.getRandom (false);
			int formIndex = randomForm.getRandom (false);
			semn.setCurrentChildIndex (semnIndex);
			completedForm.setCurrentChildIndex (formIndex);
			
			completedFormScript = completedForm.GetCurrentSavedComponent<FormCompareFractionForm> ();
			completedFormScript.ResetForm (true);
			completedFormScript.SetNumitor ();
			numaratorCompletedForm = completedFormScript.SetNumaratorLockForm (semnIndex);
			
			// Using the same formIndex gives both shapes the same piece count, so comparing
			// numerators compares the fractions.
			toCompleteForm.setCurrentChildIndex (formIndex);	
			toCompleteFormScript = toCompleteForm.GetCurrentSavedComponent<FormCompareFractionForm> ();
			// The copy starts with its numerator hidden, while the filled shape's numerator is
			// shown.
			toCompleteFormScript.ResetForm (false);
			toCompleteFormScript.SetNumitor ();
		}
		
	}
	
}
