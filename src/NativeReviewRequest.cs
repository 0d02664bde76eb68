using UnityEngine;

/// <summary>
/// Review request popup.
/// </summary>

public class NativeReviewRequest
{
	public NativeReviewRequest ()
	{
	}

	/// <summary>
	/// A call has no effect.
	/// </summary>
	public static void RequestReview()
	{
	}
}
