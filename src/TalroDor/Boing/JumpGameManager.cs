using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.Boing
{
	/// <summary>
	/// Run of the jump (agility) game (game "5"). The first tap starts the run; gaps come at a
	/// steady pace, and a tap must jump each one as it comes. Level n has n + 2 gaps; a jump too
	/// early, or a gap not jumped, is a fall.
	/// </summary>
	public class JumpGameManager : MonoBehaviour
	{
		public bool isGameOver;
		public bool gameIsStarted;
		/// <summary>
		/// Shown after a fall; it starts the run again (RestartGame).
		/// </summary>
		public GameObject buttonStart;
		public int jumpLevel;

		[SerializeField] private Text textLevel;
		[SerializeField] private Text textGaps;
		[SerializeField] private Text textCue;

		// Metres of slack either side of a gap, and between one gap and the next.
		private const float gapWindow = 0.6f;
		private const float gapSpacing = 6f;

		private int gapsLeft;
		private float distance;
		private float nextGap;

		private void OnEnable()
		{
			InputTouch.OnTouchScreen += OnTouchScreen;
		}

		private void OnDisable()
		{
			InputTouch.OnTouchScreen -= OnTouchScreen;
		}

		/// <summary>
		/// Sets up a new run at jumpLevel, waiting for the first tap.
		/// </summary>
		public void RestartGame()
		{
			isGameOver = false;
			gameIsStarted = false;
			buttonStart.SetActive(false);
			gapsLeft = jumpLevel + 2;
			distance = 0;
			nextGap = gapSpacing;
			ShowRun(string.Empty);
		}

		// The runner goes faster at higher levels.
		private float Speed
		{
			get { return Mathf.Min(4f + 0.2f * jumpLevel, 20f); }
		}

		private void Update()
		{
			if (!gameIsStarted || isGameOver || GM.gm.shopm.SHOP_OPEN || GM.gm.cm.REWARD_OPEN || GM.gm.cm._currentHearths <= 0)
				return;

			distance += Speed * Time.deltaTime;
			if (distance > nextGap + gapWindow)
				Fall();
			else
				ShowRun(distance >= nextGap - gapWindow ? "JUMP!" : string.Empty);
		}

		private void OnTouchScreen(Vector2 position)
		{
			if (isGameOver)
				return;

			if (!gameIsStarted)
			{
				gameIsStarted = true;
				return;
			}

			if (distance < nextGap - gapWindow)
			{
				Fall();
				return;
			}

			gapsLeft--;
			nextGap += gapSpacing;
			if (gapsLeft == 0)
				Cleared();
			else
				ShowRun(string.Empty);
		}

		/// <summary>
		/// A fall ends the run. It costs a potion above level 5 (the saved level in practice, the
		/// story's level in the story).
		/// </summary>
		private void Fall()
		{
			isGameOver = true;
			ShowRun("FELL");
			if ((PlayerPrefs.GetInt("CURRENT_LEVEL_GAME5", 1) > 5 && !GM.gm.mgm.miniGameFromStory) || (jumpLevel > 5 && GM.gm.mgm.miniGameFromStory))
			{
				GM.gm.cm._addHearths = -1;
				GM.gm.cm.AddHearths();
				GM.gm.jumpGamePanel.GetComponent<Animator>().SetTrigger("PotionLost");
				GM.gm.shopm.CheckIfPlayerIsOutOfPotions();
				GM.gm.mgm.textPotionsGame5.text = GM.gm.cm._currentHearths.ToString();
			}
			buttonStart.SetActive(true);
		}

		/// <summary>
		/// The last gap is behind: the level-cleared panel in the story; in practice the next level
		/// and a new run.
		/// </summary>
		private void Cleared()
		{
			isGameOver = true;
			ShowRun("CLEARED");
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
				RestartGame();

				GM.gm.shopm.GetComponent<UnityAds>().CountVideoInSkillMode();
			}
		}

		/// <summary>
		/// Moves on to the next level, saved in CURRENT_LEVEL_GAME5 with its reward when it is new.
		/// </summary>
		public void LevelUp()
		{
			jumpLevel++;
			GM.gm.mgm.miniGameLevel = jumpLevel.ToString();
			if (PlayerPrefs.GetInt("CURRENT_LEVEL_GAME5", 1) < jumpLevel)
			{
				PlayerPrefs.SetInt("CURRENT_LEVEL_GAME5", jumpLevel);
				PlayerPrefs.Save();
				GM.gm.mgm.miniGameNumber = "5";
				GM.gm.cm.ShowLevelUpReward();
			}
		}

		private void ShowRun(string cue)
		{
			textLevel.text = "LEVEL " + jumpLevel;
			textGaps.text = gapsLeft.ToString();
			textCue.text = cue;
		}
	}
}
