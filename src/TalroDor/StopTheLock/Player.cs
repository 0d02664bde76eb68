using UnityEngine;

namespace TalroDor.StopTheLock
{
	/// <summary>
	/// The pick of the lock-picking game.
	/// </summary>
	public class Player : MonoBehaviour
	{
		/// <summary>
		/// True while the round waits for its first tap.
		/// </summary>
		public bool firstMove;
	}
}
