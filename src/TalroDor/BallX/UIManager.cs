using System;
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.BallX
{
	/// <summary>
	/// Screens of the dodge game: the title card with its play button, the HUD with the gems still
	/// to collect, and the game-over screen with its replay button.
	/// </summary>
	public class UIManager : MonoBehaviour
	{
		public event Action PlayButtonClicked;
		public event Action ReplayButtonClicked;

		public Text hudCurrentScore;

		[SerializeField] private GameObject titlecard;
		[SerializeField] private GameObject hud;
		[SerializeField] private GameObject gameOverScreen;

		public void OnPlayButtonClick()
		{
			DisplayTitlecard(false);
			if (PlayButtonClicked != null)
				PlayButtonClicked();
		}

		public void OnReplayButtonClick()
		{
			if (ReplayButtonClicked != null)
				ReplayButtonClicked();
		}

		public void SetHUDCurrentScore(int score)
		{
			hudCurrentScore.text = score.ToString();
		}

		public void DisplayGameOver(bool isShown)
		{
			gameOverScreen.SetActive(isShown);
		}

		public void DisplayTitlecard(bool isShown)
		{
			titlecard.SetActive(isShown);
		}

		public void DisplayHUD(bool isShown)
		{
			hud.SetActive(isShown);
		}
	}
}
