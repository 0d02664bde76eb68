using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller of the profile panel: the player's name, gems, potions and equipped items. The name
/// can be changed there through the name panel, which TextInput handles.
/// </summary>
public class ProfileManager : MonoBehaviour
{
	public Text _nameText;
	public Text _gemText;
	public Text _potionText;

	public void OnProfileOpenClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelProfile.SetActive(true);

		// The counters fill only while the panel is open, so it opens first.
		_nameText.text = PlayerPrefs.GetString("USER_NAME", "Friend");
		GM.gm.sm.SetGemsOnAllPanels();
		GM.gm.sm.SetHearthsOnAllPanels();
		GM.gm.im.InitActiveItemsOnProfile();

		if (PlayerPrefs.GetInt("NOTIFICATION_BOTTOM_PROFILE", 1) == 2)
		{
			GM.gm.not.SwitchOffProfileNotification();
		}
	}

	public void OnProfileCloseClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelProfile.SetActive(false);
	}

	public void OnChangeNameClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		GM.gm.sm.panelName.SetActive(true);
		GM.gm.sm.canvasOverlayAnimator.SetTrigger("In");
	}
}
