/*
 * Shows the map's ten locations as open or locked, locks or unlocks the extra stories, and starts
 * or resumes a story by leaving the map for the chat view. Progress is read from and written to
 * PlayerPrefs, where a value of 2 means open, unlocked or bought and any other value means not.
 * OnMapOpeningLockUnlockLocations goes through the location slots in turn, setting mapCheck and
 * playerMapLocation before it calls LocationOpenCheck or LocationClosedCheck, which read those two
 * fields. OnRestartClick and OnContinueClick copy the browsed story into the current story and
 * then call LoadNewStory, which clears the message grid, leaves the map and restarts the text
 * manager through RespawnMapScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapManager : MonoBehaviour
{
	//Map locations
	public GameObject mapLocation1;
	public GameObject mapLocation2;
	public GameObject mapLocation3;
	public GameObject mapLocation4;
	public GameObject mapLocation5;
	public GameObject mapLocation6;
	public GameObject mapLocation7;
	public GameObject mapLocation8;
	public GameObject mapLocation9;
	public GameObject mapLocation10;

	//Map story locks
	public GameObject mapStoryLock2;
	public GameObject mapStoryLock3;
	public GameObject mapStoryLock4;
	public GameObject mapStoryLock6;
	public GameObject mapStoryLock7;

	//Map Overlays
	public GameObject mapStoryOverlayAvatar2;
	public GameObject mapStoryOverlayAvatar3;
	public GameObject mapStoryOverlayAvatar4;
	public GameObject mapStoryOverlayAvatar6;
	public GameObject mapStoryOverlayAvatar7;
	
	public GameObject mapExtraStoryBuyButton;
	public GameObject mapExtraStoryUnlockButton;

	public Text mapExtraStoryUnlockButtonText;
	public Text mapExtraStoryBuyButtonTextBuy;
	public Text mapExtraStoryBuyButtonTextPrice;
	public GameObject mapExtraStoryButtonBackground;
	public GameObject mapExtraStoryGem;
	
	//Start Overlay
	public GameObject mapStoryStartOverlayAvatar2;
	public GameObject mapStoryStartOverlayAvatar3;
	public GameObject mapStoryStartOverlayAvatar4;
	public GameObject mapStoryStartOverlayAvatar6;
	public GameObject mapStoryStartOverlayAvatar7;
	
	public GameObject mapStoryRestartButton;
	public GameObject mapStoryOverlayLock;

	public Text storyOverlayTitleText;
	public Text completeMainStoryText;
	public Text startStoryExtraBodyText;
	public Text storyOverlayStartTitleText;

	//Map location continue overlay
	public GameObject panelMapLocation;
	public GameObject clickedLocationObject;

	public Text textMapLocationTitle;
	public Text textMapLocationDescription;

	/// <summary>
	/// Public and set in the Inspector; no method shown here reads it.
	/// </summary>
	public int mapLocationMainID;
	
	// Map Main Stories
	private GameObject mapCheck;
	/// <summary>
	/// The 1 to 10 number of the location held in mapCheck, compared with the saved
	/// PLAYER_AT_LOCATION.
	/// </summary>
	private int playerMapLocation;

	public void LoadNewStory()
	{
		// Children tagged DontDestroy stay in the grid; every other message object from the
		// previous story is destroyed.
		foreach(Transform child in GM.gm.messagesGrid.transform)
		{
			if(child.gameObject.tag != "DontDestroy")
				Destroy(child.gameObject);
		}
		
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.sm.WoodOpenSoundPlay();
		// Map collapse and canvas cleanup run only when the player is still on the map, so calling
		// this from the game view does not replay the MapOut animation.
		if(!GM.gm.tm.gameView)
		{    
            GM.gm.sm.mapExpanded = false;
            GM.gm.sm.canvasMapAnimator.SetTrigger("MapOut");
            StartCoroutine(GM.gm.sm.SetInactiveNotUsedCanvasesMap());
		}
        GM.gm.tm.gameView = true;
        GM.gm.sm.practiceExpandAnimator.SetTrigger("DiamondShow");
		GM.gm.tm.animatorButtons.SetTrigger("FadeOut");
		StartCoroutine (RespawnMapScene());
        GM.gm.dailyRewardButton.SetActive(true);

        // Only show starter pack offer if not already purchased
        if (PlayerPrefs.GetInt("STARTER_PACK", 1) != 2) {
            GM.gm.starterPackButton.SetActive(true);
        }
	}

	public IEnumerator RespawnMapScene()
	{
		// Stops the text manager's running coroutines twice: once at once, and again after the
		// 0.25 s wait, so anything started during that wait is also cut off before Start() runs it
		// fresh. The wait of the story left behind stops checking its time, and its box goes.
		GM.gm.tm.StopAllCoroutines ();
		GM.gm.tm.CancelInvoke ("CheckTimeDifference");
		GM.gm.tm.waitBox.SetActive (false);
		GM.gm.tm.buttonLeft.GetComponent<Image>().enabled = true;
		GM.gm.tm.buttonRight.GetComponent<Image>().enabled = true;
		yield return new WaitForSeconds (0.25f);
		GM.gm.tm.StopAllCoroutines ();
		GM.gm.tm.Start ();
		StartCoroutine(GM.gm.tm.ScrollToBottomOnLoad());
	}
	
	/// <summary>
	/// Reads mapCheck and playerMapLocation, so the caller must set both first. The apprentice
	/// button marks the location where the player is, and any other open location gets the green
	/// button. For example, with PLAYER_AT_LOCATION 3, location 3 shows the apprentice button and
	/// location 5 shows green. With the default 0, no location from 1 to 10 matches, so every open
	/// location shows green.
	/// </summary>
	public void LocationOpenCheck()
	{
		mapCheck.GetComponent<MapLocation>().mapUnlocked = true;
		int current = PlayerPrefs.GetInt ("PLAYER_AT_LOCATION", 0);
		if (current == playerMapLocation) 
		{	    
			mapCheck.GetComponent<MapLocation>().buttonApprentice.SetActive(true);
			mapCheck.GetComponent<MapLocation>().buttonGreen.SetActive(false);

		}
		else 
		{
			mapCheck.GetComponent<MapLocation>().buttonApprentice.SetActive(false);
			mapCheck.GetComponent<MapLocation>().buttonGreen.SetActive(true);
		}
		
		mapCheck.GetComponent<MapLocation>().buttonLock.SetActive(false);	
	}
	
	/// <summary>
	/// Hides both travel buttons and shows only the lock, whatever PLAYER_AT_LOCATION holds.
	/// </summary>
	public void LocationClosedCheck()
	{
		mapCheck.GetComponent<MapLocation>().mapUnlocked = false;
		mapCheck.GetComponent<MapLocation>().buttonApprentice.SetActive(false);
		mapCheck.GetComponent<MapLocation>().buttonGreen.SetActive(false);
		mapCheck.GetComponent<MapLocation>().buttonLock.SetActive(true);

	}
	
	/// <summary>
	/// Slots left unassigned in the Inspector are skipped. For each assigned slot, only a saved
	/// MAP_LOCATIONn_OPEN of 2 opens it; the default 0 and any other value lock it. The ten blocks
	/// differ only in the slot, its number and its key.
	/// </summary>
	public void OnMapOpeningLockUnlockLocations()
	{
		if (mapLocation1 != null) 
		{
			mapCheck = mapLocation1;
			playerMapLocation = 1;
			if (PlayerPrefs.GetInt ("MAP_LOCATION1_OPEN", 0) == 2) 
			{	    
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}

		if (mapLocation2 != null) 
		{
			mapCheck = mapLocation2;
			playerMapLocation = 2;
			if (PlayerPrefs.GetInt ("MAP_LOCATION2_OPEN", 0) == 2) 
			{
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}

		if (mapLocation3 != null) 
		{
			mapCheck = mapLocation3;
			playerMapLocation = 3;
			if (PlayerPrefs.GetInt ("MAP_LOCATION3_OPEN", 0) == 2) 
			{	    
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}

		if (mapLocation4 != null) 
		{
			mapCheck = mapLocation4;
			playerMapLocation = 4;
			if (PlayerPrefs.GetInt ("MAP_LOCATION4_OPEN", 0) == 2) 
			{	    
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}

		if (mapLocation5 != null) 
		{
			mapCheck = mapLocation5;
			playerMapLocation = 5;
			if (PlayerPrefs.GetInt ("MAP_LOCATION5_OPEN", 0) == 2) 
			{
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}

		if (mapLocation6 != null) 
		{
			mapCheck = mapLocation6;
			playerMapLocation = 6;
			if (PlayerPrefs.GetInt ("MAP_LOCATION6_OPEN", 0) == 2) 
			{	    
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}

		if (mapLocation7 != null) 
		{
			mapCheck = mapLocation7;
			playerMapLocation = 7;
			if (PlayerPrefs.GetInt ("MAP_LOCATION7_OPEN", 0) == 2) 
			{	    
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}

		if (mapLocation8 != null) 
		{
			mapCheck = mapLocation8;
			playerMapLocation = 8;
			if (PlayerPrefs.GetInt ("MAP_LOCATION8_OPEN", 0) == 2) 
			{
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}

		if (mapLocation9 != null) 
		{
			mapCheck = mapLocation9;
			playerMapLocation = 9;
			if (PlayerPrefs.GetInt ("MAP_LOCATION9_OPEN", 0) == 2) 
			{	    
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}

		if (mapLocation10 != null) 
		{
			mapCheck = mapLocation10;
			playerMapLocation = 10;
			if (PlayerPrefs.GetInt ("MAP_LOCATION10_OPEN", 0) == 2) 
			{	    
				LocationOpenCheck ();
			} 
			else 
			{
				LocationClosedCheck ();
			}
		}
	}

	public void OnMapMainStoryLocationClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		panelMapLocation.SetActive(true);
	}

	public void OnMapMainStoryLocationCloseClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		panelMapLocation.SetActive(false);
	}

	public void OnMapJumpLocationYesClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		// clickedLocationObject must be set and carry a MapLocation component; this method only
		// closes the confirm panel and leaves the jump itself to that component.
		clickedLocationObject.GetComponent<MapLocation>().OnMapMainStoryLocationYesClick();
		panelMapLocation.SetActive(false);
	}
	
	/// <summary>
	/// Stories 2 to 4 depend on one purchase flag, while stories 6 and 7 depend on the total skill
	/// level.
	/// </summary>
	public void OnMapOpeningCheckDLCStories()
	{
		if(PlayerPrefs.GetInt("EXTRA_STORIES_PLAYABLE_", 1) == 2)
		{
			mapStoryLock2.SetActive(false);
			mapStoryLock3.SetActive(false);
			mapStoryLock4.SetActive(false);
		}
		else
		{
			mapStoryLock2.SetActive(true);
			mapStoryLock3.SetActive(true);
			mapStoryLock4.SetActive(true);
		}
		
		// Called before totalSkillLvl is read below.
		GM.gm.shar.CheckMaxSkillLvls();
            
		// The unlock flags are rewritten to 2 or 1 every time the map opens, so a total that drops
		// below a threshold locks the story again. For example, a total of 12 with thresholds 10
		// and 15 unlocks story 6 and keeps story 7 locked.
		if(GM.gm.shar.totalSkillLvl >= GM.gm.minTotalSkillStory6)
		{
			PlayerPrefs.SetInt("EXTRA_STORY_6_UNLOCKED", 2);
			mapStoryLock6.SetActive(false);
		}
		else 
		{
			PlayerPrefs.SetInt("EXTRA_STORY_6_UNLOCKED", 1);
			mapStoryLock6.SetActive(true);
		}
            
		if(GM.gm.shar.totalSkillLvl >= GM.gm.minTotalSkillStory7)
		{
			PlayerPrefs.SetInt("EXTRA_STORY_7_UNLOCKED", 2);
			mapStoryLock7.SetActive(false);
		}
		else 
		{
			PlayerPrefs.SetInt("EXTRA_STORY_7_UNLOCKED", 1);
			mapStoryLock7.SetActive(true);
		}
	}

	public void OnExtraStoryBuyCloseClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		// Clearing the browsed ID means a later Restart or Continue cannot pick up a story the
		// player closed.
		GM.gm.browsedStoryID = string.Empty;
		GM.gm.sm.panelExtraStoriesBuy.SetActive(false);
	}

	public void OnExtraStoryStartCloseClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.browsedStoryID = string.Empty;
		GM.gm.sm.panelExtraStoriesStart.SetActive(false);
	}

	/// <summary>
	/// Works like OnContinueClick, but also sets the story's saved line and waiting flag back to 0
	/// before LoadNewStory, so the story starts from the beginning.
	/// </summary>
	public void OnRestartClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		
		PlayerPrefs.SetString ("PLAYED_STORY", GM.gm.browsedStoryID);
		// The browsed ID is copied into storyID before it is cleared two lines down; in the other
		// order both would end up empty.
		GM.gm.storyID = GM.gm.browsedStoryID;
		PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, 0);
		PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);
		GM.gm.browsedStoryID = string.Empty;
		GM.gm.tm.loadPreviousMessagesButton.SetActive(false);
		LoadNewStory ();
		GM.gm.sm.panelExtraStoriesStart.SetActive(false);
	}
	
	/// <summary>
	/// Keeps the story's SAVED_LINE_ and IS_WAITING_ values, so the reload picks up where the
	/// player left off.
	/// </summary>
	public void OnContinueClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		
		PlayerPrefs.SetString ("PLAYED_STORY", GM.gm.browsedStoryID);
		GM.gm.storyID = GM.gm.browsedStoryID;
		GM.gm.browsedStoryID = string.Empty;
		GM.gm.tm.loadPreviousMessagesButton.SetActive(false);
		LoadNewStory ();
		GM.gm.sm.panelExtraStoriesStart.SetActive(false);
	}

}
