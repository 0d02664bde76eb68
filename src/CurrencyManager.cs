using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyManager : MonoBehaviour {

	//ADDED
	public int _addHearths;
	public int _addGems;
	public int _addSpins;
	//CURRENT
	public int _currentHearths;
	public int _currentGems;
	public int _currentSpins;
	//REWARDS OVERLAY
	public GameObject _rewardLayer;
	public Text _rewardTextValue;
	public Animator _rewardAnimator;
	public ParticleSystem _rewardParticleGems;
	public ParticleSystem _rewardParticlePotions;
	public ParticleSystem _rewardParticleSpins;
	public GameObject _rewardParticleSunshine;
	public bool _rewardColledted;
	public Button _rewardButton;
	//REWARD PIECES
	public GameObject _rewardGemWhite, _rewardGemFull, _rewardPotionWhite, _rewardPotionFull, _rewardItemWhite, _rewardItemFull, _rewardSpinWhite, _rewardSpinFull;
	public string rewardedItemName;

	//SHOP
	public Text _currentGemsText;

	// REWARD LOGIC
	public bool showReward, showRewardGem, showRewardPotion, showRewardItem, showRewardSpin;
	public bool REWARD_OPEN;

	//DOUBLE REWARD 10 MIN
	public GameObject doubleRewardSection;

	//LEARN NEW SKILL REWARD
	public bool showSkillUpgrade;
	public GameObject rewardSkillUpgradePanel;
	public GameObject imageLock, imageSpell, imageDex, imageLogic, imageJump, imageDodge;
	public Text rewardLayerSkillUpgradeText;



	//total gem cost of unlock specific level
	float coverCostReward;
	public float coverCostRewTier1, coverCostRewTier2, coverCostRewTier3, coverCostRewTier4, coverCostRewTier5;
	//percentage chance will receive gem reward
	float showRewardPerc;
	public float showRewardTier1, showRewardTier2, showRewardTier3, showRewardTier4, showRewardTier5;


	//GAME TIER
	public int mGTier;



	public readonly int[] requiredGems = {             1,2,4,6,8,10,12,14,16,18,                //LEVEL 1-10
													   20,22,24,26,28,30,32,34,36,38,			//LEVEL 11-20	
													   42,46,50,54,58,62,66,70,74,78,			//LEVEL 21-30
													   79,80,82,83,84,85,87,88,89,91, 			//LEVEL 31-40
													   92,93,95,96,98,99,100,102,104,105, 		//LEVEL 41-50
													   109,113,116,               				//LEVEL 51-53
													   121,125,129,134,138,143,148,153,159,     //LEVEL 54-62
													   164,170,176,182,
													   189,195,202,209,216,224,232,240,248,
													   273,300,330,363,400,440,484,532,585,
													   644,708,779,857,943,1037,1141,1255,1380,1518,
													   1670,1837,2021,2223,2445,2690,3000
	 };

	public void CheckCurrentGems(){
		_currentGems = PlayerPrefs.GetInt ("GEMS", 0);
	}
	public void CheckCurrentPotions(){
		_currentHearths = PlayerPrefs.GetInt ("HEARTHS", 0);
	}
	public void CheckCurrentSpins() {
		_currentSpins = PlayerPrefs.GetInt ("SPINS", 2);
	}

	// CURRENT GEMS
	public void AddGems()
	{
		// Read, add, write and read back, so _currentGems matches what is persisted. The default
		// of 0 applies when the key has never been set.
		_currentGems = PlayerPrefs.GetInt ("GEMS", 0);
		PlayerPrefs.SetInt ("GEMS", _currentGems + _addGems);
		_currentGems = PlayerPrefs.GetInt ("GEMS", 0);
		PlayerPrefs.Save ();
	}

	// CURRENT HEARTHS
	public void AddHearths(){
		_currentHearths = PlayerPrefs.GetInt ("HEARTHS", 0);
		PlayerPrefs.SetInt ("HEARTHS", _currentHearths + _addHearths);
		_currentHearths = PlayerPrefs.GetInt ("HEARTHS", 0);
		PlayerPrefs.Save ();
	}

	public void AddSpins() {
		// Spins default to 2 when nothing is stored, here and in CheckCurrentSpins, so a fresh
		// install starts with 2.
		_currentSpins = PlayerPrefs.GetInt ("SPINS", 2);
		PlayerPrefs.SetInt ("SPINS", _currentSpins + _addSpins);
		_currentSpins = PlayerPrefs.GetInt ("SPINS", 2);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Applies the item whose numeric ID is in GM.gm.rewardValue. int.Parse throws if that value is
	/// not numeric.
	/// </summary>
	public void AddItem()
	{
		// give winning change lucky spin reward item choice	
		int rewardItemID = int.Parse (GM.gm.rewardValue);
		GM.gm.im.itemID = rewardItemID;

		// Only IDs 100–399 pick a list. Any other ID leaves itemType and the item data from the
		// previous call in place, and those are shown and given.
		if (rewardItemID >= 100 && rewardItemID < 200) {
			GM.gm.im.itemType = "A";
			GM.gm.im.ItemListA ();
		} else if (rewardItemID >= 200 && rewardItemID < 300) {
			GM.gm.im.itemType = "B";
			GM.gm.im.ItemListB ();
		} else if (rewardItemID >= 300 && rewardItemID < 400) {
			GM.gm.im.itemType = "C";
			GM.gm.im.ItemListC ();
		} 
		//REWARD DATA TO SPRITE
		_rewardItemFull.GetComponent<Image> ().sprite = GM.gm.im.itemTransform.sprite;
		rewardedItemName = GM.gm.im.itemName;

		Debug.Log ("reard item ID: "+ rewardItemID+", reward item type: "+GM.gm.im.itemType);

		GM.gm.im.GiveItem ();
	}

	/// <summary>
	/// A new level of a mini-game: its reward with the skill upgrade, never doubled, and the
	/// level-up sound.
	/// </summary>
	public void ShowLevelUpReward(){
		showReward = true;
		showSkillUpgrade = true;
		GM.gm.dailyReward = false;
		doubleRewardSection.SetActive(false);
		ShowRewardLogic();
		GM.gm.sm.LevelUpSoundPlay();
	}

	/// <summary>
	/// Rolls and grants a gem, spin or potion reward before the overlay opens, so the stored totals
	/// already include the reward when the animation starts.
	/// </summary>
	public void ShowRewardLogic(){

		//CheckReward
		if (GM.gm.mgm.miniGameFromStory) {
			CheckPlayerUnlockNewSkillFromStory ();
			showSkillUpgrade = false;
		}

		// Integer Random.Range excludes its max, so the roll is 1..99 and never 100.
		int showRewardNumb = Random.Range (1, 100);

		if (showReward) { 
			REWARD_OPEN = true;
			//BLOCK OPENING THE SHOP WHILE REWARD SHOWING
			GM.gm.shopm.SHOP_OPEN = false;
			_rewardAnimator.SetTrigger("IdleReward");



			if (GM.gm.tut.tutorialEndLine >= GM.gm.tm.currentLine) {
				GM.gm.tut.HideTutorialFingers ();
			}

			GM.gm.tm.animatorButtons.SetTrigger ("FadeOut");
			// Must run before the amount is computed, because it sets coverCostReward and
			// showRewardPerc for the current level.
			DecideGameTier ();

			//choose random reward: gems, spins or potions. skill upgrade has own logic
			if (showRewardNumb <= GM.gm._rewardPercGem) {
				ActiveGemRewardOnOverlay ();

				//ADD ONLY GEMS
				int requiredGemsCoverCost = GM.gm.cm.requiredGems [int.Parse (GM.gm.mgm.miniGameLevel) - 1];
				// Gem reward = level cost × (tier cover cost / tier show chance). For example,
				// level 25 reads 58; with a ratio of 0.5 / 0.25 = 2 the reward is 116. Mathf.Round
				// sends .5 to the even neighbour, so 2.5 gives 2.
				_addGems = (int)Mathf.Round (requiredGemsCoverCost * (coverCostReward / showRewardPerc));
				AddGems ();

			} else if (GM.gm._rewardPercGem <= showRewardNumb && showRewardNumb <= GM.gm._rewardPercGem + GM.gm._rewardPercFreeSpin) {
				ActivateSpinRewardOnOverlay ();

				int requiredGemsCoverCost = GM.gm.cm.requiredGems [int.Parse (GM.gm.mgm.miniGameLevel) - 1];
				_addGems = (int)Mathf.Round (requiredGemsCoverCost * (coverCostReward / showRewardPerc));

				// Spin count is the gem-equivalent value in whole spins, using integer division,
				// then clamped to 1..5. For example, 116 gems with a spin cost of 30 gives 3
				// spins.
				_addSpins = _addGems / GM.gm.spinCost;

				if (_addSpins <= 1) {
					_addSpins = 1;
				} else if (_addSpins > 1 && _addSpins <= 5) {
					_addSpins = _addSpins;
				} else {
					_addSpins = 5;
				}

				AddSpins ();

			} else {
				ActivePotionRewardOnOverlay ();

				// The roll is 1..99. Values 1–60 give 1 potion (60 of 99), 61–90 give 2 (30 of
				// 99), and 91–99 give 5 (9 of 99).
				int _potionProb = Random.Range (1, 100);
				if (_potionProb <= 60) {
					_addHearths = 1;
				} else if (_potionProb > 60 && _potionProb <= 90) {
					_addHearths = 2;
				} else {
					_addHearths = 5;
				}
				AddHearths ();
			}

			OpenRewardLayer ();
		
		} else {
			REWARD_OPEN = false;
		}
	}


	public void CheckPlayerUnlockNewSkillFromStory(){
		// A stored 2 marks this game/level pair as already rewarded. A missing key reads as 1,
		// which means it is the first win.
		if (PlayerPrefs.GetInt ("REWARDED_GAME_" + GM.gm.mgm.miniGameNumber + "_LEVEL_" + GM.gm.mgm.miniGameLevel, 1) == 2) {
			//It is not first time win
			showReward = false;
		} else {
			showReward = true;
			//IT IS FIRST TIME WIN, UNLOCK NEW SKILL
			PlayerPrefs.SetInt ("REWARDED_GAME_" + GM.gm.mgm.miniGameNumber + "_LEVEL_" + GM.gm.mgm.miniGameLevel, 2);
		}
	}

	public void ActiveGemRewardOnOverlay(){

		showRewardGem = true;
		showRewardPotion = false;
		showRewardItem = false;
		showRewardSpin = false;

		//REWARD GEM VISIBLE
		Color _gemWhiteTempColor = _rewardGemWhite.GetComponent<Image> ().color;
		_gemWhiteTempColor.a = 1f;
		_rewardGemWhite.GetComponent<Image> ().color = _gemWhiteTempColor;
		Color _gemTempColor = _rewardGemFull.GetComponent<Image> ().color;
		_gemTempColor.a = 1f;
		_rewardGemFull.GetComponent<Image> ().color = _gemTempColor;

		//REWARD POTION INVISIBLE
		Color _potionWhiteTempColor = _rewardPotionWhite.GetComponent<Image> ().color;
		_potionWhiteTempColor.a = 0f;
		_rewardPotionWhite.GetComponent<Image> ().color = _potionWhiteTempColor;
		Color _potionTempColor = _rewardPotionFull.GetComponent<Image> ().color;
		_potionTempColor.a = 0f;
		_rewardPotionFull.GetComponent<Image> ().color = _potionTempColor;

		//REWARD ITEM INVISIBLE
		Color _itemWhiteTempColor = _rewardItemWhite.GetComponent<Image> ().color;
		_itemWhiteTempColor.a = 0f;
		_rewardItemWhite.GetComponent<Image> ().color = _itemWhiteTempColor;
		Color _itemTempColor = _rewardItemFull.GetComponent<Image> ().color;
		_itemTempColor.a = 0f;
		_rewardItemFull.GetComponent<Image> ().color = _itemTempColor;

		//REWARD SPIN INVISIBLE
		Color _spinWhiteTempColor = _rewardSpinWhite.GetComponent<Image>().color;
		_spinWhiteTempColor.a = 0f;
		_rewardSpinWhite.GetComponent<Image>().color = _spinWhiteTempColor;
		Color _spinTempColor = _rewardSpinFull.GetComponent<Image>().color;
		_spinTempColor.a = 0f;
		_rewardSpinFull.GetComponent<Image>().color = _spinTempColor;
	}
	public void ActivePotionRewardOnOverlay(){

		showRewardPotion = true;
		showRewardGem = false;
		showRewardItem = false;
		showRewardSpin = false;

		//REWARD GEM INVISIBLE
		Color _gemWhiteTempColor = _rewardGemWhite.GetComponent<Image> ().color;
		_gemWhiteTempColor.a = 0f;
		_rewardGemWhite.GetComponent<Image> ().color = _gemWhiteTempColor;
		Color _gemTempColor = _rewardGemFull.GetComponent<Image> ().color;
		_gemTempColor.a = 0f;
		_rewardGemFull.GetComponent<Image> ().color = _gemTempColor;

		//REWARD POTION VISIBLE
		Color _potionWhiteTempColor = _rewardPotionWhite.GetComponent<Image> ().color;
		_potionWhiteTempColor.a = 1f;
		_rewardPotionWhite.GetComponent<Image> ().color = _potionWhiteTempColor;
		Color _potionTempColor = _rewardPotionFull.GetComponent<Image> ().color;
		_potionTempColor.a = 1f;
		_rewardPotionFull.GetComponent<Image> ().color = _potionTempColor;

		//REWARD ITEM INVISIBLE
		Color _itemWhiteTempColor = _rewardItemWhite.GetComponent<Image> ().color;
		_itemWhiteTempColor.a = 0f;
		_rewardItemWhite.GetComponent<Image> ().color = _itemWhiteTempColor;
		Color _itemTempColor = _rewardItemFull.GetComponent<Image> ().color;
		_itemTempColor.a = 0f;
		_rewardItemFull.GetComponent<Image> ().color = _itemTempColor;

		//REWARD SPIN INVISIBLE
		Color _spinWhiteTempColor = _rewardSpinWhite.GetComponent<Image>().color;
		_spinWhiteTempColor.a = 0f;
		_rewardSpinWhite.GetComponent<Image>().color = _spinWhiteTempColor;
		Color _spinTempColor = _rewardSpinFull.GetComponent<Image>().color;
		_spinTempColor.a = 0f;
		_rewardSpinFull.GetComponent<Image>().color = _spinTempColor;
	}

	public void ActiveItemRewardOnOverlay(){

		showRewardPotion = false;
		showRewardGem = false;
		showRewardItem = true;
		showRewardSpin = false;

		//REWARD GEM INVISIBLE
		Color _gemWhiteTempColor = _rewardGemWhite.GetComponent<Image> ().color;
		_gemWhiteTempColor.a = 0f;
		_rewardGemWhite.GetComponent<Image> ().color = _gemWhiteTempColor;
		Color _gemTempColor = _rewardGemFull.GetComponent<Image> ().color;
		_gemTempColor.a = 0f;
		_rewardGemFull.GetComponent<Image> ().color = _gemTempColor;

		//REWARD POTION INVISIBLE
		Color _potionWhiteTempColor = _rewardPotionWhite.GetComponent<Image> ().color;
		_potionWhiteTempColor.a = 0f;
		_rewardPotionWhite.GetComponent<Image> ().color = _potionWhiteTempColor;
		Color _potionTempColor = _rewardPotionFull.GetComponent<Image> ().color;
		_potionTempColor.a = 0f;
		_rewardPotionFull.GetComponent<Image> ().color = _potionTempColor;

		//REWARD ITEM VISIBLE
		Color _itemWhiteTempColor = _rewardItemWhite.GetComponent<Image> ().color;
		_itemWhiteTempColor.a = 1f;
		_rewardItemWhite.GetComponent<Image> ().color = _itemWhiteTempColor;
		Color _itemTempColor = _rewardItemFull.GetComponent<Image> ().color;
		_itemTempColor.a = 1f;
		_rewardItemFull.GetComponent<Image> ().color = _itemTempColor;

		//REWARD SPIN INVISIBLE
		Color _spinWhiteTempColor = _rewardSpinWhite.GetComponent<Image>().color;
		_spinWhiteTempColor.a = 0f;
		_rewardSpinWhite.GetComponent<Image>().color = _spinWhiteTempColor;
		Color _spinTempColor = _rewardSpinFull.GetComponent<Image>().color;
		_spinTempColor.a = 0f;
		_rewardSpinFull.GetComponent<Image>().color = _spinTempColor;
	}
	public void ActivateSpinRewardOnOverlay() {
		showRewardPotion = false;
		showRewardGem = false;
		showRewardItem = false;
		showRewardSpin = true;

			//REWARD GEM INVISIBLE
		Color _gemWhiteTempColor = _rewardGemWhite.GetComponent<Image> ().color;
		_gemWhiteTempColor.a = 0f;
		_rewardGemWhite.GetComponent<Image> ().color = _gemWhiteTempColor;
		Color _gemTempColor = _rewardGemFull.GetComponent<Image> ().color;
		_gemTempColor.a = 0f;
		_rewardGemFull.GetComponent<Image> ().color = _gemTempColor;

		//REWARD POTION INVISIBLE
		Color _potionWhiteTempColor = _rewardPotionWhite.GetComponent<Image> ().color;
		_potionWhiteTempColor.a = 0f;
		_rewardPotionWhite.GetComponent<Image> ().color = _potionWhiteTempColor;
		Color _potionTempColor = _rewardPotionFull.GetComponent<Image> ().color;
		_potionTempColor.a = 0f;
		_rewardPotionFull.GetComponent<Image> ().color = _potionTempColor;

		//REWARD ITEM INVISIBLE
		Color _itemWhiteTempColor = _rewardItemWhite.GetComponent<Image> ().color;
		_itemWhiteTempColor.a = 0f;
		_rewardItemWhite.GetComponent<Image> ().color = _itemWhiteTempColor;
		Color _itemTempColor = _rewardItemFull.GetComponent<Image> ().color;
		_itemTempColor.a = 0f;
		_rewardItemFull.GetComponent<Image> ().color = _itemTempColor;

		//REWARD SPIN VISIBLE
		Color _spinWhiteTempColor = _rewardSpinWhite.GetComponent<Image>().color;
		_spinWhiteTempColor.a = 1f;
		_rewardSpinWhite.GetComponent<Image>().color = _spinWhiteTempColor;
		Color _spinTempColor = _rewardSpinFull.GetComponent<Image>().color;
		_spinTempColor.a = 1f;
		_rewardSpinFull.GetComponent<Image>().color = _spinTempColor;
	}

	/// <summary>
	/// Grants GM.gm.rewardValue of GM.gm.rewardCurrency: "1" gems, "2" potions, "3" the item whose
	/// id is the value, anything else spins, as the double-reward video counts them.
	/// </summary>
	public void AddReward(){
		int value = int.Parse (GM.gm.rewardValue);
		showRewardGem = GM.gm.rewardCurrency == "1";
		showRewardPotion = GM.gm.rewardCurrency == "2";
		showRewardItem = GM.gm.rewardCurrency == "3";
		showRewardSpin = !showRewardGem && !showRewardPotion && !showRewardItem;
		_addGems = showRewardGem ? value : 0;
		_addHearths = showRewardPotion ? value : 0;
		_addSpins = showRewardSpin ? value : 0;
		AddStaticRewards ();
	}

	/// <summary>
	/// Grants whichever reward is already flagged, using the _add* values or rewardValue set by the
	/// caller. With no flag set, nothing opens and REWARD_OPEN is cleared.
	/// </summary>
	public void AddStaticRewards(){
		REWARD_OPEN = true;

		showSkillUpgrade = false;
		if(GM.gm.tut.tutorialEndLine >= GM.gm.tm.currentLine){
			GM.gm.tut.HideTutorialFingers ();
		}

		if (showRewardGem) {
			ActiveGemRewardOnOverlay ();
			AddGems ();
			OpenRewardLayer ();
		} else if (showRewardPotion) {
			ActivePotionRewardOnOverlay ();
			AddHearths ();
			OpenRewardLayer ();
		} else if (showRewardItem) {
			ActiveItemRewardOnOverlay ();
			AddItem ();
			OpenRewardLayer ();
		} else if (showRewardSpin) {
			ActivateSpinRewardOnOverlay();
			AddSpins ();
			OpenRewardLayer ();
		} else {
			REWARD_OPEN = false;
		}
	}





	/// <summary>
	/// Starts every reward in the uncollected state, so the next click plays the fill animation
	/// instead of closing the layer.
	/// </summary>
	public void OpenRewardLayer(){
		
		_rewardLayer.SetActive(true);

		//if no item reward text is 0, else no need
		if (!showRewardItem) {
			_rewardTextValue.text = "x0";

		} else {
			_rewardTextValue.text = string.Empty;
		}
		_rewardColledted = false;

		if (showSkillUpgrade) {
			rewardSkillUpgradePanel.SetActive(true);
			rewardLayerSkillUpgradeText.text = "UPGRADE\nLEVEL " + GM.gm.mgm.miniGameLevel;
			switch (GM.gm.mgm.miniGameNumber) {
			case "1":
				imageLock.SetActive (true);
				imageSpell.SetActive (false);
				imageDex.SetActive (false);
				imageLogic.SetActive (false);
				imageJump.SetActive (false);
				imageDodge.SetActive (false);
				break;
			case "2":
				imageLock.SetActive (false);
				imageSpell.SetActive (true);
				imageDex.SetActive (false);
				imageLogic.SetActive (false);
				imageJump.SetActive (false);
				imageDodge.SetActive (false);
				break;
			case "3":
				imageLock.SetActive (false);
				imageSpell.SetActive (false);
				imageDex.SetActive (true);
				imageLogic.SetActive (false);
				imageJump.SetActive (false);
				imageDodge.SetActive (false);
				break;
			case "4":
				imageLock.SetActive (false);
				imageSpell.SetActive (false);
				imageDex.SetActive (false);
				imageLogic.SetActive (true);
				imageJump.SetActive (false);
				imageDodge.SetActive (false);
				break;
			case "5":
				imageLock.SetActive (false);
				imageSpell.SetActive (false);
				imageDex.SetActive (false);
				imageLogic.SetActive (false);
				imageJump.SetActive (true);
				imageDodge.SetActive (false);
				break;
			case "6":
				imageLock.SetActive (false);
				imageSpell.SetActive (false);
				imageDex.SetActive (false);
				imageLogic.SetActive (false);
				imageJump.SetActive (false);
				imageDodge.SetActive (true);
				break;
			}
		} else {
			rewardSkillUpgradePanel.SetActive (false);
		}
	}

	/// <summary>
	/// A two-phase click. While _rewardColledted is false, a click plays the fill; once
	/// WaitABitToCollect sets it to true, the next click closes the layer. The collected block
	/// comes first and does not reset the flag, so the fill block below is skipped on the closing
	/// click.
	/// </summary>
	public void OnRewardLayerClick(){

		if (_rewardColledted) {
			//IF DOUBLE REWARD ACTIVE IGNORE CLICK
			if (GM.gm.cm.doubleRewardSection.activeInHierarchy) {
				return;
			}

			REWARD_OPEN = false;
			_rewardLayer.SetActive (false);

			//REWARD GEM
			if (showRewardGem) {
				if (GM.gm.tm.gameView) {
				//EXPAND TEXT AND WAIT
				GM.gm.sm.practiceExpandAnimator.SetTrigger("Reward");
				//START FROM COUNTER
				_currentGemsText.text = "x" + (_currentGems - _addGems).ToString();
				StartCoroutine (WaitToShowCurrentGems ());
				} else {
					GM.gm.sm.SetGemsOnAllPanels ();
				}

			}
			if (showRewardPotion) {
				//if NOT COMING FROM STORY AND PLAYING SAME GAME NO WAIT
				if (GM.gm.tm.gameView) {
					//COMING FROM STORY WAIT UNTIL PANEL MINIGAME CLOSES
					if (GM.gm.mgm.miniGameFromStory) {
						GM.gm.mgm.InstantiateSpeechMiniGame ();
					}

					//WAIT FOR GIF, THOSE DAILY REWARD START A BIT SLOWER
					//FIRST HE CHECKS ANY DAILY REWARD, IF EXISTS DOESNT PLAY THE GIF
					//IF THERE IS A GIF IN THE TUTORIAL FOR SECOND GAME, NONE DAILY REWARD ACTIVE,
					//"ELSE" COMES AND PLAYS THE GIF

					//CHECK IF DAILY REWARD PLAYING ATM
					if (!GM.gm.dailyReward) {
						GM.gm.dailyReward = false;
						//DISABLE DOUBLERETREWARD GAMEOJBECT
						GM.gm.cm.doubleRewardSection.SetActive (false);

						// Started by name on GM.gm.tm, so that object must own a coroutine method
						// named exactly WaitLoadGifAndNextLine.
						GM.gm.tm.StartCoroutine ("WaitLoadGifAndNextLine");
					} 

					//DAILY REWARD PANEL OPEN, DISABLE DAILY GIFT AFTER CLICK
					if(GM.gm.dailyReward && GM.gm.doubleRewardCollected){
							GM.gm.dailyReward = false;
							GM.gm.doubleRewardCollected = false;
					}
						
				} else {
					GM.gm.sm.SetHearthsOnAllPanels ();
				}

			}
			if (showRewardSpin) {
				//if NOT COMING FROM STORY AND PLAYING SAME GAME NO WAIT
				if (GM.gm.tm.gameView) {
					//COMING FROM STORY WAIT UNTIL PANEL MINIGAME CLOSES
					if (GM.gm.mgm.miniGameFromStory) {
						GM.gm.mgm.InstantiateSpeechMiniGame ();
					}

					//WAIT FOR GIF, THOSE DAILY REWARD START A BIT SLOWER
					//FIRST HE CHECKS ANY DAILY REWARD, IF EXISTS DOESNT PLAY THE GIF
					//IF THERE IS A GIF IN THE TUTORIAL FOR SECOND GAME, NONE DAILY REWARD ACTIVE,
					//"ELSE" COMES AND PLAYS THE GIF

					//CHECK IF DAILY REWARD PLAYING ATM
					if (!GM.gm.dailyReward) {
						GM.gm.dailyReward = false;
						//DISABLE DOUBLERETREWARD GAMEOJBECT
						GM.gm.cm.doubleRewardSection.SetActive (false);

						GM.gm.tm.StartCoroutine ("WaitLoadGifAndNextLine");
					} 

					//DAILY REWARD PANEL OPEN, DISABLE DAILY GIFT AFTER CLICK
					if(GM.gm.dailyReward && GM.gm.doubleRewardCollected){
						GM.gm.dailyReward = false;
						GM.gm.doubleRewardCollected = false;
					}

				} else {
					GM.gm.sm.SetSpinsOnAllPanels ();
				}

				//IF SHOPPANEL IS NOT OPENED SHOW NEW SPIN NOTIFICATION
				if (!GM.gm.sm.panelSpin.activeInHierarchy) {
					GM.gm.not.SwitchOnSpinNotification ();
				}

			}
			if (showRewardItem) {

				//DEACTIVATE SUNSHINE PARTICLES
				_rewardParticleSunshine.SetActive(false);
				if (GM.gm.tm.gameView) {
					
					//COMING FROM STORY WAIT UNTIL PANEL MINIGAME CLOSES
					if (GM.gm.mgm.miniGameFromStory) {
						GM.gm.mgm.InstantiateSpeechMiniGame ();
					}

					//WAIT FOR GIF, THOSE DAILY REWARD START A BIT SLOWER
					//FIRST HE CHECKS ANY DAILY REWARD, IF EXISTS DOESNT PLAY THE GIF
					//IF THERE IS A GIF IN THE TUTORIAL FOR SECOND GAME, NONE DAILY REWARD ACTIVE,
					//"ELSE" COMES AND PLAYS THE GIF

					//CHECK IF DAILY REWARD PLAYING ATM
					if (!GM.gm.dailyReward) {
						GM.gm.dailyReward = false;
						//DISABLE DOUBLERETREWARD GAMEOJBECT
						GM.gm.cm.doubleRewardSection.SetActive (false);

						GM.gm.tm.StartCoroutine ("WaitLoadGifAndNextLine");
					}
					//DAILY REWARD PANEL OPEN, DISABLE DAILY GIFT AFTER CLICK
					if(GM.gm.dailyReward && GM.gm.doubleRewardCollected){
						GM.gm.dailyReward = false;
						GM.gm.doubleRewardCollected = false;
					}

				}

				GM.gm.not.SwitchOnProfileNotification ();
				switch (GM.gm.im.itemType) {
				case "A":
					GM.gm.not.SwitchOnItemANotification ();
					break;
				case "B":
					GM.gm.not.SwitchOnItemBNotification ();
					break;
				case "C":
					GM.gm.not.SwitchOnItemCNotification ();
					break;
				}
				PlayerPrefs.SetInt ("NOTIFICATION_ITEM_ID_" + GM.gm.im.itemID.ToString (), 2);
				PlayerPrefs.Save ();
			} 

		}

		if (!_rewardColledted) { //FIRST CLICK FILL THE REWARD
			GM.gm.sm.BonusCollectSoundPlay ();
			//CHANGE ANIMSTATE TO COLLECTED
			_rewardAnimator.SetTrigger ("TriggerReward");


			if (showRewardGem) {
				int count;
				// Caps gem particles at 100 however large the reward is.
				if (_addGems <= 100) {
					count = _addGems;
				} else {
					count = 100;
				}
				_rewardParticleGems.Emit (count); 
			}
			if (showRewardPotion) {
				// Particle counts follow the three possible potion amounts. 15 is used only when
				// the amount came from elsewhere, for example through AddStaticRewards.
				if (_addHearths == 1) {
					_rewardParticlePotions.Emit (10); 
				} else if (_addHearths == 2) {
					_rewardParticlePotions.Emit (20); 
				} else if (_addHearths == 5) {
					_rewardParticlePotions.Emit (100); 
				} else {
					_rewardParticlePotions.Emit (15); 
				}
			}
			if (showRewardSpin) {
				_rewardParticleSpins.Emit (_addSpins * 5);
			}
			if (showRewardItem) {
				//ACTIVATE SUNSHINE PARTICLES
				_rewardParticleSunshine.SetActive(true);
			} else {
				//DEACTIVATE SUNSHINE PARTICLES
				_rewardParticleSunshine.SetActive(false);
			}
			StartCoroutine (WaitABitToCollect ());


			//every reward if dailyReward is true show double reward section
			if (GM.gm.dailyReward && !GM.gm.doubleRewardCollected) {
				GM.gm.cm.doubleRewardSection.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Counts the overlay text up to the granted amount, then unlocks the button and marks the
	/// reward as collected.
	/// </summary>
	IEnumerator WaitABitToCollect(){

		if (!showRewardItem) {
			int _currentTextValue = 0;
			int _addValueByType = 0;

			if (showRewardGem) {
				_addValueByType = _addGems;
			} else if (showRewardPotion) {
				_addValueByType = _addHearths;
			} else if (showRewardSpin) {
				_addValueByType = _addSpins;
			} else {
				_addValueByType = 0;
			}

			while (_currentTextValue < _addValueByType) {

				int _leftToAdd = _addValueByType - _currentTextValue;

				// The step depends on how much is left: 1000 when 1000 or more remains, 100 for
				// 100–999, 10 for 10–99, and otherwise 1. No step exceeds what remains, so the
				// text ends exactly on the amount. For example, 116 shows 100, 110, 111 … 116.
				if (_leftToAdd >= 10) {
					if (_leftToAdd < 10) {
						_currentTextValue++;
					} else if (_leftToAdd < 100 && _leftToAdd >= 10) {
						_currentTextValue = _currentTextValue + 10;
					} else if (_leftToAdd < 1000 && _leftToAdd >= 100) {
						_currentTextValue = _currentTextValue + 100;
					} else if (_leftToAdd >= 1000) {
						_currentTextValue = _currentTextValue + 1000;
					}
				} else {
					_currentTextValue++;
				}
				_rewardTextValue.text = "x" + _currentTextValue.ToString ();

				yield return new WaitForSeconds (0.01F); 
			}
		} else {
			// Item rewards show the item name instead of a count.
			_rewardTextValue.text = "\n"+rewardedItemName;
		}
		//enables collect double reward button
		_rewardColledted = true;
		_rewardButton.interactable = true;
	}

	IEnumerator WaitToShowCurrentGems(){
		// Counts up from the pre-reward total in steps of 3 until within 3, then steps of 1,
		// ending exactly on _currentGems.
		int _currentTextValue = _currentGems - _addGems;

		while (_currentTextValue < _currentGems) {
		if (_currentTextValue <= _currentGems - 3) {
			_currentTextValue = _currentTextValue + 3;
		} else {
			_currentTextValue++;
		}
		_currentGemsText.text = "x" + _currentTextValue.ToString ();
		yield return new WaitForSeconds (0.01F); 
		}
		// Holds the final total on screen before the story speech or gif continues.
		yield return new WaitForSeconds (1.5F);
		//if user comes to real gift panel from story we need to open skill upgrade before gif plays
		if (GM.gm.mgm.miniGameFromStory) {
			GM.gm.mgm.InstantiateSpeechMiniGame ();
		}

		//WAIT FOR GIF, THOSE DAILY REWARD START A BIT SLOWER
		//FIRST HE CHECKS ANY DAILY REWARD, IF EXISTS DOESNT PLAY THE GIF
		//IF THERE IS A GIF IN THE TUTORIAL FOR SECOND GAME, NONE DAILY REWARD ACTIVE,
		//"ELSE" COMES AND PLAYS THE GIF

		//CHECK IF DAILY REWARD PLAYING ATM
		if (!GM.gm.dailyReward) {
			GM.gm.dailyReward = false;
			//DISABLE DOUBLERETREWARD GAMEOJBECT
			GM.gm.cm.doubleRewardSection.SetActive (false);

			GM.gm.tm.StartCoroutine ("WaitLoadGifAndNextLine");
		} 

		//DAILY REWARD PANEL OPEN, DISABLE DAILY GIFT AFTER CLICK
		if(GM.gm.dailyReward && GM.gm.doubleRewardCollected){
			GM.gm.dailyReward = false;
			GM.gm.doubleRewardCollected = false;
		}
	}


	/// <summary>
	/// Declining the double reward hides its section first, which lets the re-entered click close
	/// the layer.
	/// </summary>
	public void OnDoubleRewardNoClick(){
		GM.gm.sm.PlayClickSoundOnClick ();
		//then close the panel and open whole rewardLayer to user
		GM.gm.cm.doubleRewardSection.SetActive (false);

		OnRewardLayerClick ();
	}

		
	/// <summary>
	/// Tier bands are levels ≤20, 21–30, 31–50, 51–75, and everything above 75, which goes to tier
	/// 5. Each tier supplies both factors of the gem formula together.
	/// </summary>
	public void DecideGameTier(){
		int _miniGameLevel = int.Parse (GM.gm.mgm.miniGameLevel);
		if (_miniGameLevel <= 20) {
			mGTier = 1;
			coverCostReward = coverCostRewTier1;
			showRewardPerc = showRewardTier1;
		} else if (_miniGameLevel > 20 && _miniGameLevel <= 30) {
			mGTier = 2;
			coverCostReward = coverCostRewTier2;
			showRewardPerc = showRewardTier2;
		} else if (_miniGameLevel > 30 && _miniGameLevel <= 50) {
			mGTier = 3;
			coverCostReward = coverCostRewTier3;
			showRewardPerc = showRewardTier3;
		} else if (_miniGameLevel > 50 && _miniGameLevel <= 75) {
			mGTier = 4;
			coverCostReward = coverCostRewTier4;
			showRewardPerc = showRewardTier4;
		} else {
			mGTier = 5;
			coverCostReward = coverCostRewTier5;
			showRewardPerc = showRewardTier5;
		}
	}
}
