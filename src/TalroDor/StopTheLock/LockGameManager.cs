using UnityEngine;

namespace TalroDor.StopTheLock
{
	/// <summary>
	/// Round of the lock-picking game (game "1").
	/// </summary>
	public class LockGameManager : MonoBehaviour
	{
		public bool gameIsStarted;

		public void Awake()
		{
			gameIsStarted = true;
		}

		public void SetCurrentLevel(int level)
		{
		}

		public void LevelCleared()
		{
		}
	}
}
