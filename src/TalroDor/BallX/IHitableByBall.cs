namespace TalroDor.BallX
{
	/// <summary>
	/// Something a ball of the dodge game hits.
	/// </summary>
	public interface IHitableByBall
	{
	}

	public delegate void OnDestroyedEventHandler(IHitableByBall sender);
}
