using UnityEngine;

namespace TalroDor.BallX
{
	/// <summary>
	/// A brick of the dodge game, with the number of hits it still takes.
	/// </summary>
	public class Cell : MonoBehaviour, IHitableByBall
	{
		public event OnDestroyedEventHandler OnDestroyedByBall;

		public int _count;

		public void SetCount(int count)
		{
			_count = count;
		}

		public void SetColors(Color[] colors, int maxCount)
		{
		}
	}
}
