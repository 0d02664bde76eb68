using UnityEngine;

namespace TalroDor.BallX
{
	/// <summary>
	/// Pickup of the dodge game that is a gem.
	/// </summary>
	public class AddCoin : MonoBehaviour
	{
		public delegate void CollisionHandler(AddCoin sender);

		public event CollisionHandler OnCollision;

		public void Collect()
		{
			// Taken already: it goes at the end of the frame.
			if (!enabled)
				return;
			enabled = false;

			if (OnCollision != null)
				OnCollision(this);
			GM.gm.dodgeGameManager.MinusOneGem();
			Destroy(gameObject);
		}
	}
}
