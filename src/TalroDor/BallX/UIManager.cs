using System;
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.BallX
{
	/// <summary>
	/// Screens of the dodge game: title card, HUD and game over.
	/// </summary>
	public class UIManager : MonoBehaviour
	{
		public event Action PlayButtonClicked;
		public event Action ReplayButtonClicked;

		public Text hudCurrentScore;

		public void SetHUDCurrentScore(int score)
		{
			hudCurrentScore.text = score.ToString();
		}

		public void DisplayGameOver(bool isShown)
		{
		}

		public void DisplayTitlecard(bool isShown)
		{
		}

		public void DisplayHUD(bool isShown)
		{
		}
	}
}
