/*
 * Runs a counting round: a label number and a field of eggs are chosen, and the player must select
 * as many eggs as the egg count divided by the label number. Start wires sounds, the fade screen,
 * a click handler on every egg and one on the check button. It then opens the first question by
 * calling the fade handler directly. PutQuestion builds each question when the fade reaches
 * visible, doEggClick fills eggsClickList, doCheck grades it, and LoadLevel either ends the game
 * or fades to the next question.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.GameUtil;
using RandomizerRules = EduUtils.GameUtil.RandomizerRules;
using EduUtils.Events;
using EduUtils;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using EduUtils.Sound;
using EduUtils.ElevUtils;
using EduUtils.MultiResolution;

namespace EduUtils.ElevUtils{
	public class EggGameManager : CusomGameScript {
		public LifeHUD life;
		public AudioClip clickFX;
		public AudioClip goodFX;
		public AudioClip badFX;
		public Transform starSpawnPos;
		public ObjectSequence label;
		public EggGrass[] eggsGrass;
		public EggRow[] eggsRow;
		public GameObject checkButton;
		public ParticleSystem starFX;
		/// <summary>
		/// Eggs currently selected, in click order; doCheck relies on that order when it marks the
		/// first eggNumberToClick eggs as good.
		/// </summary>
		[ReadOnly] public List<EggGrass> eggsClickList;
		private EggLabel labelScript;
		private Randomizer randomLabel;
		private Randomizer randomEggNumber;
		private FadeScreen fadeScreen;
		[ReadOnly] public int labelNumber;
		[ReadOnly] public int eggNumber;
		[ReadOnly] public int eggNumberToClick;
		public int toAsk;
		/// <summary>
		/// Incremented at the start of each question, so it counts the question now on screen.
		/// </summary>
		[ReadOnly] public int asked;

		/// <summary>
		/// False from a graded check until the next fade-in finishes; egg and check clicks are
		/// ignored meanwhile.
		/// </summary>
		private bool canClick;

		//Sounds
		private SoundManager sManager;
		private SoundClip clickFXClip;
		private SoundClip goodFXClip;
		private SoundClip badFXClip;
		private AudibleSound clickSound;
		
		private void Start() {
			SoundManager.reset();
			sManager = SoundManager.getInstance ();

			clickFXClip = sManager.addSound (clickFX, "SFX");
			goodFXClip = sManager.addSound(goodFX, "SFX");
			badFXClip = sManager.addSound(badFX, "SFX");
			
			fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
			fadeScreen.FadeEvent += doFadeScreen;

			//LabelRandomizer Init
			randomLabel = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(label.children ,false);
			//LabelRandomizer Init
			
			//Eggs Init
			EggGrass eggScript;
			for (int i = 0; i < eggsGrass.Length; i++) {
				eggScript = eggsGrass[i];
				EggGrassEvent eggScriptEvent = eggScript.gameObject.AddComponent<EggGrassEvent>();
				eggScriptEvent.MouseEvent += doEggClick;
			}
			//Eggs Init
			
			//CheckButton Init
			MouseEventSystem checkMouseEvent = checkButton.gameObject.AddComponent<MouseEventSystem>();
			checkMouseEvent.MouseEvent += doCheck;
			//CheckButton Init
			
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
					
					// An empty selection is ignored and costs nothing, so the player can keep
					// selecting.
					if (eggsClickList.Count == 0) {
						return;
					} else {
						canClick = false;
						int totalSelect = 0;
						EggGrass egg;
						
						for (int i = 0; i < eggsClickList.Count; i++) {
							egg = eggsClickList [i];
							egg.SetEggHoverActive (false);
							if (egg.isSelected) {
								totalSelect++;
							}
						}
						
						if (eggNumberToClick == totalSelect) {
							for (int i = 0; i < eggsClickList.Count; i++) {
								egg = eggsClickList [i];
								egg.SetEggSequence (true);
							}

							//AUDIO-SFX-GOOD
							Debug.Log("Good");
							sManager.Play(goodFXClip);
							//AUDIO-SFX-GOOD

								//VFX
								Instantiate (starFX ,starSpawnPos.transform.position,Quaternion.identity);
							//VFX
							
						} else {
							// Wrong count: with too few eggs, all are marked bad; with too many,
							// the first eggNumberToClick in click order are good and the rest bad,
							// so needing 4 after clicking 6 marks the last two bad.
							if (eggNumberToClick > eggsClickList.Count) {
								for (int i = 0; i < eggsClickList.Count; i++) {
									egg = eggsClickList [i];
									egg.SetEggSequence (false);
								}
							} else {
								for (int i = 0; i < eggsClickList.Count; i++) {
									if (i < eggNumberToClick) {
										egg = eggsClickList [i];
										egg.SetEggSequence (true);
									} else {
										egg = eggsClickList [i];
										egg.SetEggSequence (false);
									}
								}
							}
							
							//AUDIO-SFX-BAD
							sManager.Play(badFXClip);
							Debug.Log("Bad");
							//AUDIO-SFX-BAD
							
							if (life.decreaseLifes() <= 0) {
								Debug.Log("End Game Bad");
								canClick = false;
								die(0);
								return;
							}
						}
						// Invoked by name, so renaming LoadLevel breaks this delay.
						Invoke ("LoadLevel", 1.5f);
					}
				}
			}
		}
		
		private void LoadLevel() {
			// Because asked already counts the answered question, toAsk 5 ends the game right
			// after the fifth answer.
			if (asked >= toAsk) {
				Debug.Log("End Game Good");
				die(1);
			} else {
				fadeScreen.FadeInOut(0.7f, 0.5f);
			}
		}
		
		private void doEggClick(EggGrass target, MouseEventType type) {
			if (type == MouseEventType.CLICK) {
				if (canClick) {
				
					//AUDIO-SFX-CLICK
					if (clickSound != null){clickSound.Stop();}
					clickSound = sManager.Play(clickFXClip);
					//AUDIO-SFX-CLICK
				
					if (target.SetEggHoverOnClick ()) {
						eggsClickList.Add (target);
					} else {
						if (eggsClickList.Contains(target)){
							eggsClickList.Remove (target);
						}
					}
				}
			}
		}
		
		private void PutQuestion() {
			
			asked++;
		
			//Label random Set

			int labelIndex = randomLabel.getRandom(false);
			label.setCurrentChildIndex (labelIndex);

			eggsClickList.Clear ();
			labelScript = label.GetCurrentSavedComponent <EggLabel> ();
			labelNumber = labelScript.number;
			
			//Label random Set
			
			//Egg random
			
			randomEggNumber = new Randomizer (labelNumber * 2, eggsGrass.Length, false);
			
			// Draws until the count is a multiple of both labelNumber and 2, so halving it and
			// dividing it by the label both give whole numbers; label 3 can yield 12, giving 6
			// eggs per row and 4 to click.
			do {
				eggNumber = randomEggNumber.getRandom(false);
			} while(eggNumber % labelNumber != 0 || eggNumber % 2 != 0);
			
			int eggNumberByRow = eggNumber / 2;
			
			EggRow rowEggScript;
			
			// Every row is cleared before its first eggNumberByRow eggs are shown, so eggs from
			// the previous question do not linger.
			for (int i = 0; i < eggsRow.Length; i++) {
				rowEggScript = eggsRow [i];
				rowEggScript.ResetEggs ();
				rowEggScript.SetEggsActive (true, eggNumberByRow);
			}
			//Egg random
			
			eggNumberToClick = eggNumber / labelNumber;
			
		}
	}
}
