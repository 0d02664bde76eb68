using UnityEngine;

namespace ObraNor
{
	/// <summary>
	/// The lucky wheel.
	/// </summary>
	public class SpinWheel : MonoBehaviour
	{
		public static SpinWheel Instance;

		public void Start()
		{
			Instance = this;
		}

		public void HitStart(SpriteRenderer pin)
		{
		}

		public void HitEnd(SpriteRenderer pin)
		{
		}
	}
}
