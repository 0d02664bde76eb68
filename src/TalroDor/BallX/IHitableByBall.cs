namespace TalroDor.BallX
{
	/// <summary>
	/// Something a ball of the dodge game breaks by hitting it.
	/// </summary>
	public interface IHitableByBall
	{
		void Hit();
	}

	public delegate void OnDestroyedEventHandler(IHitableByBall sender);
}
