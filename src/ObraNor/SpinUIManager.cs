using UnityEngine;
using UnityEngine.UI;

namespace ObraNor
{
	/// <summary>
	/// Buttons and texts of the lucky-wheel panel: the spins left and the spin button, which works
	/// only while spins are left and the wheel stands still. A spin costs one.
	/// </summary>
	public class SpinUIManager : MonoBehaviour
	{
		public Text spinsText;

		[SerializeField] private Button spinButton;

		/// <summary>
		/// Shows the spins left; it runs again on every panel open.
		/// </summary>
		public void Awake()
		{
			GM.gm.cm.CheckCurrentSpins();
			spinsText.text = GM.gm.cm._currentSpins.ToString();
		}

		/// <summary>
		/// Makes the panel ready for the next spin.
		/// </summary>
		public void SpinCompleted()
		{
			GM.gm.sm.SetSpinsOnAllPanels();
			CheckSpinButton();
		}

		public void CheckSpinButton()
		{
			GM.gm.cm.CheckCurrentSpins();
			spinButton.interactable = GM.gm.cm._currentSpins > 0 && !GM.gm._SpinWheel.Spinning;
		}

		public void OnSpinButtonClick()
		{
			GM.gm.sm.PlayClickSoundOnClick();
			GM.gm.cm._addSpins = -1;
			GM.gm.cm.AddSpins();
			spinsText.text = GM.gm.cm._currentSpins.ToString();
			GM.gm._SpinWheel.Spin();
			CheckSpinButton();
		}
	}
}
