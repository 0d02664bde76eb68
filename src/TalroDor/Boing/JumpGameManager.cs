using UnityEngine;

namespace TalroDor.Boing
{
	/// <summary>
	/// Round of the jump (agility) game (game "5").
	/// </summary>
	public class JumpGameManager : MonoBehaviour
	{
		public bool isGameOver;
		public bool gameIsStarted;
		public GameObject buttonStart;
		public int jumpLevel;

		public void RestartGame()
		{
		}

		public void LevelUp()
		{
		}
	}
}
