using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The single story button shown for the name, question, reward, video, mini-game and end-of-story
/// lines. TextBoxManager sets its label; a press acts on the current line's type.
/// </summary>
public class OneOptionButton : MonoBehaviour
{
	public Text textOneOption;

	public void OnOneOptionButtonClick()
	{
		TextBoxManager tm = GM.gm.tm;
		switch (tm.typeOfLine)
		{
			/* NAME: TextInput.OnNameInputDoneClick goes on with the story */
			case "GiveMyName":
				GM.gm.sm.PlayClickSoundOnClick();
				Hide();
				GM.gm.sm.panelName.SetActive(true);
				GM.gm.sm.canvasOverlayAnimator.SetTrigger("In");
				break;

			/* QUESTION: HandleQuestion has filled the question; TextInput.OnQuestionInputDoneClick goes on */
			case "Question":
				GM.gm.sm.PlayClickSoundOnClick();
				Hide();
				GM.gm.sm.panelQuestion.SetActive(true);
				GM.gm.sm.canvasOverlayAnimator.SetTrigger("In");
				break;

			/* REWARD: the reward layer goes on with the story when it closes */
			case "Reward":
				GM.gm.sm.PlayClickSoundOnClick();
				Hide();
				string collectedKey = tm.currentLine + "_REWARDED_ITEM_" + GM.gm.storyID;
				if (PlayerPrefs.GetInt(collectedKey, 1) == 2)
				{
					tm.StartCoroutine("WaitLoadGifAndNextLine");
					break;
				}
				PlayerPrefs.SetInt(collectedKey, 2);
				// The reward layer adds a mini-game's "cleared" message while this flag is set; a story
				// reward is not a mini-game's.
				GM.gm.mgm.miniGameFromStory = false;
				GM.gm.cm.AddReward();
				break;

			/* VIDEO: UnityAds goes on with the story after the ad */
			case "Video":
				Hide();
				GM.gm.shopm.GetComponent<UnityAds>().ShowVideoInStoryMode();
				break;

			/* MINIGAME: the game's clear or give-up goes on with the story */
			case "MiniGame":
				OpenMiniGame();
				break;

			/* END OF STORY: the first part of the main story goes on in story 5, its second part */
			case "EndOfStory":
				if (GM.gm.storyID == "1")
				{
					Hide();
					PlayerPrefs.SetString("PLAYED_STORY", "5");
					GM.gm.storyID = "5";
					GM.gm.mm.LoadNewStory();
				}
				else
				{
					GM.gm.sm.OnEndOfStoryOtherStoriesClick();
				}
				break;
		}
	}

	void Hide()
	{
		GM.gm.tm.animatorButtons.SetTrigger("FadeOut");
		textOneOption.text = string.Empty;
		gameObject.SetActive(false);
	}

	void OpenMiniGame()
	{
		MiniGameManager mgm = GM.gm.mgm;
		mgm.miniGameFromStory = true;
		mgm.OnMiniGameOpenClick();
		switch (mgm.miniGameNumber)
		{
			case "1":
				// The lock game's open handler does not set a level, so the story's level goes in first.
				GM.gm.lockGameManager.SetCurrentLevel(int.Parse(mgm.miniGameLevel));
				mgm.OnLockGameOpenClick();
				break;
			case "2":
				mgm.OnDaggerGameOpenClick();
				break;
			case "3":
				mgm.OnDexterityGameOpenClick();
				break;
			case "4":
				mgm.OnPuzzleGameOpenClick();
				break;
			case "5":
				mgm.OnJumpGameOpenClick();
				break;
			case "6":
				mgm.OnDodgeGameOpenClick();
				break;
		}
	}
}
