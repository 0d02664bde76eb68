using UnityEngine;

/// <summary>
/// Click handler of the left and right answer buttons of a two-way choice.
/// </summary>
public class OptionButtonClick : MonoBehaviour
{
	/// <summary>
	/// Set once the answer is taken, so a second press of the same choice does nothing.
	/// </summary>
	public bool isClicked;
}
