using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.BallX
{
	/// <summary>
	/// The shooter of the dodge game. At the start of a turn a tap aims: the balls fly one after
	/// another toward the tapped point, bounce off the sides and the top, break bricks and take the
	/// pickups they touch, and the turn ends when every ball has come back down.
	/// </summary>
	public class Player : MonoBehaviour
	{
		public float Speed;
		public float SpawnFrequency;
		public float BallScale;
		public Rect ScreenRect;

		public event Action TurnEnded;

		[SerializeField] private Text textBalls;

		// Moves a frame is cut into, so a ball can't pass through a brick.
		private const int steps = 4;

		private readonly List<Vector3> balls = new List<Vector3>();
		private readonly List<Vector3> velocities = new List<Vector3>();
		private int ballCount;
		private int ballsToShoot;
		private float shootTimer;
		private bool aiming;
		private bool shooting;
		private Vector3 aim;
		// The lowest an aim may point, so that a ball always climbs.
		private float lowestAim;

		private void OnEnable()
		{
			InputTouch.OnTouchScreen += OnTouchScreen;
		}

		private void OnDisable()
		{
			InputTouch.OnTouchScreen -= OnTouchScreen;
		}

		/// <summary>
		/// The aim line is drawn one ball apart; its lowest slope keeps a shot climbing by a ball
		/// across the screen.
		/// </summary>
		public void SetUpTrajectoryDots()
		{
			lowestAim = BallScale / ScreenRect.width;
		}

		/// <summary>
		/// One ball, for a new game.
		/// </summary>
		public void SetUpBalls()
		{
			ballCount = 1;
			balls.Clear();
			velocities.Clear();
			ballsToShoot = 0;
			aiming = false;
			shooting = false;
			textBalls.text = "x" + ballCount;
		}

		public void AddBall()
		{
			ballCount++;
			textBalls.text = "x" + ballCount;
		}

		public void StartTurn()
		{
			aiming = true;
			textBalls.text = "x" + ballCount + " AIM";
		}

		private void OnTouchScreen(Vector2 position)
		{
			if (!aiming)
				return;

			// The tap's place in the world the dodge camera shows.
			Vector3 target = new Vector3(ScreenRect.xMin + position.x / Screen.width * ScreenRect.width, ScreenRect.yMin + position.y / Screen.height * ScreenRect.height, 0);
			aim = target - transform.position;
			float length = (float)Math.Sqrt(aim.x * aim.x + aim.y * aim.y);
			aim = length > 0 ? aim / length : Vector3.up;
			if (aim.y < lowestAim)
				aim = new Vector3(aim.x, lowestAim, 0);

			aiming = false;
			shooting = true;
			ballsToShoot = ballCount;
			shootTimer = 0;
			textBalls.text = "x" + ballCount;
		}

		private void Update()
		{
			if (ballsToShoot > 0)
			{
				shootTimer -= Time.deltaTime;
				if (shootTimer <= 0)
				{
					balls.Add(transform.position);
					velocities.Add(aim * Speed);
					ballsToShoot--;
					shootTimer = SpawnFrequency;
				}
			}

			for (int i = balls.Count - 1; i >= 0; i--)
			{
				for (int s = 0; s < steps; s++)
				{
					if (!MoveBall(i, Time.deltaTime / steps))
					{
						balls.RemoveAt(i);
						velocities.RemoveAt(i);
						break;
					}
				}
			}

			if (shooting && balls.Count == 0 && ballsToShoot == 0)
			{
				shooting = false;
				if (TurnEnded != null)
					TurnEnded();
			}
		}

		/// <summary>
		/// Moves a ball; false once it has come back below the shooter.
		/// </summary>
		private bool MoveBall(int i, float time)
		{
			Vector3 p = balls[i] + velocities[i] * time;
			Vector3 v = velocities[i];
			float radius = BallScale * 0.15f;

			if (p.x - radius < ScreenRect.xMin || p.x + radius > ScreenRect.xMax)
				v = new Vector3(-v.x, v.y, 0);
			if (p.y + radius > ScreenRect.yMax)
				v = new Vector3(v.x, -v.y, 0);

			foreach (UnityEngine.Object found in FindObjectsOfType(typeof(Cell)))
			{
				Cell cell = (Cell)found;
				if (!Touches(cell.transform, p, radius))
					continue;
				// Bounces off the side the ball came through.
				Vector3 c = cell.transform.position;
				if (Mathf.Abs(p.x - c.x) > Mathf.Abs(p.y - c.y))
					v = new Vector3(-v.x, v.y, 0);
				else
					v = new Vector3(v.x, -v.y, 0);
				p = balls[i];
				((IHitableByBall)cell).Hit();
				break;
			}

			foreach (UnityEngine.Object found in FindObjectsOfType(typeof(AddBall)))
				if (Touches(((AddBall)found).transform, p, radius))
					((AddBall)found).Collect();
			foreach (UnityEngine.Object found in FindObjectsOfType(typeof(AddCoin)))
				if (Touches(((AddCoin)found).transform, p, radius))
					((AddCoin)found).Collect();

			balls[i] = p;
			velocities[i] = v;
			return p.y >= transform.position.y || v.y > 0;
		}

		private static bool Touches(Transform pickup, Vector3 p, float radius)
		{
			float half = pickup.localScale.x / 2 + radius;
			return Mathf.Abs(p.x - pickup.position.x) < half && Mathf.Abs(p.y - pickup.position.y) < half;
		}
	}
}
