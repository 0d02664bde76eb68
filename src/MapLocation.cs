/*
 * Handles clicks on map entries and extra-story overlays, writing the chosen story's progress into
 * PlayerPrefs and GM.gm before a story loads. Main-story locations first fill GM.gm.mm's title, ID
 * and description and call OnMapMainStoryLocationClick; the confirming click copies the location's
 * stored line and chapter into that story's SAVED_ keys and then calls LoadNewStory. Each story
 * button closes the map when its story is already GM.gm.storyID, and otherwise switches
 * PLAYED_STORY and storyID and loads it. OnPlayStoryClick stores the browsed ID in
 * GM.gm.browsedStoryID, which both overlay methods then read for titles, avatars and lock state.
 * Unlock flags read 1 when unset and mean unlocked only at 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapLocation : MonoBehaviour {

	/// <summary>
	/// When false, a click only plays the click sound and fires the "Locked" animator trigger.
	/// </summary>
	public bool mapUnlocked;
	public string mapLocationTitle;
	public int mapLocationID;
	/// <summary>
	/// Up to three chapters this location may resume at; the second and third count only when
	/// nonzero, and the first is also the fallback when the stored chapter matches none.
	/// </summary>
	public int mapLocationChapterInt1;
	public int mapLocationChapterInt2;
	public int mapLocationChapterInt3;

	public GameObject buttonGreen;
	/// <summary>
	/// Whether this object is active in the hierarchy decides which description text a click shows.
	/// </summary>
	public GameObject buttonApprentice;
	public GameObject buttonLock;

    /// <summary>
    /// Written to PLAYED_STORY and GM.gm.storyID when this entry's story is chosen, and read by
    /// OnPlayStoryClick as the browsed story.
    /// </summary>
    public string storyID;

	public void OnMainStoryMapClick () {
		if (mapUnlocked == true) {
				
			// Both branches set the same title, ID and clicked object; only the description source
			// differs.
			if (buttonApprentice.activeInHierarchy) {
				GM.gm.mm.textMapLocationTitle.text = mapLocationTitle;
				GM.gm.mm.mapLocationMainID = mapLocationID;
				GM.gm.mm.clickedLocationObject = this.gameObject;
				// An active apprentice button shows GM.gm.currentLocation.
				GM.gm.mm.textMapLocationDescription.text = GM.gm.currentLocation;
			} else {
				GM.gm.mm.textMapLocationTitle.text = mapLocationTitle;
				GM.gm.mm.mapLocationMainID = mapLocationID;
				GM.gm.mm.clickedLocationObject = this.gameObject;
				// Otherwise GM.gm.newLocation is shown.
				GM.gm.mm.textMapLocationDescription.text = GM.gm.newLocation;
			}

			// Called after the fields above are set, so it runs with this location's title, ID and
			// object in place.
			GM.gm.mm.OnMapMainStoryLocationClick ();
		} else if (mapUnlocked == false) {
			// The else-if covers every remaining case, since mapUnlocked is a bool.
			GM.gm.sm.PlayClickSoundOnClick();
			gameObject.GetComponent<Animator>().SetTrigger("Locked");
		}
	}

	/// <summary>
	/// GM.gm.storyID is set before the SAVED_ keys are written because those keys are built from
	/// it, so the saved line and chapter land under the newly chosen story.
	/// </summary>
	public void OnMapMainStoryLocationYesClick () {
        PlayerPrefs.SetString("PLAYED_STORY", storyID);
        GM.gm.storyID = storyID;
        int line = PlayerPrefs.GetInt("MAP_LOCATION" + mapLocationID.ToString() + "_AT_LINE");
        PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, line);
        // Clears any wait state left in the chosen story before it loads.
        PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);

        int chapter = PlayerPrefs.GetInt("MAP_LOCATION" + mapLocationID + "_AT_CHAPTER");
        // Example with chapter ints 1, 4 and 0: a stored 4 saves 4 through the second branch; a
        // stored 0 skips the third branch because its int is zero and falls to the last one,
        // saving 1; a stored 7 also saves 1.
        if (chapter == mapLocationChapterInt1)
        {
            PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, mapLocationChapterInt1);
        }
        else if (chapter == mapLocationChapterInt2 && mapLocationChapterInt2 != 0)
        {
            PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, mapLocationChapterInt2);
        }
        else if (chapter == mapLocationChapterInt3 && mapLocationChapterInt3 != 0)
        {
            PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, mapLocationChapterInt3);
        }
        else
        {
            PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, mapLocationChapterInt1);
        }
        // Called last, after the story ID and its saved line, chapter and wait keys are written.
        GM.gm.mm.LoadNewStory ();
	}

    /// <summary>
    /// Stories "1" and "5" are already loaded, so the map only closes and returns to the game view;
    /// from any other story, this entry's main story is loaded.
    /// </summary>
    public void OnMainStoryClick()
    {
        if (GM.gm.storyID == "1" || GM.gm.storyID == "5")
        {
            GM.gm.sm.PlayClickSoundOnClick();
            // This main-story path also plays the wood sound and starts the canvas coroutine,
            // which the extra-story handlers below do not.
            GM.gm.sm.WoodOpenSoundPlay();
            // Cleared together with the "MapOut" trigger so the flag matches the map animating
            // closed.
            GM.gm.sm.mapExpanded = false;
            GM.gm.sm.canvasMapAnimator.SetTrigger("MapOut");
            // StartCoroutine runs on this component, so the coroutine stops if this GameObject is
            // deactivated or destroyed before it finishes.
            StartCoroutine(GM.gm.sm.SetInactiveNotUsedCanvasesMap());
            GM.gm.sm.BackToGameView();
        }
        else {
            PlayerPrefs.SetString("PLAYED_STORY", storyID);
            GM.gm.storyID = storyID;
            // Unlike OnMapMainStoryLocationYesClick, this writes no SAVED_ keys, so the story
            // loads with whatever line and chapter it already has.
            GM.gm.mm.LoadNewStory();
        }
        
    }

    /// <summary>
    /// Handles the button for story "2": if it is already current the map animates out and the game
    /// view returns, otherwise PLAYED_STORY and GM.gm.storyID become "2" and it loads.
    /// </summary>
    public void OnExtraStory2Click()
    {
        if (GM.gm.storyID == "2")
        {
            GM.gm.sm.PlayClickSoundOnClick();
            GM.gm.sm.mapExpanded = false;
            GM.gm.sm.canvasMapAnimator.SetTrigger("MapOut");
            GM.gm.sm.BackToGameView();

        }
        else {
            PlayerPrefs.SetString("PLAYED_STORY", "2");
            GM.gm.storyID = "2";
            GM.gm.mm.LoadNewStory();
            // Runs after LoadNewStory, so the button ends up inactive whatever that call set.
            GM.gm.tm.loadPreviousMessagesButton.SetActive(false);
        }
    }

    /// <summary>
    /// Same as OnExtraStory2Click, for story "3".
    /// </summary>
    public void OnExtraStory3Click()
    {
        if (GM.gm.storyID == "3")
        {
            GM.gm.sm.PlayClickSoundOnClick();
            GM.gm.sm.mapExpanded = false;
            GM.gm.sm.canvasMapAnimator.SetTrigger("MapOut");
            GM.gm.sm.BackToGameView();

        }
        else {
            PlayerPrefs.SetString("PLAYED_STORY", "3");
            GM.gm.storyID = "3";
            GM.gm.mm.LoadNewStory();
            GM.gm.tm.loadPreviousMessagesButton.SetActive(false);
        }
    }

    /// <summary>
    /// Same as OnExtraStory2Click, for story "4".
    /// </summary>
    public void OnExtraStory4Click()
    {
        if (GM.gm.storyID == "4")
        {
            GM.gm.sm.PlayClickSoundOnClick();
            GM.gm.sm.mapExpanded = false;
            GM.gm.sm.canvasMapAnimator.SetTrigger("MapOut");
            GM.gm.sm.BackToGameView();

        }
        else {
            PlayerPrefs.SetString("PLAYED_STORY", "4");
            GM.gm.storyID = "4";
            GM.gm.mm.LoadNewStory();
            GM.gm.tm.loadPreviousMessagesButton.SetActive(false);
        }
    }

    /// <summary>
    /// Same as OnExtraStory2Click, for story "6".
    /// </summary>
    public void OnExtraStory6Click()
    {
        if (GM.gm.storyID == "6")
        {
            GM.gm.sm.PlayClickSoundOnClick();
            GM.gm.sm.mapExpanded = false;
            GM.gm.sm.canvasMapAnimator.SetTrigger("MapOut");
            GM.gm.sm.BackToGameView();

        }
        else
        {
            PlayerPrefs.SetString("PLAYED_STORY", "6");
            GM.gm.storyID = "6";
            GM.gm.mm.LoadNewStory();
            GM.gm.tm.loadPreviousMessagesButton.SetActive(false);
        }
    }

    /// <summary>
    /// Same as OnExtraStory2Click, for story "7".
    /// </summary>
    public void OnExtraStory7Click()
    {
        if (GM.gm.storyID == "7")
        {
            GM.gm.sm.PlayClickSoundOnClick();
            GM.gm.sm.mapExpanded = false;
            GM.gm.sm.canvasMapAnimator.SetTrigger("MapOut");
            GM.gm.sm.BackToGameView();


        }
        else
        {
            PlayerPrefs.SetString("PLAYED_STORY", "7");
            GM.gm.storyID = "7";
            GM.gm.mm.LoadNewStory();
            GM.gm.tm.loadPreviousMessagesButton.SetActive(false);
        }
    }

    public void OnPlayStoryClick()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        // Stored globally because both overlay methods take no argument and switch on
        // GM.gm.browsedStoryID.
        GM.gm.browsedStoryID = gameObject.GetComponent<MapLocation>().storyID;
        switch (GM.gm.browsedStoryID)
        {
            case "2":
                // A missing key reads 1, so a story opens the start overlay only once its flag is
                // 2; an ID with no case here, such as "1" or "5", opens no overlay.
                if (PlayerPrefs.GetInt("EXTRA_STORY_2_UNLOCKED", 1) == 2) //story unlocked
                {
                    OpenStartStoryOverlay();
                }
                else
                {
                    OpenBuyExtraStoryOverlay();
                }
                break;

            case "3":
                if (PlayerPrefs.GetInt("EXTRA_STORY_3_UNLOCKED", 1) == 2) //story unlocked
                {
                    OpenStartStoryOverlay();
                }
                else
                {
                    OpenBuyExtraStoryOverlay();
                }
                break;

            case "4":
                if (PlayerPrefs.GetInt("EXTRA_STORY_4_UNLOCKED", 1) == 2) //story unlocked
                {
                    OpenStartStoryOverlay();
                }
                else
                {
                    OpenBuyExtraStoryOverlay();
                }
                break;

            case "6":
                if (PlayerPrefs.GetInt("EXTRA_STORY_6_UNLOCKED", 1) == 2) //story unlocked
                {
                    OpenStartStoryOverlay();
                }
                else
                {
                    OpenBuyExtraStoryOverlay();
                }
                // The Halloween map dot is switched off on any browse of story 6, whichever
                // overlay opened.
                if (GM.gm.not.dotMapHalloweenStory.activeInHierarchy == true)
                {
                    GM.gm.not.SwitchOffMapHalloweenStoryNotification();
                }
                break;
            case "7":
                if (PlayerPrefs.GetInt("EXTRA_STORY_7_UNLOCKED", 1) == 2) //story unlocked
                {
                    OpenStartStoryOverlay();
                }
                else
                {
                    OpenBuyExtraStoryOverlay();
                }
                // Likewise the Santa map dot is switched off on any browse of story 7.
                if (GM.gm.not.dotMapSantaStory.activeInHierarchy == true)
                {
                    GM.gm.not.SwitchOffMapSantaStoryNotification();
                }
                break;
        }
    }

    /// <summary>
    /// Shows the start panel, sets the title and body for the browsed story and activates its
    /// avatar while hiding the other four; an ID with no case leaves the text and avatars as they
    /// were.
    /// </summary>
    public void OpenStartStoryOverlay()
    {
        GM.gm.sm.panelExtraStoriesStart.SetActive(true);
        switch (GM.gm.browsedStoryID)
        {
            case "2":
                GM.gm.mm.storyOverlayStartTitleText.text = "Story of Skullface";
                GM.gm.mm.startStoryExtraBodyText.text = "Follow Skullface up to the Volcano and  shape his story.";
                GM.gm.mm.mapStoryStartOverlayAvatar2.SetActive(true);
                GM.gm.mm.mapStoryStartOverlayAvatar3.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar4.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar6.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar7.SetActive(false);
                break;
            case "3":
                GM.gm.mm.storyOverlayStartTitleText.text = "The Invisible Monster";
                GM.gm.mm.startStoryExtraBodyText.text = "Jump back in time to be part of the history of the Aigian island.";
                GM.gm.mm.mapStoryStartOverlayAvatar2.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar3.SetActive(true);
                GM.gm.mm.mapStoryStartOverlayAvatar4.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar6.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar7.SetActive(false);
                break;
            case "4":
                GM.gm.mm.storyOverlayStartTitleText.text = "Maestro's journey";
                GM.gm.mm.startStoryExtraBodyText.text = "Join Voltar's master in his journey to the Aigian island.";
                GM.gm.mm.mapStoryStartOverlayAvatar2.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar3.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar4.SetActive(true);
                GM.gm.mm.mapStoryStartOverlayAvatar6.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar7.SetActive(false);
                break;
            case "6":
                GM.gm.mm.storyOverlayStartTitleText.text = "Halloween Special";
                GM.gm.mm.startStoryExtraBodyText.text = "Follow Voltar on the spookiest of school trips";
                GM.gm.mm.mapStoryStartOverlayAvatar2.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar3.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar4.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar6.SetActive(true);
                GM.gm.mm.mapStoryStartOverlayAvatar7.SetActive(false);
                break;
            case "7":
                GM.gm.mm.storyOverlayStartTitleText.text = "Christmas Special";
                GM.gm.mm.startStoryExtraBodyText.text = "A Christmas adventure Voltar will never forget";
                GM.gm.mm.mapStoryStartOverlayAvatar2.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar3.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar4.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar6.SetActive(false);
                GM.gm.mm.mapStoryStartOverlayAvatar7.SetActive(true);
                break;
        }
        // SAVED_LINE_ reads 0 when unset, so the restart button appears only when the browsed
        // story has a nonzero saved line.
        if (PlayerPrefs.GetInt("SAVED_LINE_" + GM.gm.browsedStoryID) == 0)
        {
            GM.gm.mm.mapStoryRestartButton.SetActive(false);
        }
        else
        {
            GM.gm.mm.mapStoryRestartButton.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the buy panel's title and avatar first, because AdaptExtraStoryOverlayLockedUnlocked
    /// builds its messages from storyOverlayTitleText.text.
    /// </summary>
    public void OpenBuyExtraStoryOverlay()
    {
        GM.gm.sm.panelExtraStoriesBuy.SetActive(true);
        switch (GM.gm.browsedStoryID)
        {
            case "2":
                GM.gm.mm.storyOverlayTitleText.text = "Story of Skullface";
                GM.gm.mm.mapStoryOverlayAvatar2.SetActive(true);
                GM.gm.mm.mapStoryOverlayAvatar3.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar4.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar6.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar7.SetActive(false);
                break;
            case "3":
                GM.gm.mm.storyOverlayTitleText.text = "The Invisible Monster";
                GM.gm.mm.mapStoryOverlayAvatar2.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar3.SetActive(true);
                GM.gm.mm.mapStoryOverlayAvatar4.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar6.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar7.SetActive(false);
                break;
            case "4":
                GM.gm.mm.storyOverlayTitleText.text = "Maestro's journey";
                GM.gm.mm.mapStoryOverlayAvatar2.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar3.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar4.SetActive(true);
                GM.gm.mm.mapStoryOverlayAvatar6.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar7.SetActive(false);
                break;
            case "6":
                GM.gm.mm.storyOverlayTitleText.text = "Halloween Special";
                GM.gm.mm.mapStoryOverlayAvatar2.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar3.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar4.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar6.SetActive(true);
                GM.gm.mm.mapStoryOverlayAvatar7.SetActive(false);
                break;
            case "7":
                GM.gm.mm.storyOverlayTitleText.text = "Christmas Special";
                GM.gm.mm.mapStoryOverlayAvatar2.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar3.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar4.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar6.SetActive(false);
                GM.gm.mm.mapStoryOverlayAvatar7.SetActive(true);
                break;

        }
        AdaptExtraStoryOverlayLockedUnlocked();
    }
    /// <summary>
    /// Stories "2", "3" and "4" show the buy button, gated by EXTRA_STORIES_PLAYABLE_, while "6"
    /// and "7" show the unlock button, gated by their own EXTRA_STORY_n_UNLOCKED flag; any other ID
    /// changes nothing.
    /// </summary>
    public void AdaptExtraStoryOverlayLockedUnlocked()
    {
        if (GM.gm.browsedStoryID == "2" || GM.gm.browsedStoryID == "3" || GM.gm.browsedStoryID == "4")
        {
            GM.gm.mm.mapExtraStoryBuyButton.SetActive(true);
            GM.gm.mm.mapExtraStoryUnlockButton.SetActive(false);
            // A flag of 2 marks the main story as completed: the lock is hidden, the buy button
            // becomes interactable, and its texts and images are drawn at full alpha 255.
            if (PlayerPrefs.GetInt("EXTRA_STORIES_PLAYABLE_", 1) == 2) //complete main story
            {
                GM.gm.mm.completeMainStoryText.text = "Wow! You completed the main story, now you can buy " + GM.gm.mm.storyOverlayTitleText.text + ".";
                GM.gm.mm.mapStoryOverlayLock.SetActive(false);
                GM.gm.mm.mapExtraStoryBuyButton.GetComponent<Button>().interactable = true;
                GM.gm.mm.mapExtraStoryBuyButtonTextBuy.color = new Color32(252, 213, 151, 255);
                GM.gm.mm.mapExtraStoryBuyButtonTextPrice.color = new Color32(126, 81, 69, 255);
                GM.gm.mm.mapExtraStoryButtonBackground.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                GM.gm.mm.mapExtraStoryGem.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            else
            {
                // Otherwise the lock shows, the button is made non-interactable and the same parts
                // are drawn with alpha 100 of 255, keeping the same RGB.
                GM.gm.mm.completeMainStoryText.text = "Complete Main story and buy " + GM.gm.mm.storyOverlayTitleText.text + ".";
                GM.gm.mm.mapStoryOverlayLock.SetActive(true);
                GM.gm.mm.mapExtraStoryBuyButton.GetComponent<Button>().interactable = false;
                GM.gm.mm.mapExtraStoryBuyButtonTextBuy.color = new Color32(252, 213, 151, 100);
                GM.gm.mm.mapExtraStoryBuyButtonTextPrice.color = new Color32(126, 81, 69, 100);
                GM.gm.mm.mapExtraStoryButtonBackground.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
                GM.gm.mm.mapExtraStoryGem.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
            }
        }
        if (GM.gm.browsedStoryID == "6")
        {
            GM.gm.mm.mapExtraStoryBuyButton.SetActive(false);
            GM.gm.mm.mapExtraStoryUnlockButton.SetActive(true);
            // When reached from OnPlayStoryClick this flag is not 2, so on that path the else
            // branch runs.
            if (PlayerPrefs.GetInt("EXTRA_STORY_6_UNLOCKED", 1) == 2) //unlocked
            {
                GM.gm.mm.completeMainStoryText.text = "Wow! You can unlock the " + GM.gm.mm.storyOverlayTitleText.text + " story.";
                GM.gm.mm.mapStoryOverlayLock.SetActive(false);
                GM.gm.mm.mapExtraStoryUnlockButton.GetComponent<Button>().interactable = true;
                GM.gm.mm.mapExtraStoryUnlockButtonText.color = new Color32(252, 213, 151, 255);
            }
            else
            {
                // CheckMaxSkillLvls runs first, then the message shows GM.gm.minTotalSkillStory6
                // as the requirement and GM.gm.shar.totalSkillLvl on a second line.
                GM.gm.shar.CheckMaxSkillLvls();
                GM.gm.mm.completeMainStoryText.text = "Required Total skill lvl: " + GM.gm.minTotalSkillStory6.ToString() + "\n(Your Total skill lvl: " + GM.gm.shar.totalSkillLvl.ToString() + ")";
                GM.gm.mm.mapStoryOverlayLock.SetActive(true);
                GM.gm.mm.mapExtraStoryUnlockButton.GetComponent<Button>().interactable = false;
                // Only the unlock button's text is dimmed, to alpha 100; no background or gem
                // image is changed for this button.
                GM.gm.mm.mapExtraStoryUnlockButtonText.color = new Color32(252, 213, 151, 100);
            }
        }
        if (GM.gm.browsedStoryID == "7")
        {
            GM.gm.mm.mapExtraStoryBuyButton.SetActive(false);
            GM.gm.mm.mapExtraStoryUnlockButton.SetActive(true);
            // Mirrors the story "6" block using story 7's flag.
            if (PlayerPrefs.GetInt("EXTRA_STORY_7_UNLOCKED", 1) == 2) //unlocked
            {
                GM.gm.mm.completeMainStoryText.text = "Wow! You can unlock the " + GM.gm.mm.storyOverlayTitleText.text + " story.";
                GM.gm.mm.mapStoryOverlayLock.SetActive(false);
                GM.gm.mm.mapExtraStoryUnlockButton.GetComponent<Button>().interactable = true;
                GM.gm.mm.mapExtraStoryUnlockButtonText.color = new Color32(252, 213, 151, 255);
            }
            else
            {
                // As for story "6", but the requirement shown is GM.gm.minTotalSkillStory7.
                GM.gm.shar.CheckMaxSkillLvls();
                GM.gm.mm.completeMainStoryText.text = "Required Total skill level: " + GM.gm.minTotalSkillStory7.ToString() + "\n(Your Total skill lvl: " + GM.gm.shar.totalSkillLvl.ToString() + ")";
                GM.gm.mm.mapStoryOverlayLock.SetActive(true);
                GM.gm.mm.mapExtraStoryUnlockButton.GetComponent<Button>().interactable = false;
                GM.gm.mm.mapExtraStoryUnlockButtonText.color = new Color32(252, 213, 151, 100);
            }
        }
    }
}
