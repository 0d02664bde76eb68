using System.Collections;
using UnityEngine;

/// <summary>
/// One tile of the sliding puzzle (game "4"). The board fills the screen's width from 100 px
/// above its bottom, one square a tile; a tap on a tile next to the empty slot slides it there.
/// </summary>
public class ST_PuzzleTile : MonoBehaviour
{
	public Vector3 TargetPosition;
	public Vector2 GridLocation;
	public Vector2 ArrayLocation;
	/// <summary>
	/// False for the tile that is the empty slot.
	/// </summary>
	public bool Active = true;
	/// <summary>
	/// True once the tile has come to rest where it belongs.
	/// </summary>
	public bool CorrectLocation;

	private const float boardBottom = 100f;
	private const float slideTime = 0.1f;

	private void OnEnable()
	{
		InputTouch.OnTouchScreen += OnTouchScreen;
	}

	private void OnDisable()
	{
		InputTouch.OnTouchScreen -= OnTouchScreen;
	}

	private void OnTouchScreen(Vector2 position)
	{
		ST_PuzzleDisplay board = GM.gm.puzzleGameManager;
		float square = Screen.width / (float)board.Width;
		if (position.y < boardBottom || (int)(position.x / square) != (int)GridLocation.x || (int)((position.y - boardBottom) / square) != (int)GridLocation.y)
			return;

		LaunchPositionCoroutine(board.GetTargetLocation(this));
	}

	/// <summary>
	/// Slides the tile to its new place; on arrival it knows whether it is where it belongs, and the
	/// empty slot hides itself.
	/// </summary>
	public void LaunchPositionCoroutine(Vector3 newPosition)
	{
		TargetPosition = newPosition;
		StopAllCoroutines();
		StartCoroutine(Slide());
	}

	private IEnumerator Slide()
	{
		Vector3 start = transform.localPosition;
		for (float t = Time.deltaTime; t < slideTime; t += Time.deltaTime)
		{
			transform.localPosition = start + (TargetPosition - start) * (t / slideTime);
			yield return null;
		}
		transform.localPosition = TargetPosition;

		CorrectLocation = ArrayLocation == GridLocation;
		GetComponent<Renderer>().enabled = Active;
	}

	/// <summary>
	/// A shuffle move: slides the tile into the empty slot if it is next to it.
	/// </summary>
	public void ExecuteAdditionalMove()
	{
		LaunchPositionCoroutine(GM.gm.puzzleGameManager.GetTargetLocation(this));
	}
}
