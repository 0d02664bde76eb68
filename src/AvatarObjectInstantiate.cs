using UnityEngine;

/// <summary>
/// Holds the eight avatar variants of an "Avatar"-tagged object; AvatarManager switches them.
/// </summary>
public class AvatarObjectInstantiate : MonoBehaviour
{
	public GameObject A1, A2, A3, A4, A5, A6, A7, A8;
}
