using System;
using UnityEngine;

namespace TalroDor.BallX
{
	/// <summary>
	/// The shooter of the dodge game.
	/// </summary>
	public class Player : MonoBehaviour
	{
		public float Speed;
		public float SpawnFrequency;
		public float BallScale;
		public Rect ScreenRect;

		public event Action TurnEnded;

		public void SetUpTrajectoryDots()
		{
		}

		public void SetUpBalls()
		{
		}

		public void AddBall()
		{
		}

		public void StartTurn()
		{
		}
	}
}
