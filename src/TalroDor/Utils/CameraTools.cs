using UnityEngine;

namespace TalroDor.Utils
{
	/// <summary>
	/// Measures the view of the dodge game's camera.
	/// </summary>
	public static class CameraTools
	{
		public static Rect GetScreenRect()
		{
			return new Rect();
		}

		public static void DOMove(this Transform t, Vector3 from, Vector3 to, float seconds)
		{
		}
	}
}
