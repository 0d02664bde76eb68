using UnityEngine;

namespace ObraNor
{
	/// <summary>
	/// The lucky wheel. Its segments carry pins round the wheel's centre; as a pin passes the
	/// pointer, their contact lights the segment (PointCollider). A spin starts fast and slows to a
	/// stop, and the segment under the pointer gives its prize: currency "1" gems, "2" potions,
	/// "3" the item whose id is the value, anything else spins.
	/// </summary>
	public class SpinWheel : MonoBehaviour
	{
		public static SpinWheel Instance;

		[SerializeField] private PointCollider[] pins;
		[SerializeField] private string[] prizeCurrencies;
		[SerializeField] private int[] prizeValues;
		[SerializeField] private AudioSource tick;
		[SerializeField] private float radius = 2f;
		// Degrees a second the wheel loses each second.
		[SerializeField] private float slowing = 180f;

		private float angle;
		private float speed;

		/// <summary>
		/// Sets the wheel still, its pins in place and unlit; it runs again on every panel open.
		/// </summary>
		public void Start()
		{
			Instance = this;
			speed = 0;
			PlacePins();
			foreach (PointCollider pin in pins)
				pin.GetComponent<SpriteRenderer>().color = Color.white;
		}

		/// <summary>
		/// Sets the wheel turning; it stops a few turns later.
		/// </summary>
		public void Spin()
		{
			speed = Random.Range(720f, 1080f);
		}

		public bool Spinning
		{
			get { return speed > 0; }
		}

		private void Update()
		{
			if (speed <= 0)
				return;

			angle = (angle + speed * Time.deltaTime) % 360f;
			speed -= slowing * Time.deltaTime;
			PlacePins();
			if (speed <= 0)
			{
				speed = 0;
				GivePrize();
			}
		}

		private void PlacePins()
		{
			for (int i = 0; i < pins.Length; i++)
			{
				float radians = (angle + i * 360f / pins.Length) * Mathf.PI / 180f;
				pins[i].transform.localPosition = new Vector3(radius * Mathf.Cos(radians), radius * Mathf.Sin(radians), 0);
			}
		}

		public void HitStart(SpriteRenderer pin)
		{
			pin.color = new Color(1f, 0.85f, 0.3f);
			if (GM.gm.tm.soundFXOn)
			{
				tick.Play();
			}
		}

		public void HitEnd(SpriteRenderer pin)
		{
			pin.color = Color.white;
		}

		/// <summary>
		/// The segment whose pin is nearest the pointer, at the top of the wheel, wins.
		/// </summary>
		private void GivePrize()
		{
			float step = 360f / pins.Length;
			int segment = ((int)Mathf.Round((90f - angle) / step) % pins.Length + pins.Length) % pins.Length;
			GM.gm.rewardCurrency = prizeCurrencies[segment];
			GM.gm.rewardValue = prizeValues[segment].ToString();
			GM.gm.cm.AddReward();
			GM.gm._SpinUIManager.SpinCompleted();
		}
	}
}
