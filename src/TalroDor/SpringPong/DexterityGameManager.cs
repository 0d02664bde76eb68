using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.SpringPong
{
	/// <summary>
	/// Round of the dexterity game (game "3"). A tap starts the round; the ball then drops again
	/// and again, and a tap must bounce it back just before it lands. Level n needs n + 2 bounces;
	/// a tap while the ball is high, or a ball that lands, ends the round.
	/// </summary>
	public class DexterityGameManager : MonoBehaviour
	{
		/// <summary>
		/// Shown while no round runs; hidden means a round is running.
		/// </summary>
		public GameObject buttonStart;
		public int point;
		public Text textScore;
		public int dexterityLevel;

		[SerializeField] private Text textLevel;
		[SerializeField] private Text textCue;
		[SerializeField] private ParticleExplosionLogic explosion;

		// Height of the ball, from 1 (top) to 0 (the ground), below which a tap bounces it.
		private const float bounceHeight = 0.15f;

		private float ball;

		private void OnEnable()
		{
			InputTouch.OnTouchScreen += OnTouchScreen;
			point = 0;
			textScore.text = point.ToString();
			buttonStart.SetActive(true);
			ShowRound(string.Empty);
		}

		private void OnDisable()
		{
			InputTouch.OnTouchScreen -= OnTouchScreen;
		}

		private bool Running
		{
			get { return !buttonStart.activeSelf; }
		}

		// The ball drops faster at higher levels: a drop takes 1.2 s at level 1.
		private float DropTime
		{
			get
			{
				float time = Mathf.Min(1.2f, 1.25f - 0.05f * dexterityLevel);
				return time < 0.5f ? 0.5f : time;
			}
		}

		private void Update()
		{
			if (!Running || GM.gm.shopm.SHOP_OPEN || GM.gm.cm.REWARD_OPEN || GM.gm.cm._currentHearths <= 0)
				return;

			ball -= Time.deltaTime / DropTime;
			if (ball < 0)
				DOGameOver();
			else
				ShowRound(ball <= bounceHeight ? "TAP!" : string.Empty);
		}

		private void OnTouchScreen(Vector2 position)
		{
			if (GM.gm.sm.panelLevelCleared.activeInHierarchy)
				return;

			if (!Running)
			{
				point = 0;
				textScore.text = point.ToString();
				ball = 1;
				buttonStart.SetActive(false);
				ShowRound(string.Empty);
				return;
			}

			if (ball > bounceHeight)
			{
				DOGameOver();
				return;
			}

			point++;
			textScore.text = point.ToString();
			ball = 1;
			if (point == dexterityLevel + 2)
				Cleared();
			else
				ShowRound(string.Empty);
		}

		/// <summary>
		/// Ends the round. A round that ends without being cleared costs a potion above level 5
		/// (the saved level in practice, the story's level in the story); a score reading
		/// "COMPLETED" was cleared.
		/// </summary>
		public void DOGameOver()
		{
			bool lost = Running && textScore.text != "COMPLETED" && !GM.gm.sm.panelLevelCleared.activeInHierarchy;
			buttonStart.SetActive(true);
			if (!lost)
				return;

			ShowRound("GAME OVER");
			if ((PlayerPrefs.GetInt("CURRENT_LEVEL_GAME3", 1) > 5 && !GM.gm.mgm.miniGameFromStory) || (dexterityLevel > 5 && GM.gm.mgm.miniGameFromStory))
			{
				GM.gm.cm._addHearths = -1;
				GM.gm.cm.AddHearths();
				GM.gm.dexterityGamePanel.GetComponent<Animator>().SetTrigger("PotionLost");
				GM.gm.shopm.CheckIfPlayerIsOutOfPotions();
				GM.gm.mgm.textPotionsGame3.text = GM.gm.cm._currentHearths.ToString();
			}
		}

		/// <summary>
		/// Enough bounces: the level-cleared panel in the story; in practice the next level.
		/// </summary>
		private void Cleared()
		{
			textScore.text = "COMPLETED";
			Instantiate(explosion).DoDexGame();
			DOGameOver();
			if (GM.gm.tm.gameView)
			{
				GM.gm.mgm.ShowLevelCleared();
			}
			else
			{
				if (GM.gm.tm.soundFXOn)
				{
					GM.gm.audioSuccess.Play();
				}
				LevelUp();

				GM.gm.shopm.GetComponent<UnityAds>().CountVideoInSkillMode();
			}
		}

		/// <summary>
		/// Moves on to the next level, saved in CURRENT_LEVEL_GAME3 with its reward when it is new;
		/// the next tap starts its round.
		/// </summary>
		public void LevelUp()
		{
			dexterityLevel++;
			GM.gm.mgm.miniGameLevel = dexterityLevel.ToString();
			ShowRound(string.Empty);
			if (PlayerPrefs.GetInt("CURRENT_LEVEL_GAME3", 1) < dexterityLevel)
			{
				PlayerPrefs.SetInt("CURRENT_LEVEL_GAME3", dexterityLevel);
				PlayerPrefs.Save();
				GM.gm.mgm.miniGameNumber = "3";
				GM.gm.cm.ShowLevelUpReward();
			}
		}

		private void ShowRound(string cue)
		{
			textLevel.text = "LEVEL " + dexterityLevel;
			textCue.text = cue;
		}
	}
}
