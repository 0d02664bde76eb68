using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Click handler of the left and right answer buttons of a two-way choice. When the buttons show,
/// TextBoxManager has read the choice (L "&1#left", L+1 "->leftChapter", L+2 "&2#right", L+3
/// "->rightChapter") and stands on line L+3.
/// </summary>
public class OptionButtonClick : MonoBehaviour
{
	/// <summary>
	/// Set once the answer is taken, so a second press of the same choice does nothing. It clears
	/// when the buttons are shown for the next choice.
	/// </summary>
	public bool isClicked;

	void OnEnable()
	{
		isClicked = false;
	}

	public void OnOptionButtonClick()
	{
		if (isClicked)
			return;
		isClicked = true;

		TextBoxManager tm = GM.gm.tm;
		bool left = gameObject == tm.buttonLeft;
		GM.gm.sm.PlayClickSoundOnClick();

		// The answer is kept under the key of line L+3, which LoadGame, LoadButtons and
		// JumpBackInStory read: 1 for left, 2 for right.
		PlayerPrefs.SetInt(tm.currentLine + "_LINE_BUTTON_" + GM.gm.storyID, left ? 1 : 2);

		// The reply bubble shows the long form of a "short$long" label, as LoadButtons does.
		string shortText = left ? tm.buttonLeftString : tm.buttonRightString;
		string longText = left ? tm.buttonLeftLongString : tm.buttonRightLongString;
		Transform reply = EZ_Pooling.EZ_PoolManager.Spawn(tm.prefabSpeechMe, tm.transform.position, tm.transform.rotation);
		reply.SetParent(tm.grid.transform, false);
		reply.GetComponentInChildren<Text>().text = longText == string.Empty ? shortText : longText;

		// Jumps like GoToChapter, so a reload resumes in the chosen branch.
		tm.currentLine = Array.IndexOf(tm.textLines, "%" + (left ? tm.leftButtonChapter : tm.rightButtonChapter));
		tm.currentChapter = tm.currentLine;
		PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, tm.currentLine);

		tm.animatorButtons.SetTrigger("FadeOut");
		tm.buttonLeft.SetActive(false);
		tm.buttonRight.SetActive(false);
		tm.CallWaitGifNextFromButtonClick();
	}
}
