/*
 * Runs the in-game menu layer: three slide-out panels (settings, practice and map), confirmation
 * popups, the audio and option toggles, and the gem, potion and spin counters shown on many
 * screens. The three expanded flags are kept mutually exclusive. Opening one panel collapses the
 * others, and the overlay is opened only when leaving the story view. OnOverlayCancelClick closes
 * whatever is open and hands control back through BackToGameView. Panels are switched off by short
 * coroutines that recheck their flag after 0.2 seconds, so a panel reopened within that window
 * stays active. Options persist in PlayerPrefs and are read back in Start and on every settings
 * opening, and several keys use 2 as their "on" or "dismissed" value.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SettingsController : MonoBehaviour {

    public GameObject _notificationManager;

	// PANELS
	public Animator settingsExpandAnimator;
	/// <summary>
	/// Receives DiamondHide and DiamondShow from OpenOverlay and BackToGameView, not the practice
	/// slide itself, which goes through canvasPracticeAnimator.
	/// </summary>
	public Animator practiceExpandAnimator;
	public Animator canvasPracticeAnimator;
	public Animator canvasMapAnimator;
	/// <summary>
	/// Shared by the language, restart, quit and credits popups: opening fires In and closing fires
	/// Out.
	/// </summary>
	public Animator canvasOverlayAnimator;
    public Animator gameLockPickAnimator;

    /// <summary>
    /// Set and cleared together by the three open handlers and OnOverlayCancelClick, so after any
    /// of those handlers returns at most one of the three is true.
    /// </summary>
    public bool settingsExpanded;
	public bool practiceExpanded;
	public bool mapExpanded;

	public GameObject panelRestart;
	public GameObject panelQuit;
	public GameObject panelCredits;
    public GameObject panelJumpBackInStory;
    public GameObject panelFastMode;
    public GameObject panelBigImage;
	public GameObject panelGameOver;
    public GameObject panelEndOfStory;
    public GameObject panelLanguage;
	public GameObject panelMap;
    public GameObject panelPractice;
	public GameObject panelSettings;
	public GameObject panelName;
    public GameObject panelQuestion;
    public GameObject panelLevelCleared;
	public GameObject panelFailedToComplete;
    public GameObject panelLikeTheGame;
    public GameObject panelRateUs;
	public GameObject panelUpgrade;
	public GameObject panelExtraStoriesBuy;
	public GameObject panelExtraStoriesStart;
    public GameObject panelStarterPack;
    public GameObject panelProfile;
    public GameObject panelItemA;
    public GameObject panelItemB;
    public GameObject panelItemC;
    public GameObject panelSellItem;
    public GameObject panelSpin;

    public GameObject buttonClickMap;
	public GameObject buttonClose;

	public Image bigImage;
	public GameObject gameMusic;
	public GameObject clickedSpeechMe;
	public MiniGameManager miniGameManager;

    public Text textFastModeSetting;
    public Text textNotificationSetting;
    /// <summary>
    /// Mirrors the FASTMODE key, where 2 means on and any other value means off; the key is read
    /// without a default, so an absent key reads as 0, which is off.
    /// </summary>
    public int fastModeOn;
    /// <summary>
    /// Mirrors NOTIFICATIONS_ON, where 1 is on and 2 is off.
    /// </summary>
    public bool notificationEnabled;

    //SOUND

    public AudioClip buttonClickSound;

    public AudioSource mapNotificationSound;
    public AudioSource chainOpenSound;
    public AudioSource levelUpSound;
    public AudioSource successSound;
    public AudioSource bonusSound;
    public AudioSource lowSkillSound;

    public AudioSource gameOverSound;
    public AudioSource woodOpenSound;

    // GEMS TEXT
    public Text textGemsMap;
    public Text textGemsSkills;
    public Text textGemsSettings;
    public Text textGemsLockGame;
    public Text textGemsDaggerGame;
    public Text textGemsDexterityGame;
    public Text textGemsPuzzleGame;
    public Text textGemsJumpGame;
    public Text textGemsDodgeGame;
    public Text textGemsShopGem;
    public Text textGemsShopHearth;
    public Text textGemsOutofPot;
    public Text textGemsShopGemBottomNav;
    public Text textGemsAvatarShop;
    public Text textGemsStarterPackShop;
    public Text textGemsSellItem;
    public Text textGemsSpinShop;

    // HEARTHS TEXT
    public Text textHearthsMap;
    public Text textHearthsSkills;
    public Text textHearthsSettings;
    public Text textHearthsLockGame;
    public Text textHearthsDaggerGame;
    public Text textHearthsDexterityGame;
    public Text textHearthsPuzzleGame;
    public Text textHearthsJumpGame;
    public Text textHearthsDodgeGame;
    public Text textHearthsShopGem;
    public Text textHearthsShopHearth;
    public Text textHearthsOutofPot;
    public Text textHearthsShopGemBottomNav;
    public Text textHearthsAvatarShop;
    public Text textHearthsStarterPackShop;
    public Text textHearthsSellItem;
    public Text textSpinSpinShop;

    /// <summary>
    /// The code drives these only through each Toggle's Animator, firing On or Off triggers; it
    /// never reads or sets Toggle.isOn.
    /// </summary>
    public Toggle toggleMusic, toggleSoundFX, toggleNotifications, toggleFastMode;

    /// <summary>
    /// All fourteen are enabled together by StartMapAnimation when the map opens and disabled
    /// together by StopMapAnimation.
    /// </summary>
    public Animator
        mapAnimated1,
        mapAnimated2,
        mapAnimated3,
        mapAnimated4,
        mapAnimated5,
        mapAnimated6,
        mapAnimated7,
        mapAnimated8,
        mapAnimated9,
        mapAnimated10,
        mapAnimated11,
        mapAnimated12,
        mapAnimated13,
        mapAnimated14;

    /// <summary>
    /// Set by OnEndOfStoryOtherStoriesClick just before it calls OnMapClick, which then skips its
    /// own choice of start page once and clears the flag.
    /// </summary>
    public bool stories;
    // Use this for initialization
    void Start () {
        // GameView
        GM.gm.tm.gameView = true;

        // MUSIC
        if (PlayerPrefs.GetInt("MUSIC_ON", 1) == 1)
        {
            // Music defaults to on when MUSIC_ON is absent; any stored value other than 1 (the
            // toggle writes 0) disables the music AudioSource and shows the Off state.
            gameMusic.gameObject.GetComponent<AudioSource>().enabled = true;
            toggleMusic.GetComponent<Animator>().SetTrigger("On");
            GM.gm.tm.musicOn = true;
        }
        else
        {
            gameMusic.gameObject.GetComponent<AudioSource>().enabled = false;
            toggleMusic.GetComponent<Animator>().SetTrigger("Off");
            GM.gm.tm.musicOn = false;
        }

        //FX
        if (PlayerPrefs.GetInt("SOUNDFX_ON", 1) == 1)
        {   
            // soundFXOn gates every sound helper below, so this flag silences all effects at once.
            toggleSoundFX.GetComponent<Animator>().SetTrigger("On");
            GM.gm.tm.soundFXOn = true;;
        }
        else
        {
            toggleSoundFX.GetComponent<Animator>().SetTrigger("Off");
            GM.gm.tm.soundFXOn = false;;
        }

        // With fast mode on, the waiting flag for the current story (key "IS_WAITING_" plus
        // GM.gm.storyID, e.g. IS_WAITING_5 for storyID "5") is cleared both in PlayerPrefs and in
        // memory.
        fastModeOn = PlayerPrefs.GetInt("FASTMODE");

        if (fastModeOn == 2)
        {
            PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);
            GM.gm.tm.isWaiting = false;
            toggleFastMode.GetComponent<Animator>().SetTrigger("On");
        }
        else
        {
            toggleFastMode.GetComponent<Animator>().SetTrigger("Off");
        }

        // NOTIFICATIONS
        if (PlayerPrefs.GetInt("NOTIFICATIONS_ON", 1) == 1)
        {
            // NOTIFICATIONS_ON defaults to 1 (on) when absent.
            notificationEnabled = true;
            toggleNotifications.GetComponent<Animator>().SetTrigger("On");
        }
        else if (PlayerPrefs.GetInt("NOTIFICATIONS_ON", 1) == 2)
        {
            notificationEnabled = false;
            toggleNotifications.GetComponent<Animator>().SetTrigger("Off");
        }
        else
        {
            // Any value other than 1 or 2 is rewritten to 1 here, because
            // OnNotificationSettingsClick only flips between 1 and 2 and would otherwise do
            // nothing.
            PlayerPrefs.SetInt("NOTIFICATIONS_ON", 1);
            notificationEnabled = true;
            toggleNotifications.GetComponent<Animator>().SetTrigger("On");
        }

        // STARTERPACK
        if (PlayerPrefs.GetInt("STARTER_PACK", 1) != 2)
        {
            // The starter pack button is shown unless STARTER_PACK is 2; this branch only ever
            // activates it, and BackToGameView applies the same rule.
            GM.gm.starterPackButton.SetActive(true);
        }

        // Each coroutine waits 0.2 s and then hides its panel if its flag is still false, so
        // panels whose flags start false are switched off shortly after the scene loads.
        StartCoroutine(SetInactiveNotUsedCanvasesPractice());
        StartCoroutine(SetInactiveNotUsedCanvasesMap());
        StartCoroutine(SetInactiveNotUsedCanvasesSettings());
    }

    // SOUND
    public void PlayClickSoundOnClick()
    {
        // Plays the AudioSource attached to this same GameObject.
        if (GM.gm.tm.soundFXOn)
        {
            GetComponent<AudioSource>().Play();
        }
       
    }

    // SOUND
    public void ChainOpenSoundOnClick()
    {
        // Like every sound helper in this class, this plays only while soundFXOn is true.
        if (GM.gm.tm.soundFXOn)
        {
            chainOpenSound.Play();
        }

    }

    public void LevelUpSoundPlay()
    {
        if (GM.gm.tm.soundFXOn)
        {
            levelUpSound.Play();
        }
    }

    public void SuccessSoundPlay()
    {
        if (GM.gm.tm.soundFXOn)
        {
            successSound.Play();
        }
    }

    public void BonusCollectSoundPlay()
    {
        if (GM.gm.tm.soundFXOn)
        {
            bonusSound.Play();
        }
    }

    public void LowSkillSoundPlay()
    {
        if (GM.gm.tm.soundFXOn)
        {
            lowSkillSound.Play();
        }
    }

    public void GameOverSoundPlay()
    {
        if (GM.gm.tm.soundFXOn)
        {
            gameOverSound.Play();
        }
    }
    public void WoodOpenSoundPlay()
    {
        if (GM.gm.tm.soundFXOn)
        {
            woodOpenSound.Play();
        }
    }


    public void OnDeleteClick ()
    {
		// Wipes every PlayerPrefs key, LANGUAGE included, and reloads nothing;
		// OnGameRestartClickYes is the variant that keeps the language and reloads the scene.
		PlayerPrefs.DeleteAll ();
    }

	public void OnSettingsExpandCollapseClick ()
    {
        PlayClickSoundOnClick();

        // A click on closed settings opens them and collapses whichever other panel was open; a
        // click on open settings closes everything through OnOverlayCancelClick.
        if (!settingsExpanded)
        {
            panelSettings.SetActive(true);
            WoodOpenSoundPlay();
            settingsExpandAnimator.SetTrigger("Panel_Expand");
            settingsExpanded = true;

            // OpenOverlay runs only when coming from the story view; if map or practice was open,
            // the overlay is already up and only the panels swap.
            if ((!mapExpanded) && (!practiceExpanded))
			{
				OpenOverlay ();
			}

			if (mapExpanded)
			{
				mapExpanded = false;
				canvasMapAnimator.SetTrigger("MapOut");
                // Deactivation is deferred so MapOut can play; the coroutine rechecks mapExpanded
                // after 0.2 s before hiding the panel.
                StartCoroutine(SetInactiveNotUsedCanvasesMap());

            }

			if (practiceExpanded)
			{
				practiceExpanded = false;
				canvasPracticeAnimator.SetTrigger("PracticeOut");
                StartCoroutine(SetInactiveNotUsedCanvasesPractice());
            }

            //MUSIC
            if (PlayerPrefs.GetInt("MUSIC_ON", 1) == 1)
            {
                // The toggle visuals and the music and FX flags are resynced from PlayerPrefs on
                // every opening, with the same defaults as Start.
                gameMusic.gameObject.GetComponent<AudioSource>().enabled = true;
                toggleMusic.GetComponent<Animator>().SetTrigger("On");
                GM.gm.tm.musicOn = true;
            }
            else
            {
                gameMusic.gameObject.GetComponent<AudioSource>().enabled = false;
                toggleMusic.GetComponent<Animator>().SetTrigger("Off");
                GM.gm.tm.musicOn = false;
            }

            //FX
            if (PlayerPrefs.GetInt("SOUNDFX_ON", 1) == 1)
            {
                toggleSoundFX.GetComponent<Animator>().SetTrigger("On");
                GM.gm.tm.soundFXOn = true;  
            }
            else
            {
                toggleSoundFX.GetComponent<Animator>().SetTrigger("Off");
                GM.gm.tm.soundFXOn = false;
            }

            // FASTMODE

            fastModeOn = PlayerPrefs.GetInt("FASTMODE");

            // Same FASTMODE rule as Start: only 2 counts as on, and it clears the current story's
            // waiting flag.
            if (fastModeOn == 2)
            {
                PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);
                GM.gm.tm.isWaiting = false;
                toggleFastMode.GetComponent<Animator>().SetTrigger("On");
            }
            else
            {
                toggleFastMode.GetComponent<Animator>().SetTrigger("Off");
            }

            // Set explicitly because OpenOverlay, which also clears gameView, is skipped when
            // switching here from the map or practice panel.
            GM.gm.tm.gameView = false;

            // CHECK IF SPINPANEL IS ACTIVE AND CLOSE IT
            if (panelSpin.activeInHierarchy)
            {
                // An open spin panel is closed and GM.gm.tm.grid reactivated, the same steps
                // OnMapClick and OnOverlayCancelClick take.
                panelSpin.SetActive(false);
                GM.gm.tm.grid.SetActive(true);
            }

        }
        else if (settingsExpanded)
        {
            OnOverlayCancelClick();
        }

    }

	public void OnPracticeModeClick ()
    {
        PlayClickSoundOnClick();

        if (!practiceExpanded)
		{
            panelPractice.SetActive(true);
            WoodOpenSoundPlay();
            practiceExpanded = true;
			canvasPracticeAnimator.SetTrigger("PracticeIn");

            // The level labels and all six upgrade cost checks are refreshed on every opening of
            // the practice panel.
            TextMiniGameLevel();

            GM.gm.mgm.buttonBuyUpg1.UpgradeCostCheck();
            GM.gm.mgm.buttonBuyUpg2.UpgradeCostCheck();
            GM.gm.mgm.buttonBuyUpg3.UpgradeCostCheck();
            GM.gm.mgm.buttonBuyUpg4.UpgradeCostCheck();
            GM.gm.mgm.buttonBuyUpg5.UpgradeCostCheck();
            GM.gm.mgm.buttonBuyUpg6.UpgradeCostCheck();

            if ((!mapExpanded) && (!settingsExpanded))
			{

                // MOVE TO MINIGAME PAGE
                if (GM.gm.tm.gameView && GM.gm.tm.typeOfLine == "MiniGame")
                {
                    // gameView can still be true here only because OpenOverlay, which clears it,
                    // runs after this switch. On a mini-game line the carousel jumps to that
                    // game's page: "1"→4, "2"→0, "3"→2, "4"→5, "5"→1, "6"→3, and anything else →0.
                    switch (GM.gm.mgm.miniGameNumber)
                    {
                        case "1":
                            panelPractice.GetComponentInChildren<ScrollSnapRect>()._currentPage = 4;
                            panelPractice.GetComponentInChildren<ScrollSnapRect>().LerpToPage(4);
                            break;

                        case "2":
                            panelPractice.GetComponentInChildren<ScrollSnapRect>()._currentPage = 0;
                            panelPractice.GetComponentInChildren<ScrollSnapRect>().LerpToPage(0);
                            
                            break;

                        case "3":
                            panelPractice.GetComponentInChildren<ScrollSnapRect>()._currentPage = 2;
                            panelPractice.GetComponentInChildren<ScrollSnapRect>().LerpToPage(2);

                            break;

                        case "4":
                            panelPractice.GetComponentInChildren<ScrollSnapRect>()._currentPage = 5;
                            panelPractice.GetComponentInChildren<ScrollSnapRect>().LerpToPage(5);

                            break;

                        case "5":
                            panelPractice.GetComponentInChildren<ScrollSnapRect>()._currentPage = 1;
                            panelPractice.GetComponentInChildren<ScrollSnapRect>().LerpToPage(1);

                            break;

                        case "6":
                            panelPractice.GetComponentInChildren<ScrollSnapRect>()._currentPage = 3;
                            panelPractice.GetComponentInChildren<ScrollSnapRect>().LerpToPage(3);

                            break;
                        default:
                            panelPractice.GetComponentInChildren<ScrollSnapRect>()._currentPage = 0;
                            panelPractice.GetComponentInChildren<ScrollSnapRect>().LerpToPage(0);
                            break;
                    }
                }

                OpenOverlay ();
            }

			// Same collapse steps as in OnSettingsExpandCollapseClick, so only the practice panel
			// remains expanded.
			if (mapExpanded)
			{
				mapExpanded = false;
			 	canvasMapAnimator.SetTrigger("MapOut");
                StartCoroutine(SetInactiveNotUsedCanvasesMap());

            }

			if (settingsExpanded)
			{
				settingsExpanded = false;
				settingsExpandAnimator.SetTrigger("Panel_Collapse");
                StartCoroutine(SetInactiveNotUsedCanvasesSettings());

            }
		}
		else if (practiceExpanded)
		{
			OnOverlayCancelClick();
		}
	}

	
	public void OnMapClick ()
    {
        PlayClickSoundOnClick();

        if (!mapExpanded)
		{
            panelMap.SetActive(true);
            WoodOpenSoundPlay();
            // The map Animators are switched on at every opening; within this class only
            // OnOverlayCancelClick switches them off again.
            StartMapAnimation();
            GM.gm.mm.OnMapOpeningLockUnlockLocations();
            GM.gm.mm.OnMapOpeningCheckDLCStories();
            canvasMapAnimator.SetTrigger("MapIn");
			mapExpanded = true;

            // MOVE TO STORY PAGE
            if (stories)
            {
                // The caller has set stories and positions the carousel itself after this method
                // returns, so the default page choice is skipped and the flag is cleared.
                stories = false;
            }
            else
            if (GM.gm.storyID != "5")
            {
                // storyID "5" starts the map carousel on page 1; any other storyID starts it on
                // page 0.
                panelMap.GetComponentInChildren<ScrollSnapRect>()._currentPage = 0;
                panelMap.GetComponentInChildren<ScrollSnapRect>().LerpToPage(0);
            }
            else
            {
                panelMap.GetComponentInChildren<ScrollSnapRect>()._currentPage = 1;
                panelMap.GetComponentInChildren<ScrollSnapRect>().LerpToPage(1);
            }

            // As with the other panels, the overlay is opened only if neither settings nor
            // practice was already holding it open.
            if ((!settingsExpanded) && (!practiceExpanded))
			{
				OpenOverlay ();
			}

			if (practiceExpanded)
			{
				practiceExpanded = false;
				canvasPracticeAnimator.SetTrigger("PracticeOut");
                StartCoroutine(SetInactiveNotUsedCanvasesPractice());

            }

			if (settingsExpanded)
			{
				settingsExpanded = false;
				settingsExpandAnimator.SetTrigger("Panel_Collapse");
                StartCoroutine(SetInactiveNotUsedCanvasesSettings());

			}

            // CHECK IF SPINPANEL IS ACTIVE AND CLOSE IT
            if (panelSpin.activeInHierarchy)
            {
                // Closes the spin panel and reactivates the grid, as the settings handler does.
                panelSpin.SetActive(false);
                GM.gm.tm.grid.SetActive(true);
            }

        }
        else if (mapExpanded) {
			// A second click on the map button closes every panel and returns to the story view.
			OnOverlayCancelClick();
		}

	}

	public void OnMapCloseClick()
	{
        PlayClickSoundOnClick();
        // Unlike OnOverlayCancelClick, this leaves the map Animators enabled and does not call
        // BackToGameView, so gameView keeps its current value.
        mapExpanded = false;
		canvasMapAnimator.SetTrigger("MapOut");
        StartCoroutine(SetInactiveNotUsedCanvasesMap());

    }

	public void StopMapAnimation()
	{
        // Within this class it is called only by OnOverlayCancelClick.
        mapAnimated1.enabled = false;
        mapAnimated2.enabled = false;
        mapAnimated3.enabled = false;
        mapAnimated4.enabled = false;
        mapAnimated5.enabled = false;
        mapAnimated6.enabled = false;
        mapAnimated7.enabled = false;
        mapAnimated8.enabled = false;
        mapAnimated9.enabled = false;
        mapAnimated10.enabled = false;
        mapAnimated11.enabled = false;
        mapAnimated12.enabled = false;
        mapAnimated13.enabled = false;
        mapAnimated14.enabled = false;
    }

    public void StartMapAnimation()
	{
        // Called by OnMapClick on each opening, before the MapIn trigger.
        mapAnimated1.enabled = true;
        mapAnimated2.enabled = true;
        mapAnimated3.enabled = true;
        mapAnimated4.enabled = true;
        mapAnimated5.enabled = true;
        mapAnimated6.enabled = true;
        mapAnimated7.enabled = true;
        mapAnimated8.enabled = true;
        mapAnimated9.enabled = true;
        mapAnimated10.enabled = true;
        mapAnimated11.enabled = true;
        mapAnimated12.enabled = true;
        mapAnimated13.enabled = true;
        mapAnimated14.enabled = true;
    }

    public void OpenOverlay()
	{
        // Leaves the story view: gameView goes false, the typing indicator and the reward,
        // starter-pack and no-ads buttons are hidden, and BackToGameView later reverses each of
        // these steps.
        GM.gm.tm.gameView = false;

        GM.gm.tm.SwitchOffTypingGif ();

        GM.gm.dailyRewardButton.SetActive(false);
        GM.gm.starterPackButton.SetActive(false);
        GM.gm.shopm.buttonNoAdsStory.SetActive(false); 
        practiceExpandAnimator.SetTrigger("DiamondHide");

        // The low-skill indicator is deactivated here but not reactivated by BackToGameView.
        if (GM.gm.animatorLowSkill.gameObject.activeInHierarchy)
        {
            GM.gm.animatorLowSkill.gameObject.SetActive(false);
        }

        // FadeOut fires only when a button Animator is assigned and either the left button or the
        // single-option button is active, so already-hidden choices get no extra trigger.
        if (GM.gm.tm.animatorButtons != null)
        {
            if (GM.gm.tm.buttonLeft.activeInHierarchy || GM.gm.tm.buttonOneOption.activeInHierarchy)
            {
                GM.gm.tm.animatorButtons.SetTrigger("FadeOut");
            }
        }

        // Counters are refreshed on entry because the overlay panels display them.
        SetGemsOnAllPanels();
        SetHearthsOnAllPanels();

        // Tutorial fingers are hidden while a menu covers the story; BackToGameView rechecks the
        // tutorial line on return.
        if (GM.gm.tut.tutorialOn)
        {
            GM.gm.tut.HideTutorialFingers();
        }
    }

    public void SetGemsOnAllPanels()
    {
        // CheckCurrentGems runs before _currentGems is read. The same string goes to six labels
        // every time, and to each mini-game, shop, profile and sell label only while its panel is
        // active in the hierarchy, so a caller opening one of those panels must activate it before
        // calling this.
        GM.gm.cm.CheckCurrentGems();
        string gems = GM.gm.cm._currentGems.ToString();

        textGemsMap.text = gems;
        textGemsSettings.text = gems;
        textGemsSkills.text = gems;
        textGemsShopGem.text = gems;
        textGemsShopHearth.text = gems;
        textGemsOutofPot.text = gems;
        
        if (GM.gm.mgm._lockPickGame.activeInHierarchy)
        {
            textGemsLockGame.text = gems;
        }

        if (GM.gm.mgm._daggerGame.activeInHierarchy)
        {
            textGemsDaggerGame.text = gems;
        }

        if (GM.gm.mgm._dexterityGame.activeInHierarchy)
        {
            textGemsDexterityGame.text = gems;
        }

        if (GM.gm.mgm._puzzleGame.activeInHierarchy)
        {
            textGemsPuzzleGame.text = gems;
        }

        if (GM.gm.mgm._jumpGame.activeInHierarchy)
        {
            textGemsJumpGame.text = gems;
        }

        if (GM.gm.mgm._dodgeGame.activeInHierarchy)
        {
            textGemsDodgeGame.text = gems;
        }

        if (GM.gm.am.panelAvatarShop.activeInHierarchy)
        {
            textGemsAvatarShop.text = gems;
        }

        // The profile label is written through GM.gm.pm rather than through a field of this class.
        if (GM.gm.sm.panelProfile.activeInHierarchy)
        {
            GM.gm.pm._gemText.text = gems;
        }

        if (GM.gm.sm.panelStarterPack.activeInHierarchy)
        {
            textGemsStarterPackShop.text = gems;
        }

        if (panelSellItem.activeInHierarchy)
        {
            textGemsSellItem.text = gems;
        }

        if (GM.gm.shopm._panelShopSpin.activeInHierarchy)
        {
            textGemsSpinShop.text = gems;
        }
    }

    public void SetHearthsOnAllPanels()
    {
        // Follows the same pattern as SetGemsOnAllPanels for potions, read from _currentHearths
        // after CheckCurrentPotions; it has no branch for the spin shop.
        GM.gm.cm.CheckCurrentPotions();
        string potions = GM.gm.cm._currentHearths.ToString();

        textHearthsMap.text = potions;
        textHearthsSettings.text = potions;
        textHearthsSkills.text = potions;
        textHearthsShopGem.text = potions;
        textHearthsShopHearth.text = potions;
        textHearthsOutofPot.text = potions;
        if (GM.gm.mgm._lockPickGame.activeInHierarchy)
        {
            textHearthsLockGame.text = potions;
        }

        if (GM.gm.mgm._daggerGame.activeInHierarchy)
        {
            textHearthsDaggerGame.text = potions;
        }

        if (GM.gm.mgm._dexterityGame.activeInHierarchy)
        {
            textHearthsDexterityGame.text = potions;
        }

        if (GM.gm.mgm._puzzleGame.activeInHierarchy)
        {
            textHearthsPuzzleGame.text = potions;
        }

        if (GM.gm.mgm._jumpGame.activeInHierarchy)
        {
            textHearthsJumpGame.text = potions;
        }

        if (GM.gm.mgm._dodgeGame.activeInHierarchy)
        {
            textHearthsDodgeGame.text = potions;
        }

        if (GM.gm.am.panelAvatarShop.activeInHierarchy)
        {
            textHearthsAvatarShop.text = potions;
        }

        if (GM.gm.sm.panelProfile.activeInHierarchy)
        {
            GM.gm.pm._potionText.text = potions;
        }

        if (GM.gm.sm.panelStarterPack.activeInHierarchy)
        {
            textHearthsStarterPackShop.text = potions;
        }

        if (panelSellItem.activeInHierarchy)
        {
            textHearthsSellItem.text = potions;
        }
    }

    public void SetSpinsOnAllPanels()
    {
        GM.gm.cm.CheckCurrentSpins();
        string spins = GM.gm.cm._currentSpins.ToString();
        // The spin UI label is written every time; the spin shop label is written only while that
        // shop panel is active.
        GM.gm._SpinUIManager.spinsText.text = GM.gm.cm._currentSpins.ToString();

		if(GM.gm.shopm._panelShopSpin.activeInHierarchy)
		{
			textSpinSpinShop.text = spins;
		}
    }


    public void OnOverlayCancelClick()
    {
        // Closes every expanded panel. Each flag is cleared before its coroutine starts, so the
        // delayed check finds it false and hides the panel.
        PlayClickSoundOnClick();
        WoodOpenSoundPlay();

        if (practiceExpanded)
		{
			practiceExpanded = false;
			canvasPracticeAnimator.SetTrigger("PracticeOut");

            StartCoroutine(SetInactiveNotUsedCanvasesPractice());

        }

		if (settingsExpanded)
		{
			settingsExpanded = false;
			settingsExpandAnimator.SetTrigger("Panel_Collapse");

            StartCoroutine(SetInactiveNotUsedCanvasesSettings());

        }

		if (mapExpanded)
		{
			mapExpanded = false;
			canvasMapAnimator.SetTrigger("MapOut");

            // Only this path stops the fourteen map Animators.
            StopMapAnimation();

            StartCoroutine(SetInactiveNotUsedCanvasesMap());

        }

        // SPIN PANEL WAS ACTIVE : SHOW GRID
        if (panelSpin.activeInHierarchy)
        {
            // An open spin panel is closed and the grid shown again even when no slide-out panel
            // was open, as when the spin panel was opened through OnSpinOpenClick.
            panelSpin.SetActive(false);
            GM.gm.tm.grid.SetActive(true);
        }

        // Runs last, after every flag is cleared, so the story view is restored with no panel
        // marked open.
        BackToGameView();


    }

    public IEnumerator SetInactiveNotUsedCanvasesPractice()
    {
        // The 0.2 s wait lets PracticeOut play before deactivation; if practice was reopened in
        // the meantime the flag is true again and the panel stays active.
        yield return new WaitForSeconds(0.2f);
        if (!practiceExpanded)
        {
            panelPractice.SetActive(false);
        }
    }

    public IEnumerator SetInactiveNotUsedCanvasesMap()
    {
        // Same deferred pattern for the map panel, keyed on mapExpanded.
        yield return new WaitForSeconds(0.2f);
        if (!mapExpanded)
        {
            panelMap.SetActive(false);
        }
    }

    public IEnumerator SetInactiveNotUsedCanvasesSettings()
    {
        // Same deferred pattern for the settings panel, keyed on settingsExpanded.
        yield return new WaitForSeconds(0.2f);
        if (!settingsExpanded)
        {
            panelSettings.SetActive(false);
        }
    }

    public void BackToGameView()
    {

        // Reverses OpenOverlay: gameView goes true, the reward and no-ads buttons return, the
        // starter-pack button returns unless STARTER_PACK is 2, and DiamondShow fires.
        GM.gm.tm.gameView = true;
        GM.gm.dailyRewardButton.SetActive(true);

        if (PlayerPrefs.GetInt("STARTER_PACK", 1) != 2)
        {
            GM.gm.starterPackButton.SetActive(true);
        }

        GM.gm.shopm.buttonNoAdsStory.SetActive(true);

        practiceExpandAnimator.SetTrigger("DiamondShow");
        // The button area is restored by typeOfLine. "Buttons" fades the choices in with the
        // scroller's bottom offset at 0. "MiniGame" fades in the mini-game button and raises the
        // offset to 100 to make room. The single-option types fade in one button, and any other
        // line, or a missing button Animator, switches the typing indicator on with offset 0.
        if (GM.gm.tm.animatorButtons != null && GM.gm.tm.typeOfLine == "Buttons")
        {
            GM.gm.tm.animatorButtons.SetTrigger("FadeIn");
            GM.gm.tm.SwitchOffTypingGif();
            //BUTTONS DECREASE UI SPACE
            GM.gm._scroller.offsetMin = new Vector2(GM.gm._scroller.offsetMin.x, 0);
        }
        else if (GM.gm.tm.animatorButtons != null && GM.gm.tm.typeOfLine == "MiniGame")
        {
            GM.gm.tm.animatorButtons.SetTrigger("FadeInMiniGame");
            // The coroutine is started on this component, so Unity stops it if this GameObject is
            // deactivated.
            StartCoroutine(GM.gm.mgm.ShowMiniGameAnim());
            GM.gm.tm.SwitchOffTypingGif();
            GM.gm.mgm.NameTheMiniGameButton();
            //BUTTONS INCREASE UI SPACE
            GM.gm._scroller.offsetMin = new Vector2(GM.gm._scroller.offsetMin.x, 100);
        }
        else
        {
            if (GM.gm.tm.animatorButtons != null)
            {
                // These five line types all use the single-button layout.
                if (GM.gm.tm.typeOfLine == "GiveMyName" || GM.gm.tm.typeOfLine == "Question" || GM.gm.tm.typeOfLine == "Reward" || GM.gm.tm.typeOfLine == "EndOfStory" || GM.gm.tm.typeOfLine == "Video")
                {
                    GM.gm.tm.animatorButtons.SetTrigger("FadeInOneOption");
                    GM.gm.tm.SwitchOffTypingGif();
                    //BUTTONS DECREASE UI SPACE
                    GM.gm._scroller.offsetMin = new Vector2(GM.gm._scroller.offsetMin.x, 0);
                }
                else
                {
                    GM.gm.tm.SwitchOnTypingGif();
                    GM.gm._scroller.offsetMin = new Vector2(GM.gm._scroller.offsetMin.x, 0);
                }
            }
            else
            {
                GM.gm.tm.SwitchOnTypingGif();
                //BUTTONS DECREASE UI SPACE
                GM.gm._scroller.offsetMin = new Vector2(GM.gm._scroller.offsetMin.x, 0);
            }
        }

        // HideMiniGame fires on GM.gm.sm.practiceExpandAnimator for every non-mini-game line, but
        // only when a button Animator exists.
        if (GM.gm.tm.animatorButtons != null && GM.gm.tm.typeOfLine != "MiniGame")
        {
            GM.gm.sm.practiceExpandAnimator.SetTrigger("HideMiniGame");
        }


        // The tutorial line is rechecked now that the story view is back.
        if (GM.gm.tut.tutorialOn)
        {
            GM.gm.tut.CheckTutorialLine();
        }
    }

    public void TextMiniGameLevel()
    {
        // Each label shows the stored level over a fixed 100, defaulting to 1 when the key is
        // absent; e.g. CURRENT_LEVEL_GAME3 = 12 gives "Level:12/100". Game 1 reads
        // MAX_LEVEL_GAME1, while games 2 to 6 read CURRENT_LEVEL keys.
        GM.gm.mgm.textGame1Level.text = "Level:" + PlayerPrefs.GetInt("MAX_LEVEL_GAME1", 1) + "/100";
        GM.gm.mgm.textGame2Level.text = "Level:" + PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1) + "/100";
        GM.gm.mgm.textGame3Level.text = "Level:" + PlayerPrefs.GetInt("CURRENT_LEVEL_GAME3", 1) + "/100";
        GM.gm.mgm.textGame4Level.text = "Level:" + PlayerPrefs.GetInt("CURRENT_LEVEL_GAME4", 1) + "/100";
        GM.gm.mgm.textGame5Level.text = "Level:" + PlayerPrefs.GetInt("CURRENT_LEVEL_GAME5", 1) + "/100";
        GM.gm.mgm.textGame6Level.text = "Level:" + PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6", 1) + "/100";
    }

    // NOTIFICATIONS
    public void OnNotificationSettingsClick ()
    {
        PlayClickSoundOnClick();

        // Flips NOTIFICATIONS_ON between 1 (on) and 2 (off); any other value is left untouched,
        // and Start normalises such values to 1.
        if (PlayerPrefs.GetInt("NOTIFICATIONS_ON", 1) == 1)
        {
            PlayerPrefs.SetInt("NOTIFICATIONS_ON", 2);
            notificationEnabled = false;
            toggleNotifications.GetComponent<Animator>().SetTrigger("Off");
        }
        else
        if (PlayerPrefs.GetInt("NOTIFICATIONS_ON", 1) == 2)
        {
            PlayerPrefs.SetInt("NOTIFICATIONS_ON", 1);
            notificationEnabled = true;
            toggleNotifications.GetComponent<Animator>().SetTrigger("On");
        }
    }

    public void OnLanguageClick()
    {
        PlayClickSoundOnClick();
        // Toggles on the panel's own active state, so a second click closes it, and the overlay
        // Animator gets In or Out to match.
        if (!panelLanguage.activeInHierarchy)
        {
            panelLanguage.SetActive(true);
            ChainOpenSoundOnClick();
            canvasOverlayAnimator.SetTrigger("In");
        }
        else
        {
            panelLanguage.SetActive(false);
            canvasOverlayAnimator.SetTrigger("Out");
        }
    }

    public void OnLanguageCloseClick()
    {
        PlayClickSoundOnClick();
        panelLanguage.SetActive(false);
        canvasOverlayAnimator.SetTrigger("Out");
    }

    public void OnDownloadMagicStory()
    {
        PlayClickSoundOnClick();
        // Application.OpenURL hands the link to the platform's URL handler.
        Application.OpenURL("market://details?id=com.example.magicstory");
    }

    public void OnMoreGamesButtonClick()
    {
        PlayClickSoundOnClick();
        Application.OpenURL("market://details?id=com.example.magicstory");
    }

    public void OnFacebookLikeClick()
    {
        PlayClickSoundOnClick();
        Application.OpenURL("https://www.facebook.com/ExampleGameStudio");
    }

    public void OnRestartButtonClick()
    {
        PlayClickSoundOnClick();
        // Restart, quit and credits popups open the same way: click sound, panel on, chain sound,
        // then the overlay's In trigger.
        panelRestart.SetActive(true);
        ChainOpenSoundOnClick();
        canvasOverlayAnimator.SetTrigger("In");
    }

    public void OnGameRestartClickYes()
    {
        PlayClickSoundOnClick();
        // LANGUAGE is read before DeleteAll and written back afterwards, so a full reset keeps the
        // chosen language.
        string language = PlayerPrefs.GetString("LANGUAGE");
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetString("LANGUAGE", language);

        // LoadSceene waits 0.1 s and then loads "Sceene1" by name, which Unity requires to be
        // listed in the build settings.
        StartCoroutine(LoadSceene());
    }

    public IEnumerator LoadSceene()
    {
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("Sceene1");
    }

    public void OnGameRestartClickNo()
    {
        PlayClickSoundOnClick();
        panelRestart.SetActive(false);
        canvasOverlayAnimator.SetTrigger("Out");
    }

    // QUIT GAME

    public void OnQuitButtonClick()
    {
        PlayClickSoundOnClick();
        panelQuit.SetActive(true);
        ChainOpenSoundOnClick();
        canvasOverlayAnimator.SetTrigger("In");
    }

    public void OnGameQuitClickYes()
    {
        PlayClickSoundOnClick();
        // QuitApp waits 2.5 s before Application.Quit, which Unity ignores when running in the
        // Editor.
        StartCoroutine(QuitApp());
    }

    IEnumerator QuitApp()
    {
        yield return new WaitForSeconds(2.5f);
        Application.Quit();
    }
    

    public void OnGameQuitClickNo()
    {
        PlayClickSoundOnClick();
        panelQuit.SetActive(false);
        canvasOverlayAnimator.SetTrigger("Out");
    }

    public void OnMusicSettingsClick()
    {
        // Driven by the in-memory musicOn flag rather than PlayerPrefs; turning music off stores
        // 0, which Start and the settings panel treat as off because only 1 means on.
        PlayClickSoundOnClick();

        //MUSIC OFF

        if (GM.gm.tm.musicOn == false)
        {
            gameMusic.gameObject.GetComponent<AudioSource>().enabled = true;
            GM.gm.tm.musicOn = true;
            PlayerPrefs.SetInt("MUSIC_ON", 1);
            toggleMusic.GetComponent<Animator>().SetTrigger("On");


        }

        else if (GM.gm.tm.musicOn == true)
        {
            gameMusic.gameObject.GetComponent<AudioSource>().enabled = false;
            GM.gm.tm.musicOn = false;
            PlayerPrefs.SetInt("MUSIC_ON", 0);
            toggleMusic.GetComponent<Animator>().SetTrigger("Off");
        }
    }

    public void OnSoundFXSettingsClick()
    {
        // Same pattern as music: the in-memory soundFXOn flag decides, and 1 or 0 is stored.
        PlayClickSoundOnClick();


        //FX OFF
        if (GM.gm.tm.soundFXOn == false)
        {
            GM.gm.tm.soundFXOn = true;
            PlayerPrefs.SetInt("SOUNDFX_ON", 1);
            toggleSoundFX.GetComponent<Animator>().SetTrigger("On");

        }

        else if (GM.gm.tm.soundFXOn == true)
        {
            GM.gm.tm.soundFXOn = false;
            PlayerPrefs.SetInt("SOUNDFX_ON", 0);
            toggleSoundFX.GetComponent<Animator>().SetTrigger("Off");
        }
    }


    public void OnCreditsSettingsClick()
    {
        PlayClickSoundOnClick();
        panelCredits.SetActive(true);
        ChainOpenSoundOnClick();
        canvasOverlayAnimator.SetTrigger("In");
    }


    public void OnCreditsCloseClick()
    {
        PlayClickSoundOnClick();
        panelCredits.SetActive(false);
        canvasOverlayAnimator.SetTrigger("Out");

    }

    public void LikeTheGame()
    {
        // The prompt appears unless APP_RATED is 2; an absent key defaults to 1, so the prompt
        // keeps appearing until 2 is stored.
        if (PlayerPrefs.GetInt("APP_RATED", 1) != 2)
        {
            LevelUpSoundPlay();
            panelLikeTheGame.SetActive(true);
        }
    }
    public void OnLikeTheGameYesClick()
    {
        PlayClickSoundOnClick();
        // Swaps the like prompt for the rate panel and also asks RateUsManager to show its window.
        panelLikeTheGame.SetActive(false);
        panelRateUs.SetActive(true);
		TalroDor.VSRATE.RateUsManager.ShowRateUsWindows();
        GameObject.Find("PanelRateUs").SetActive(true);
    }

    public void OnLikeTheGameNoClick()
    {
        //NO LIKE
        PlayClickSoundOnClick();
        panelLikeTheGame.SetActive(false);
    }

    public void OnRateAppButtonClick()
    {
        PlayClickSoundOnClick();
        panelRateUs.SetActive(true);
		TalroDor.VSRATE.RateUsManager.ShowRateUsWindows();
    }

    public void OnRateAppCloseButtonClick()
    {
        PlayClickSoundOnClick();
        panelRateUs.SetActive(false);
		TalroDor.VSRATE.RateUsManager.HideRateUsWindows();
    }
    public void OnSmallImageClick()
    {
        PlayClickSoundOnClick();
        panelBigImage.SetActive(true);
    }

    public void OnBigImageCloseClick()
    {
        PlayClickSoundOnClick();
        panelBigImage.SetActive(false);
    }

    public void OnFastModeSettingsClick()
    {
        PlayClickSoundOnClick();

        // Reads FASTMODE fresh rather than relying on fastModeOn. A stored 2 is switched to 0 with
        // normal read times, and any other value is switched to 2 with fast times. Unlike
        // OnFastModeYesClick, this does not clear the IS_WAITING_ key.
        fastModeOn = PlayerPrefs.GetInt("FASTMODE");

        // IF FASTMODE ON, SWITCH IT OFF
        if (fastModeOn == 2)
        {
            toggleFastMode.GetComponent<Animator>().SetTrigger("Off");
            
            PlayerPrefs.SetInt("FASTMODE", 0);
            SetReadTimeNormal();
        }
        // IF FASTMODE OFF, SWITCH IT ON
        else
        {
            toggleFastMode.GetComponent<Animator>().SetTrigger("On");

            PlayerPrefs.SetInt("FASTMODE", 2);
            SetReadTimeFastMode();
        }
    }


    public void SetReadTimeNormal()
    {
        // Copies the five normal read durations from GM.gm into GM.gm.tm; SetReadTimeFastMode
        // fills the same five fields with their fast-mode counterparts.
        GM.gm.tm.readTimeShortest = GM.gm.readShortest;
        GM.gm.tm.readTimeShort = GM.gm.readShort;
        GM.gm.tm.readTimeMedium = GM.gm.readMedium;
        GM.gm.tm.readTimeLong = GM.gm.readLong;
        GM.gm.tm.readTimeLongest = GM.gm.readLongest;
    }

    public void SetReadTimeFastMode()
    {
        GM.gm.tm.readTimeShortest = GM.gm.readShortestFastMode;
        GM.gm.tm.readTimeShort = GM.gm.readShortFastMode;
        GM.gm.tm.readTimeMedium = GM.gm.readMediumFastMode;
        GM.gm.tm.readTimeLong = GM.gm.readLongFastMode;
        GM.gm.tm.readTimeLongest = GM.gm.readLongestFastMode;
    }

    public void OnFastModeYesClick()
    {
        PlayClickSoundOnClick();
        panelFastMode.SetActive(false);

        // Accepting sets the label, stores FASTMODE as 2 and clears the current story's waiting
        // flag in PlayerPrefs and in memory, the same steps Start takes when fast mode is already
        // on; the toggle's Animator is not triggered here.
        textFastModeSetting.text = Lang.Get.FastModeOn;
        PlayerPrefs.SetInt("FASTMODE", 2);

        PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);
        GM.gm.tm.isWaiting = false;

        SetReadTimeFastMode();

    }
    public void OnFastModeNoClick()
    {
        PlayClickSoundOnClick();
        panelFastMode.SetActive(false);

        // Declining leaves FASTMODE untouched and only restores the normal read times.
        SetReadTimeNormal();
    }

    /// <summary>
    /// OpenOverlay runs before the spin panel is shown, so the gem and potion counts are refreshed
    /// first.
    /// </summary>
    public void OnSpinOpenClick()
    {
        PlayClickSoundOnClick();
        WoodOpenSoundPlay();
        OpenOverlay();
        // The panel is activated before the reset calls below, so they run against an active spin
        // panel.
        panelSpin.SetActive(true);
       

        // RESET
        GM.gm._SpinUIManager.Awake();
        // Together with the Awake call above, these four methods are called directly as ordinary
        // methods, in this order, on every opening.
        GM.gm._SpinUIManager.SpinCompleted();
        GM.gm._SpinWheel.Start();
        GM.gm._SpinUIManager.CheckSpinButton();

        // First Spin Notification: Switch Off
        if(PlayerPrefs.GetInt("NOTIFICATION_BOTTOM_SPIN", 1) == 2)
        {
            // Runs only when NOTIFICATION_BOTTOM_SPIN holds 2; an absent key defaults to 1 and
            // skips it.
            GM.gm.not.SwitchOffSpinNotification();
        }
    }

    public void OnEndOfStoryCancelClick()
    {
        PlayClickSoundOnClick();
        panelEndOfStory.SetActive(false);
        
    }

    public void OnEndOfStoryOtherStoriesClick()
    {
        // Set before OnMapClick so that it skips its own page choice; the page is then chosen
        // below.
        stories = true;
        PlayClickSoundOnClick();
        panelEndOfStory.SetActive(false);
        OnMapClick();

        // First story Notification: Switch Off
        if (PlayerPrefs.GetInt("NOTIFICATION_BOTTOM_STORY", 1) == 2)
        {
            // Page 4 when NOTIFICATION_BOTTOM_STORY is 2, after which that notification is
            // switched off; page 2 otherwise.
            panelMap.GetComponentInChildren<ScrollSnapRect>()._currentPage = 4;
            panelMap.GetComponentInChildren<ScrollSnapRect>().LerpToPage(4);
            GM.gm.not.SwitchOffBottomStoryNotification();
        }
        else
        {
            panelMap.GetComponentInChildren<ScrollSnapRect>()._currentPage = 2;
            panelMap.GetComponentInChildren<ScrollSnapRect>().LerpToPage(2);
        }
    }

    public void OnStarterPackOpenClick()
    {
        PlayClickSoundOnClick();
        // The panel is activated before the counters are refreshed, because the refresh methods
        // skip labels whose panels are inactive.
        panelStarterPack.SetActive(true);
        SetHearthsOnAllPanels();
        SetGemsOnAllPanels();
    }

    public void OnStarterPackCloseClick()
    {
        PlayClickSoundOnClick();
        panelStarterPack.SetActive(false);
    }

    public void OnSellItemCloseClick()
    {
        PlayClickSoundOnClick();
        // After the sell panel closes, the counters are refreshed through GM.gm.sm and the item
        // list is rebuilt through GM.gm.im.ListItems.
        panelSellItem.SetActive(false);
        GM.gm.sm.SetHearthsOnAllPanels();
        GM.gm.sm.SetGemsOnAllPanels();
        GM.gm.im.ListItems();
    }
}
