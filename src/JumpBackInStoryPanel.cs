/*
 * Passes the panel's Yes and No clicks on to the JumpBackInStory of the bubble stored in
 * clickedSpeechMe.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpBackInStoryPanel : MonoBehaviour {

	public void OnClickPanelYes () {
		GM.gm.sm.clickedSpeechMe.GetComponent<JumpBackInStory> ().OnClickJumpBackInStoryYes ();
	}

	public void OnClickPanelNo () {
		GM.gm.sm.clickedSpeechMe.GetComponent<JumpBackInStory> ().OnClickJumpBackInStoryNo ();
	}
}
