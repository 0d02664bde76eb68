using UnityEngine;

namespace TalroDor.BallX
{
	/// <summary>
	/// Pickup of the dodge game that adds a ball.
	/// </summary>
	public class AddBall : MonoBehaviour
	{
		public delegate void CollisionHandler(AddBall sender);

		public event CollisionHandler OnCollision;
	}
}
