using UnityEngine;

namespace TalroDor.UI
{
	/// <summary>
	/// Interface of the dexterity game's screen.
	/// </summary>
	public class UIController : MonoBehaviour
	{
	}
}
