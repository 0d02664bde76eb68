using UnityEngine;

namespace TalroDor.BallX
{
	/// <summary>
	/// Pickup of the dodge game that gives a gem.
	/// </summary>
	public class AddCoin : MonoBehaviour
	{
		public delegate void CollisionHandler(AddCoin sender);

		public event CollisionHandler OnCollision;
	}
}
