using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JumpBackInStory : MonoBehaviour {

    public string buttonText;
	
    /// <summary>
    /// Remembers which speech bubble opened the confirm panel so the panel's buttons can act on it.
    /// </summary>
    public void OnClickMessageMe () {
		GM.gm.sm.panelJumpBackInStory.SetActive(true);
		GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.clickedSpeechMe = this.gameObject;
	}

	public void OnClickJumpBackInStoryYes () {
		GM.gm.sm.PlayClickSoundOnClick();

	    buttonText = GetComponentInChildren<Text>().text;

	    // Choice lines are stored as "&1#" or "&2#" plus the button text, or plus "short$" when the
	    // bubble shows a long form; FindIndex returns -1 when neither form is found.
	    int line = Array.FindIndex(GM.gm.tm.textLines, l => l == "&1#" + buttonText || l.StartsWith("&1#") && l.EndsWith("$" + buttonText));
        int line2 = Array.FindIndex(GM.gm.tm.textLines, l => l == "&2#" + buttonText || l.StartsWith("&2#") && l.EndsWith("$" + buttonText));

        // subtract int by 1 because new line automatically adds 1
        if (line > 0)
        {
            PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, line - 1);
            PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, line - 1);
            PlayerPrefs.DeleteKey((line + 3).ToString() + "_LINE_BUTTON_" + GM.gm.storyID);
            line2 = 0;
        }

        // Line is reset to zero above, so only one of the two rewinds can apply; an "&1#" match
        // wins over "&2#".
        if (line2 > 0)
        {
            // The "&2#" form rewinds three lines rather than one, e.g. a match at 40 saves 37 and
            // clears key "41_LINE_BUTTON_".
            PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, line2 - 3);
            PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, line2 - 3);
            PlayerPrefs.DeleteKey((line2 + 1).ToString() + "_LINE_BUTTON_" + GM.gm.storyID);
            line = 0;
        }

        // Reloading the scene makes the story resume from the rewound SAVED_LINE_ and SAVED_CHAPTER_,
        // with no wait left from the line it jumped back from.
        PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);
        SceneManager.LoadScene("Sceene1");
    }

	public void OnClickJumpBackInStoryNo () {
		GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelJumpBackInStory.SetActive(false);
	}
}
