using UnityEngine;
using UnityEngine.UI;

namespace ObraNor
{
	/// <summary>
	/// Buttons and texts of the lucky-wheel panel.
	/// </summary>
	public class SpinUIManager : MonoBehaviour
	{
		public Text spinsText;

		public void Awake()
		{
		}

		public void SpinCompleted()
		{
		}

		public void CheckSpinButton()
		{
		}
	}
}
