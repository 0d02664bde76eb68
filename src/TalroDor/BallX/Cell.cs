using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.BallX
{
	/// <summary>
	/// A brick of the dodge game, with the number of hits it still takes. Each brick holds a gem:
	/// the ball that breaks it collects it.
	/// </summary>
	public class Cell : MonoBehaviour, IHitableByBall
	{
		public event OnDestroyedEventHandler OnDestroyedByBall;

		public int _count;

		[SerializeField] private Text label;

		public void SetCount(int count)
		{
			_count = count;
			label.gameObject.name = gameObject.name;
			label.text = count.ToString();
		}

		/// <summary>
		/// Tints the brick by its count: one colour for every colorStep hits.
		/// </summary>
		public void SetColors(Color[] colors, int colorStep)
		{
			int index = _count / colorStep;
			label.color = colors[index < colors.Length ? index : colors.Length - 1];
		}

		public void Hit()
		{
			// Broken already: it goes at the end of the frame.
			if (_count <= 0)
				return;

			SetCount(_count - 1);
			if (_count > 0)
				return;

			if (OnDestroyedByBall != null)
				OnDestroyedByBall(this);
			GM.gm.dodgeGameManager.MinusOneGem();
			Destroy(gameObject);
		}
	}
}
