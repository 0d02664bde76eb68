using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Canvas of the spell battle (game "2"): the level arrows and the start of a level.
/// </summary>
public class CanvasManager : Singleton<CanvasManager>
{
	public Button buttonLastLevel;
	public Button buttonNextLevel;

	public void SetButtons()
	{
	}

	public void PlayLevel(int level, bool restart)
	{
	}

	public void AnimationCameraSuccess()
	{
	}
}
