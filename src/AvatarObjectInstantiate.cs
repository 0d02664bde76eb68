using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the eight avatar variants of an "Avatar"-tagged object; AvatarManager switches them. An
/// object that appears later, such as a new chat bubble, takes the chosen avatar once the scene's
/// scripts have started, as the story in play decides whether it is the player's.
/// </summary>
public class AvatarObjectInstantiate : MonoBehaviour
{
	public GameObject A1, A2, A3, A4, A5, A6, A7, A8;

	IEnumerator Start()
	{
		yield return null;
		GM.gm.am.ChangeGameAvatars();
	}
}
