using DG.Tweening;
using UnityEngine;

/// <summary>
/// Round of the spell battle (game "2").
/// </summary>
public class DaggerGameManager : MonoBehaviour
{
	public Sequence sequence;
	public bool success;
	public bool isGameOver;

	public void PlaySoundSuccess()
	{
	}
}
