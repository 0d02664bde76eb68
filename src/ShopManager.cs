/*
 * Runs the game's shop screens: it opens and closes the hearth, gem, spin, out-of-potions,
 * not-enough and success panels, and keeps SHOP_OPEN true while one of them is up. Items paid in
 * gems are checked and charged here by writing the currency manager's _addGems, _addHearths or
 * _addSpins field and then calling its matching Add method. Real-money items are handed to
 * Purchaser.Instance, and the Success methods hold the reward code for them. Gem, potion, spin,
 * no-ads and starter-pack rewards all call OpenSuccessShop, which hides every reward item; each
 * caller then shows its own item, and most start a coroutine that counts the new total up. Flags
 * such as NO_ADS and unlocked stories are kept in PlayerPrefs, with 2 meaning set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
	//Shop Panels
	public GameObject _panelShopHearth;
	public GameObject _panelShopGem;
	public GameObject _panelShopGemBottom;
	public GameObject _panelShopNotEnough;
	public GameObject _panelShopSuccess;
	public GameObject _panelShopOutOfPotions;
	public GameObject _panelShopSpin;
	/// <summary>
	/// True while a shop panel is showing. Most close handlers clear it outright, but the
	/// not-enough and success close paths clear it only when no parent shop panel is still active.
	/// </summary>
	public bool SHOP_OPEN;

	//Potion pack costs
	public int potionPack1Cost;
	public int potionPack2Cost;
	public int potionPack3Cost;

	//Potion pack gives
	public int potionPackVideoGive;
	public int potionPack1Give;
	public int potionPack2Give;
	public int potionPack3Give;

	//Gem pack gives
	public int gemPack1Give;
	public int gemPack2Give;
	public int gemPack3Give;
	public int gemPack4Give;
	public int gemPack5Give;
	public int gemPack6Give;

	//Spin pack costs
	public int spinPack1Cost;
	public int spinPack2Cost;
	public int spinPack3Cost;

	//Spin pack gives
	public int spinPack1Give;
	public int spinPack2Give;
	public int spinPack3Give;

	//No Ads badges, buttons & texts
	public GameObject noAdsBadgeGemTop;
	public GameObject noAdsBadgeGemBottom;

	public GameObject buttonShopNoAdsTop;
	public GameObject buttonShopNoAdsBottom;

	public Text noAdsTextBuyBottom;
	public Text noAdsTextBuyTop;
	public Text noAdsTextValueBottom;
	public Text noAdsTextValueTop;

	public Image noAdsBackBottom;
	public Image noAdsBackTop;

	//Not Enough Gems Shop
	public GameObject justEnoughPack1;
	public GameObject justEnoughPack2;
	public GameObject justEnoughPack3;
	public GameObject justEnoughPack4;
	public GameObject justEnoughPack5;
	public GameObject justEnoughPack6;

	/// <summary>
	/// Gem shortfall of the last failed purchase. It is written just before OpenNotEnoughShop,
	/// which reads it to choose the suggested pack.
	/// </summary>
	public int delta;

	// Success Shop
	public GameObject successGemPack1;
	public GameObject successGemPack2;
	public GameObject successGemPack3;
	public GameObject successGemPack4;
	public GameObject successGemPack5;
	public GameObject successGemPack6;

	public GameObject successPotionPack1;
	public GameObject successPotionPack2;
	public GameObject successPotionPack3;

	public GameObject successPotionPackVideo;

	public GameObject successNoAds;

	public GameObject successAvatar2;
	public GameObject successAvatar3;
	public GameObject successAvatar4;
	public GameObject successAvatar5;
	public GameObject successAvatar6;
	public GameObject successAvatar7;
	public GameObject successAvatar8;

	public GameObject successStarterPack;

	public GameObject successSpinPack1;
	public GameObject successSpinPack2;
	public GameObject successSpinPack3;

	/// <summary>
	/// Shows hearths, or spins when the spin shop is open. OpenSuccessShop decides which, and
	/// WaitToShowCurrentSpins also writes into it.
	/// </summary>
	public Text textNowPotion;
	public Text textNowGem;

	public GameObject imageSuccessSmallPotion;
	public GameObject imageSuccessSmallSpin;

	public GameObject buttonNoAdsStory;

	public int storyGemCost;

	/// <summary>
	/// Writes fresh gem and hearth counts into this panel's texts before showing it. It fires the
	/// overlay In trigger, which the close handler pairs with Out.
	/// </summary>
	public void OnShopHearthOpenClick()
	{
		GM.gm.sm.ChainOpenSoundOnClick();

		//Update gem UI
		GM.gm.cm.CheckCurrentGems();
		GM.gm.sm.textGemsShopHearth.text = GM.gm.cm._currentGems.ToString();

		//Update hearth UI
		GM.gm.cm.CheckCurrentPotions();
		GM.gm.sm.textHearthsShopHearth.text = GM.gm.cm._currentHearths.ToString();

		SHOP_OPEN = true;

		_panelShopHearth.SetActive(true);
		GM.gm.sm.canvasOverlayAnimator.SetTrigger("In");
	}

	public void OnShopHearthCloseClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		SHOP_OPEN = false;

		_panelShopHearth.SetActive(false);
		GM.gm.sm.canvasOverlayAnimator.SetTrigger("Out");
	}

	public void OnShopGemOpenClick()
	{
		GM.gm.sm.ChainOpenSoundOnClick();

		//Check if NO_ADS is true.
		if (PlayerPrefs.GetInt("NO_ADS") == 2)
		{
			//Show No Ads badge and grey out button
			noAdsBadgeGemTop.SetActive(true);
			// Alpha 100 out of 255 dims the background and both texts to mark no-ads as owned; the
			// else branch uses the same colors at full alpha.
			buttonShopNoAdsTop.GetComponent<Button>().interactable = false;
			noAdsBackTop.color = new Color32(255, 255, 255, 100);
			noAdsTextBuyTop.color = new Color32(126, 81, 69, 100);
			noAdsTextValueTop.color = new Color32(252, 213, 151, 100);
		}
		else
		{
			//Hide No Ads badge and enable button, does not change text
			noAdsBadgeGemTop.SetActive(false);
			buttonShopNoAdsTop.GetComponent<Button>().interactable = true;
			noAdsBackTop.color = new Color32(255, 255, 255, 255);
			noAdsTextBuyTop.color = new Color32(126, 81, 69, 255);
			noAdsTextValueTop.color = new Color32(252, 213, 151, 255);
		}

		//Update gem UI
		GM.gm.cm.CheckCurrentGems();
		GM.gm.sm.textGemsShopGem.text = GM.gm.cm._currentGems.ToString();

		//Update hearth UI
		GM.gm.cm.CheckCurrentPotions();
		GM.gm.sm.textHearthsShopGem.text = GM.gm.cm._currentHearths.ToString();

		SHOP_OPEN = true;

		_panelShopGem.SetActive(true);
		GM.gm.sm.canvasOverlayAnimator.SetTrigger("In");
	}

	/// <summary>
	/// Bottom-nav copy of the gem shop with its own badge, texts and counters. It fires no overlay
	/// trigger, and its close handler likewise skips Out.
	/// </summary>
	public void OnShopGemOpenBottomNavClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		//Check if NO_ADS is true.
		if (PlayerPrefs.GetInt("NO_ADS") == 2)
		{
			//Show No Ads badge and grey out button
			noAdsBadgeGemBottom.SetActive(true);
			buttonShopNoAdsBottom.GetComponent<Button>().interactable = false;
			noAdsBackBottom.color = new Color32(255, 255, 255, 100);
			noAdsTextBuyBottom.color = new Color32(126, 81, 69, 100);
			noAdsTextValueBottom.color = new Color32(252, 213, 151, 100);
		}
		else
		{
			//Hide No Ads badge and enable button, does not change text
			noAdsBadgeGemBottom.SetActive(false);
			buttonShopNoAdsBottom.GetComponent<Button>().interactable = true;
			noAdsBackBottom.color = new Color32(255, 255, 255, 255);
			noAdsTextBuyBottom.color = new Color32(126, 81, 69, 255);
			noAdsTextValueBottom.color = new Color32(252, 213, 151, 255);
		}

		//Update gem UI
		GM.gm.cm.CheckCurrentGems();
		GM.gm.sm.textGemsShopGemBottomNav.text = GM.gm.cm._currentGems.ToString();

		//Update hearth UI
		GM.gm.cm.CheckCurrentPotions();
		GM.gm.sm.textHearthsShopGemBottomNav.text = GM.gm.cm._currentHearths.ToString();

		SHOP_OPEN = true;

		_panelShopGemBottom.SetActive(true);
	}

	public void OnShopGemCloseClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		SHOP_OPEN = false;

		_panelShopGem.SetActive(false);
		GM.gm.sm.canvasOverlayAnimator.SetTrigger("Out");
	}

	public void OnShopGemCloseBottomNavClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		SHOP_OPEN = false;

		_panelShopGemBottom.SetActive(false);
	}

	/// <summary>
	/// The spin shop fires no overlay trigger. Its counters come from CheckCurrentSpins and
	/// CheckCurrentGems in the same way as the other shops.
	/// </summary>
	public void OnShopSpinOpenClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		//Update gem UI
		GM.gm.cm.CheckCurrentGems();
		GM.gm.sm.textGemsSpinShop.text = GM.gm.cm._currentGems.ToString();

		//Update spin UI
		GM.gm.cm.CheckCurrentSpins();
		GM.gm.sm.textSpinSpinShop.text = GM.gm.cm._currentSpins.ToString();

		SHOP_OPEN = true;

		_panelShopSpin.SetActive(true);
	}

	public void OnShopSpinCloseClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		SHOP_OPEN = false;

		_panelShopSpin.SetActive(false);
	}

	/// <summary>
	/// The real-money purchase is delegated to Purchaser.Instance; SuccessNoAds holds the matching
	/// reward code.
	/// </summary>
	public void BuyNoAds()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		Purchaser.Instance.BuyNonConsumableNoAds();
	}

	/// <summary>
	/// Stores NO_ADS as 2 and saves PlayerPrefs at once. It then greys both copies of the no-ads
	/// button so they show as owned without reopening a shop.
	/// </summary>
	public void SuccessNoAds()
	{
		//Set to TRUE
		PlayerPrefs.SetInt("NO_ADS", 2);
		PlayerPrefs.Save();

		OpenSuccessShop();
		successNoAds.SetActive(true);

		//Show No Ads badge and grey out button
		noAdsBadgeGemBottom.SetActive(true);
		buttonShopNoAdsBottom.GetComponent<Button>().interactable = false;
		noAdsBackBottom.color = new Color32(255, 255, 255, 100);
		noAdsTextBuyBottom.color = new Color32(126, 81, 69, 100);
		noAdsTextValueBottom.color = new Color32(252, 213, 151, 100);

		//Show No Ads badge and grey out button
		noAdsBadgeGemTop.SetActive(true);
		buttonShopNoAdsTop.GetComponent<Button>().interactable = false;
		noAdsBackTop.color = new Color32(255, 255, 255, 100);
		noAdsTextBuyTop.color = new Color32(126, 81, 69, 100);
		noAdsTextValueTop.color = new Color32(252, 213, 151, 100);

		//Remove BuyNoAds button in Story to continue
		GM.gm.shopm.buttonNoAdsStory.SetActive(false);
		// When the current story line's type is Video, the story moves on to its next line.
		if (GM.gm.tm.typeOfLine == "Video")
		{
			GM.gm.tm.NextTextLine();
		}
	}

	public void BuyStarterPack()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		Purchaser.Instance.BuyNonConsumableStarterPack();
	}

	/// <summary>
	/// Hides the starter pack's button and panel, grants gems and hearths, sets the avatar 3 and
	/// story flags, and saves PlayerPrefs last so every flag set here is written together.
	/// </summary>
	public void SuccessStarterPack()
	{
		//Set to TRUE
		PlayerPrefs.SetInt("STARTER_PACK", 2);
		GM.gm.starterPackButton.SetActive(false);
		GM.gm.sm.panelStarterPack.SetActive(false);

		//Give 2499 gems
		GM.gm.cm.CheckCurrentGems();
		GM.gm.cm._addGems = 2499;
		GM.gm.cm.AddGems();
		GM.gm.sm.SetGemsOnAllPanels();

		//Give 199 hearths
		GM.gm.cm.CheckCurrentPotions();
		GM.gm.cm._addHearths = 199;
		GM.gm.cm.AddHearths();
		GM.gm.sm.SetHearthsOnAllPanels();
		// Both count-up coroutines wait 0.3 s before reading _addHearths (199) and _addGems
		// (2499). These are separate fields, so neither amount overwrites the other.
		StartCoroutine(WaitToShowCurrentPotions());

		StartCoroutine(WaitToShowCurrentGems());

		//SET TO TRUE AS WE WILL PURCHASE AVATAR 3 DIRECTLY
		PlayerPrefs.SetInt("PURCHASED_AVATAR3", 2);
		//Give storys directly
		PlayerPrefs.SetInt("EXTRA_STORIES_PLAYABLE_", 2);
		PlayerPrefs.SetInt("EXTRA_STORY_4_UNLOCKED", 2);

		OpenSuccessShop(); //must be last here because of animation ordering

		successStarterPack.SetActive(true);
		GM.gm.sm.SetGemsOnAllPanels();

		PlayerPrefs.Save();
	}

	public void OnPotionPack1Click()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		GM.gm.cm.CheckCurrentGems();

		// CheckCurrentGems runs first so this test reads the count it leaves in _currentGems. The
		// cost is charged as a negative _addGems: with 500 gems and a cost of 200, 300 remain.
		if (GM.gm.cm._currentGems >= potionPack1Cost)
		{
			//Buy and open success shop
			GM.gm.cm._addGems = -potionPack1Cost;
			GM.gm.cm.AddGems();
			GM.gm.cm._addHearths = potionPack1Give;
			GM.gm.cm.AddHearths();
			GM.gm.sm.SetHearthsOnAllPanels();
			GM.gm.sm.SetGemsOnAllPanels();

			OpenSuccessShop(); //must be last here because of animation ordering

			// OpenSuccessShop has just hidden every reward item, so this pack's item has to be
			// shown after that call.
			successPotionPack1.SetActive(true);
			// Set at once, then overwritten by the count-up when its 0.3 s wait ends.
			textNowPotion.text = GM.gm.cm._currentHearths.ToString();
			StartCoroutine(WaitToShowCurrentPotions());
			textNowGem.text = GM.gm.cm._currentGems.ToString();
			GM.gm.sm.SetGemsOnAllPanels();
			GM.gm.sm.SetHearthsOnAllPanels();
		}
		else
		{
			//Open not enough shop
			delta = potionPack1Cost - GM.gm.cm._currentGems;
			OpenNotEnoughShop();
		}
	}

	public void OnPotionPack2Click()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		GM.gm.cm.CheckCurrentGems();

		if (GM.gm.cm._currentGems >= potionPack2Cost)
		{
			//Buy and open success shop
			GM.gm.cm._addGems = -potionPack2Cost;
			GM.gm.cm.AddGems();
			GM.gm.cm._addHearths = potionPack2Give;
			GM.gm.cm.AddHearths();
			GM.gm.sm.SetHearthsOnAllPanels();
			GM.gm.sm.SetGemsOnAllPanels();

			OpenSuccessShop(); //must be last here because of animation ordering

			successPotionPack2.SetActive(true);
			StartCoroutine(WaitToShowCurrentPotions());
			textNowGem.text = GM.gm.cm._currentGems.ToString();
			GM.gm.sm.SetGemsOnAllPanels();
			GM.gm.sm.SetHearthsOnAllPanels();
		}
		else
		{
			//Open not enough shop
			delta = potionPack2Cost - GM.gm.cm._currentGems;
			OpenNotEnoughShop();
		}
	}

	public void OnPotionPack3Click()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		GM.gm.cm.CheckCurrentGems();

		if (GM.gm.cm._currentGems >= potionPack3Cost)
		{
			//Buy and open success shop
			GM.gm.cm._addGems = -potionPack3Cost;
			GM.gm.cm.AddGems();
			GM.gm.cm._addHearths = potionPack3Give;
			GM.gm.cm.AddHearths();
			GM.gm.sm.SetHearthsOnAllPanels();
			GM.gm.sm.SetGemsOnAllPanels();

			OpenSuccessShop(); //must be last here because of animation ordering

			successPotionPack3.SetActive(true);
			StartCoroutine(WaitToShowCurrentPotions());
			textNowGem.text = GM.gm.cm._currentGems.ToString();
			GM.gm.sm.SetGemsOnAllPanels();
			GM.gm.sm.SetHearthsOnAllPanels();
		}
		else
		{
			//Open not enough shop
			delta = potionPack3Cost - GM.gm.cm._currentGems;
			OpenNotEnoughShop();
		}
	}

	/// <summary>
	/// After a 0.3 s pause, counts textNowPotion up from the previous hearth total to the current
	/// one. It steps by 3 while at least 3 short and by 1 after that, so it lands exactly on the
	/// total. It relies on _addHearths still holding the amount just added when it wakes. Example:
	/// 10 hearths after adding 7 starts at 3 and shows 6, 9, then 10. A zero or negative
	/// _addHearths skips the loop.
	/// </summary>
	IEnumerator WaitToShowCurrentPotions()
	{
		yield return new WaitForSeconds(0.3f);

		int i = GM.gm.cm._currentHearths - (GM.gm.cm._addHearths);
		while (i < GM.gm.cm._currentHearths)
		{
			if (i <= GM.gm.cm._currentHearths - 3)
			{
				i = i + 3;
			}
			else
			{
				i++;
			}
			textNowPotion.text = i.ToString();

			yield return new WaitForSeconds(0.01f);
		}
	}

	public void OnShopNotEnoughCloseClick()
	{
		// The not-enough panel opens on top of other shop panels, so SHOP_OPEN is cleared only
		// when none of them is still active.
		if (!_panelShopGem.activeInHierarchy && !_panelShopHearth.activeInHierarchy && !_panelShopOutOfPotions.activeInHierarchy
			&& !_panelShopSpin.activeInHierarchy && !_panelShopGemBottom.activeInHierarchy)
		{
			SHOP_OPEN = false;
		}

		_panelShopNotEnough.SetActive(false);
	}

	public void OnSpinPack1Click()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		GM.gm.cm.CheckCurrentGems();

		// Spin packs follow the potion-pack pattern, using _addSpins and AddSpins in place of
		// hearths.
		if (GM.gm.cm._currentGems >= spinPack1Cost)
		{
			//Buy and open success shop
			GM.gm.cm._addGems = -spinPack1Cost;
			GM.gm.cm.AddGems();
			GM.gm.cm._addSpins = spinPack1Give;
			GM.gm.cm.AddSpins();

			OpenSuccessShop(); //must be last here because of animation ordering

			successSpinPack1.SetActive(true);
			// Only pack 1 also writes the spin count straight into the spin UI's own text.
			GM.gm._SpinUIManager.spinsText.text = GM.gm.cm._currentSpins.ToString();
			GM.gm.sm.SetSpinsOnAllPanels();
			GM.gm.sm.SetGemsOnAllPanels();

			StartCoroutine(WaitToShowCurrentSpins());

			textNowGem.text = GM.gm.cm._currentGems.ToString();
		}
		else
		{
			//Open not enough shop
			delta = spinPack1Cost - GM.gm.cm._currentGems;
			OpenNotEnoughShop();
		}
	}
	public void OnSpinPack2Click()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		GM.gm.cm.CheckCurrentGems();

		if (GM.gm.cm._currentGems >= spinPack2Cost)
		{
			//Buy and open success shop
			GM.gm.cm._addGems = -spinPack2Cost;
			GM.gm.cm.AddGems();
			GM.gm.cm._addSpins = spinPack2Give;
			GM.gm.cm.AddSpins();

			OpenSuccessShop(); //must be last here because of animation ordering

			successSpinPack2.SetActive(true);
			GM.gm.sm.SetSpinsOnAllPanels();
			GM.gm.sm.SetGemsOnAllPanels();

			StartCoroutine(WaitToShowCurrentSpins());

			textNowGem.text = GM.gm.cm._currentGems.ToString();
		}
		else
		{
			//Open not enough shop
			delta = spinPack2Cost - GM.gm.cm._currentGems;
			OpenNotEnoughShop();
		}
	}
	public void OnSpinPack3Click()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		GM.gm.cm.CheckCurrentGems();

		if (GM.gm.cm._currentGems >= spinPack3Cost)
		{
			//Buy and open success shop
			GM.gm.cm._addGems = -spinPack3Cost;
			GM.gm.cm.AddGems();
			GM.gm.cm._addSpins = spinPack3Give;
			GM.gm.cm.AddSpins();

			OpenSuccessShop(); //must be last here because of animation ordering

			successSpinPack3.SetActive(true);
			GM.gm.sm.SetSpinsOnAllPanels();
			GM.gm.sm.SetGemsOnAllPanels();

			StartCoroutine(WaitToShowCurrentSpins());

			textNowGem.text = GM.gm.cm._currentGems.ToString();
		}
		else
		{
			//Open not enough shop
			delta = spinPack3Cost - GM.gm.cm._currentGems;
			OpenNotEnoughShop();
		}
	}

	/// <summary>
	/// Same count-up as WaitToShowCurrentPotions, driven by _currentSpins and _addSpins. It writes
	/// to textNowPotion because OpenSuccessShop switches that text and its icon to spins while the
	/// spin shop is open.
	/// </summary>
	IEnumerator WaitToShowCurrentSpins()
	{
		yield return new WaitForSeconds(0.3f);

		int i = GM.gm.cm._currentSpins - (GM.gm.cm._addSpins);
		while (i < GM.gm.cm._currentSpins)
		{
			if (i <= GM.gm.cm._currentSpins - 3)
			{
				i = i + 3;
			}
			else
			{
				i++;
			}
			textNowPotion.text = i.ToString();

			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Plays the bonus sound and closes the not-enough panel, so a purchase made from it replaces
	/// it. It sets the small counter's icon and count, shows the success panel and hides every
	/// reward item, so callers must show their own item afterwards.
	/// </summary>
	public void OpenSuccessShop()
	{
		GM.gm.sm.BonusCollectSoundPlay();

		//Close Not enough shop, if it is open
		if (_panelShopNotEnough.activeInHierarchy)
		{
			_panelShopNotEnough.SetActive(false);
		}

		//Set correct currency and set text to make sure it's updated
		if (_panelShopSpin.activeInHierarchy)
		{
			// The active spin shop is the only thing that selects spins here; in every other case
			// hearths are shown, including for gem-only purchases.
			imageSuccessSmallSpin.SetActive(true);
			imageSuccessSmallPotion.SetActive(false);
			textNowPotion.text = GM.gm.cm._currentSpins.ToString();
		}
		else
		{
			imageSuccessSmallSpin.SetActive(false);
			imageSuccessSmallPotion.SetActive(true);
			textNowPotion.text = GM.gm.cm._currentHearths.ToString();

		}

		_panelShopSuccess.SetActive(true);

		successGemPack1.SetActive(false);
		successGemPack2.SetActive(false);
		successGemPack3.SetActive(false);
		successGemPack4.SetActive(false);
		successGemPack5.SetActive(false);
		successGemPack6.SetActive(false);

		successPotionPack1.SetActive(false);
		successPotionPack2.SetActive(false);
		successPotionPack3.SetActive(false);

		successPotionPackVideo.SetActive(false);

		successNoAds.SetActive(false);

		successStarterPack.SetActive(false);

		successAvatar2.SetActive(false);
		successAvatar3.SetActive(false);
		successAvatar4.SetActive(false);
		successAvatar5.SetActive(false);
		successAvatar6.SetActive(false);
		successAvatar7.SetActive(false);
		successAvatar8.SetActive(false);

		successSpinPack1.SetActive(false);
		successSpinPack2.SetActive(false);
		successSpinPack3.SetActive(false);

	}

	public void CloseSuccessShop()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		_panelShopSuccess.SetActive(false);

		// SHOP_OPEN is cleared only when no parent shop panel remains open. The out-of-potions
		// panel does not count, as it is dismissed here, since buying from it resolves it.
		if (!_panelShopGem.activeInHierarchy && !_panelShopHearth.activeInHierarchy
			&& !_panelShopSpin.activeInHierarchy && !_panelShopGemBottom.activeInHierarchy)
		{
			SHOP_OPEN = false;
		}

		if (_panelShopOutOfPotions.activeInHierarchy)
		{
			_panelShopOutOfPotions.SetActive(false);
		}

		if (GM.gm.mgm._lockPickGame.activeInHierarchy)
		{
			GM.gm.lockGamePlayer.firstMove = true;
		}

		// The spin count may have just changed, so the spin button state is checked again while
		// the spin panel is open.
		if (GM.gm.sm.panelSpin.activeInHierarchy)
		{
			GM.gm._SpinUIManager.CheckSpinButton();
		}
	}
	/// <summary>
	/// Shows the not-enough panel with exactly one suggested gem pack: the first one, in pack
	/// order, whose give is strictly greater than delta. Pack 6 is the fallback once delta reaches
	/// gemPack5Give, and gemPack6Give is never compared. Example with gives of 100 and 500 for
	/// packs 1 and 2: delta 50 picks pack 1, and delta 100 or 150 picks pack 2.
	/// </summary>
	public void OpenNotEnoughShop()
	{
		GM.gm.sm.GameOverSoundPlay();

		_panelShopNotEnough.SetActive(true);
		SHOP_OPEN = true;

		// All six are hidden first so that a suggestion from an earlier visit does not stay
		// visible.
		justEnoughPack1.SetActive(false);
		justEnoughPack2.SetActive(false);
		justEnoughPack3.SetActive(false);
		justEnoughPack4.SetActive(false);
		justEnoughPack5.SetActive(false);
		justEnoughPack6.SetActive(false);

		//Show Correct panel
		if (delta < gemPack1Give)
		{
			justEnoughPack1.SetActive(true);
		}
		else if (delta < gemPack2Give)
		{
			justEnoughPack2.SetActive(true);
		}
		else if (delta < gemPack3Give)
		{
			justEnoughPack3.SetActive(true);
		}
		else if (delta < gemPack4Give)
		{
			justEnoughPack4.SetActive(true);
		}
		else if (delta < gemPack5Give)
		{
			justEnoughPack5.SetActive(true);
		}
		else
		{
			justEnoughPack6.SetActive(true);
		}


	}

	/// <summary>
	/// Gem buys
	/// </summary>
	public void BuyGemPack2()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		Purchaser.Instance.BuyConsumableGemPack2();
	}

	public void BuyGemPack3()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		Purchaser.Instance.BuyConsumableGemPack3();
	}

	public void BuyGemPack4()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		Purchaser.Instance.BuyConsumableGemPack4();
	}

	public void BuyGemPack5()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		Purchaser.Instance.BuyConsumableGemPack5();
	}

	public void BuyGemPack6()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		Purchaser.Instance.BuyConsumableGemPack6();
	}

	/// <summary>
	/// Each SuccessBuyGemPack method adds its pack's give and refreshes every gem counter. It then
	/// opens the success panel with that pack's item and counts textNowGem up from the old total.
	/// </summary>
	public void SuccessBuyGemPack1()
	{
		GM.gm.cm.CheckCurrentGems();
		GM.gm.cm._addGems = gemPack1Give;
		GM.gm.cm.AddGems();
		GM.gm.sm.SetGemsOnAllPanels();

		OpenSuccessShop(); //must be last here because of animation ordering

		successGemPack1.SetActive(true);
		StartCoroutine(WaitToShowCurrentGems());
		GM.gm.sm.SetGemsOnAllPanels();
	}

	public void SuccessBuyGemPack2()
	{
		GM.gm.cm.CheckCurrentGems();
		GM.gm.cm._addGems = gemPack2Give;
		GM.gm.cm.AddGems();
		GM.gm.sm.SetGemsOnAllPanels();

		OpenSuccessShop(); //must be last here because of animation ordering

		successGemPack2.SetActive(true);
		StartCoroutine(WaitToShowCurrentGems());
		GM.gm.sm.SetGemsOnAllPanels();
	}

	public void SuccessBuyGemPack3()
	{
		GM.gm.cm.CheckCurrentGems();
		GM.gm.cm._addGems = gemPack3Give;
		GM.gm.cm.AddGems();
		GM.gm.sm.SetGemsOnAllPanels();

		OpenSuccessShop(); //must be last here because of animation ordering

		successGemPack3.SetActive(true);
		StartCoroutine(WaitToShowCurrentGems());
		GM.gm.sm.SetGemsOnAllPanels();
	}

	public void SuccessBuyGemPack4()
	{
		GM.gm.cm.CheckCurrentGems();
		GM.gm.cm._addGems = gemPack4Give;
		GM.gm.cm.AddGems();
		GM.gm.sm.SetGemsOnAllPanels();

		OpenSuccessShop();//must be last here because of animation ordering

		successGemPack4.SetActive(true);
		StartCoroutine(WaitToShowCurrentGems());
		GM.gm.sm.SetGemsOnAllPanels();
	}

	public void SuccessBuyGemPack5()
	{
		GM.gm.cm.CheckCurrentGems();
		GM.gm.cm._addGems = gemPack5Give;
		GM.gm.cm.AddGems();
		GM.gm.sm.SetGemsOnAllPanels();

		OpenSuccessShop(); //must be last here because of animation ordering

		successGemPack5.SetActive(true);
		StartCoroutine(WaitToShowCurrentGems());
		GM.gm.sm.SetGemsOnAllPanels();
	}

	public void SuccessBuyGemPack6()
	{
		GM.gm.cm.CheckCurrentGems();
		GM.gm.cm._addGems = gemPack6Give;
		GM.gm.cm.AddGems();
		GM.gm.sm.SetGemsOnAllPanels();

		OpenSuccessShop();

		successGemPack6.SetActive(true);
		StartCoroutine(WaitToShowCurrentGems());
		GM.gm.sm.SetGemsOnAllPanels();
	}

	/// <summary>
	/// After a 0.3 s pause, counts textNowGem up to _currentGems, starting from that total minus
	/// _addGems. It steps by 1000 while at least 1000 short (both of the first two branches add
	/// 1000), by 100 while at least 100 short, by 10 while at least 50 short, and by 1 otherwise,
	/// so it never passes the total. Example: adding 1250 to 0 shows 1000, 1100, 1200, 1210, then
	/// 1211 through 1250 one at a time.
	/// </summary>
	IEnumerator WaitToShowCurrentGems()
	{
		yield return new WaitForSeconds(0.3f);

		int i = GM.gm.cm._currentGems - (GM.gm.cm._addGems);
		while (i < GM.gm.cm._currentGems)
		{
			if (i <= GM.gm.cm._currentGems - 10000)
			{
				i = i + 1000;
			}
			else if (i <= GM.gm.cm._currentGems - 1000)
			{
				i = i + 1000;
			}
			else if (i <= GM.gm.cm._currentGems - 100)
			{
				i = i + 100;
			}
			else if (i <= GM.gm.cm._currentGems - 50)
			{
				i = i + 10;
			}
			else
			{
				i++;
			}

			textNowGem.text = i.ToString();
			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Grants potionPackVideoGive hearths without charging gems. textNowGem is simply set to the
	/// current gem count.
	/// </summary>
	public void SuccessBuyPotionPackVideo()
	{
		GM.gm.cm.CheckCurrentPotions();
		GM.gm.cm._addHearths = potionPackVideoGive;
		GM.gm.cm.AddHearths();
		GM.gm.sm.SetHearthsOnAllPanels();

		OpenSuccessShop(); //must be last here because of animation ordering

		successPotionPackVideo.SetActive(true);
		StartCoroutine(WaitToShowCurrentPotions());
		textNowGem.text = GM.gm.cm._currentGems.ToString();

	}

	/// <summary>
	/// Charges storyGemCost and then unlocks the story whose ID is in GM.gm.browsedStoryID. Only
	/// the IDs 2, 3 and 4 are matched.
	/// </summary>
	public void BuyExtraStory()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		GM.gm.cm.CheckCurrentGems();

		if (GM.gm.cm._currentGems >= storyGemCost)
		{
			//Buy story and initialize it
			GM.gm.cm._addGems = -storyGemCost;
			GM.gm.cm.AddGems();
			GM.gm.sm.SetGemsOnAllPanels();

			switch (GM.gm.browsedStoryID)
			{
				case "2":
					BuyExtraStory2();
					break;
				case "3":
					BuyExtraStory3();
					break;
				case "4":
					BuyExtraStory4();
					break;
			}
		}
		else
		{
			//Open not enough shop
			delta = storyGemCost - GM.gm.cm._currentGems;
			OpenNotEnoughShop();
			return;
		}
	}

	public void BuyExtraStory2()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		SuccessBuyExtraStory2();
	}

	public void BuyExtraStory3()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		SuccessBuyExtraStory3();
	}

	public void BuyExtraStory4()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		SuccessBuyExtraStory4();
	}

	/// <summary>
	/// Stores the unlock flag and sets browsedStoryID before building the overlay, because
	/// ExtraStorySuccessInitializeStartOverlay picks its text and avatar from that ID.
	/// </summary>
	public void SuccessBuyExtraStory2()
	{
		PlayerPrefs.SetInt("EXTRA_STORY_2_UNLOCKED", 2);
		//Show extra story menu and set up text
		GM.gm.browsedStoryID = "2";
		ExtraStorySuccessInitializeStartOverlay();

	}

	public void SuccessBuyExtraStory3()
	{
		PlayerPrefs.SetInt("EXTRA_STORY_3_UNLOCKED", 2);
		//Show extra story menu and set up text
		GM.gm.browsedStoryID = "3";
		ExtraStorySuccessInitializeStartOverlay();

	}

	public void SuccessBuyExtraStory4()
	{
		PlayerPrefs.SetInt("EXTRA_STORY_4_UNLOCKED", 2);
		//Show extra story menu and set up text
		GM.gm.browsedStoryID = "4";
		ExtraStorySuccessInitializeStartOverlay();

	}

	/// <summary>
	/// Swaps the buy panel for the start panel, plays the level-up sound, and fills the overlay
	/// title and body text for the browsed story. Only that story's avatar is left active, and the
	/// restart button is hidden.
	/// </summary>
	public void ExtraStorySuccessInitializeStartOverlay()
	{
		GM.gm.sm.panelExtraStoriesBuy.SetActive(false);
		GM.gm.sm.panelExtraStoriesStart.SetActive(true);

		GM.gm.sm.LevelUpSoundPlay();

		switch (GM.gm.browsedStoryID)
		{
			case "2":
				GM.gm.mm.storyOverlayStartTitleText.text = "Story of Skullface";
				GM.gm.mm.startStoryExtraBodyText.text = "Follow Skullface up to the Volcano and  shape his story.";
				GM.gm.mm.mapStoryStartOverlayAvatar2.SetActive(true);
				GM.gm.mm.mapStoryStartOverlayAvatar3.SetActive(false);
				GM.gm.mm.mapStoryStartOverlayAvatar4.SetActive(false);
				break;
			case "3":
				GM.gm.mm.storyOverlayStartTitleText.text = "The Invisible Monster";
				GM.gm.mm.startStoryExtraBodyText.text = "Jump back in time to be part of the history of the Aigian island.";
				GM.gm.mm.mapStoryStartOverlayAvatar2.SetActive(false);
				GM.gm.mm.mapStoryStartOverlayAvatar3.SetActive(true);
				GM.gm.mm.mapStoryStartOverlayAvatar4.SetActive(false);
				break;
			case "4":
				GM.gm.mm.storyOverlayStartTitleText.text = "Maestro's journey";
				GM.gm.mm.startStoryExtraBodyText.text = "Join Voltar's master in his journey to the Aigian island.";
				GM.gm.mm.mapStoryStartOverlayAvatar2.SetActive(false);
				GM.gm.mm.mapStoryStartOverlayAvatar3.SetActive(false);
				GM.gm.mm.mapStoryStartOverlayAvatar4.SetActive(true);
				break;
		}

		GM.gm.mm.mapStoryRestartButton.SetActive(false);


	}


	/// <summary>
	/// Clears SHOP_OPEN without checking whether any other shop panel is still open.
	/// </summary>
	public void OnUpgradeCloseButtonClick()
	{
		GM.gm.shopm.SHOP_OPEN = false;
		GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelUpgrade.SetActive(false);
	}

	/// <summary>
	/// Tests the cached _currentHearths, which is read before CheckCurrentPotions runs below. A
	/// count of zero or less opens the out-of-potions panel and fills it with fresh gem and hearth
	/// counts.
	/// </summary>
	public void CheckIfPlayerIsOutOfPotions()
	{
		//Check if current hearts are zero
		if (GM.gm.cm._currentHearths <= 0)
		{
			GM.gm.sm.GameOverSoundPlay();

			SHOP_OPEN = true;
			_panelShopOutOfPotions.SetActive(true);

			//Update gem UI
			GM.gm.cm.CheckCurrentGems();
			GM.gm.sm.textGemsOutofPot.text = GM.gm.cm._currentGems.ToString();

			//Update hearth UI
			GM.gm.cm.CheckCurrentPotions();
			GM.gm.sm.textHearthsOutofPot.text = GM.gm.cm._currentHearths.ToString();
		}
	}
	/// <summary>
	/// Clears SHOP_OPEN unconditionally, unlike the not-enough and success close paths.
	/// </summary>
	public void CloseOutOfPotionsButtonClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		SHOP_OPEN = false;
		_panelShopOutOfPotions.SetActive(false);
	}

}
