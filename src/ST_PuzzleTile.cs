using UnityEngine;

/// <summary>
/// One tile of the sliding puzzle (game "4").
/// </summary>
public class ST_PuzzleTile : MonoBehaviour
{
	public Vector3 TargetPosition;
	public Vector2 GridLocation;
	public Vector2 ArrayLocation;
	public bool Active = true;
	public bool CorrectLocation;

	public void LaunchPositionCoroutine(Vector3 newPosition)
	{
	}

	public void ExecuteAdditionalMove()
	{
	}
}
