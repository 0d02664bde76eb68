using UnityEngine;

namespace TalroDor.BallX
{
	/// <summary>
	/// Pickup of the dodge game that adds a ball from the next turn on.
	/// </summary>
	public class AddBall : MonoBehaviour
	{
		public delegate void CollisionHandler(AddBall sender);

		public event CollisionHandler OnCollision;

		public void Collect()
		{
			// Taken already: it goes at the end of the frame.
			if (!enabled)
				return;
			enabled = false;

			if (OnCollision != null)
				OnCollision(this);
			Destroy(gameObject);
		}
	}
}
