using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The single story button shown for the name, question, reward, video, mini-game and end-of-story
/// lines. TextBoxManager sets its label; a press acts on the current line's type.
/// </summary>
public class OneOptionButton : MonoBehaviour
{
	public Text textOneOption;
}
