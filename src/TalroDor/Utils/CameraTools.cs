using UnityEngine;

namespace TalroDor.Utils
{
	/// <summary>
	/// Measures the view of the dodge game's camera.
	/// </summary>
	public static class CameraTools
	{
		/// <summary>
		/// The world rectangle the "DodgeCamera" sees.
		/// </summary>
		public static Rect GetScreenRect()
		{
			Camera camera = GameObject.FindGameObjectWithTag("DodgeCamera").GetComponent<Camera>();
			float height = 2f * camera.orthographicSize;
			float width = height * camera.aspect;
			Vector3 centre = camera.transform.position;
			return new Rect(centre.x - width / 2, centre.y - height / 2, width, height);
		}
	}
}
