using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller of the profile panel: the player's name, gems and potions.
/// </summary>
public class ProfileManager : MonoBehaviour
{
	public Text _nameText;
	public Text _gemText;
	public Text _potionText;
}
