using System.Collections;
using UnityEngine;

namespace TalroDor.Utils
{
	/// <summary>
	/// Moves of the dodge game's objects.
	/// </summary>
	public static class TransformExtensions
	{
		/// <summary>
		/// Moves the transform from one place to another over the given time, run by the script on
		/// its object.
		/// </summary>
		public static void DOMove(this Transform t, Vector3 from, Vector3 to, float seconds)
		{
			t.GetComponent<MonoBehaviour>().StartCoroutine(Move(t, from, to, seconds));
		}

		private static IEnumerator Move(Transform t, Vector3 from, Vector3 to, float seconds)
		{
			for (float time = Time.deltaTime; time < seconds; time += Time.deltaTime)
			{
				t.position = from + (to - from) * (time / seconds);
				yield return null;
			}
			t.position = to;
		}
	}
}
