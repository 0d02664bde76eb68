using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.StopTheLock
{
	/// <summary>
	/// Round of the lock-picking game (game "1"). The pick turns round the lock once the first tap
	/// sets it going; each following tap must catch the pick over the next notch. Level n has n + 2
	/// notches; a tap off the notch, or a notch let pass, loses the round.
	/// </summary>
	public class LockGameManager : MonoBehaviour
	{
		/// <summary>
		/// True while the lock is idle or in play, so it can be closed; false during the
		/// level-cleared sequence.
		/// </summary>
		public bool gameIsStarted;

		[SerializeField] private Text textLevel;
		[SerializeField] private Text textNotches;
		[SerializeField] private Text textCue;

		// Degrees of slack either side of a notch, and between one notch and the next.
		private const float notchWindow = 15f;
		private const float notchSpacing = 120f;

		private int level = 1;
		private int notchesLeft;
		private float pickAngle;
		private float notchAngle;

		/// <summary>
		/// Resets the round; called on every open as well as when the lock first wakes.
		/// </summary>
		public void Awake()
		{
			gameIsStarted = true;
			ResetRound();
		}

		private void OnEnable()
		{
			InputTouch.OnTouchScreen += OnTouchScreen;
		}

		private void OnDisable()
		{
			InputTouch.OnTouchScreen -= OnTouchScreen;
		}

		public void SetCurrentLevel(int currentLevel)
		{
			level = currentLevel;
			ResetRound();
		}

		private void ResetRound()
		{
			notchesLeft = level + 2;
			pickAngle = 0;
			notchAngle = notchSpacing;
			GM.gm.lockGamePlayer.firstMove = true;
			ShowRound(string.Empty);
		}

		// The pick turns faster at higher levels.
		private float Speed
		{
			get { return Mathf.Min(80f + 4f * level, 360f); }
		}

		private bool Turning
		{
			get
			{
				return gameIsStarted && !GM.gm.lockGamePlayer.firstMove && !GM.gm.shopm.SHOP_OPEN && !GM.gm.cm.REWARD_OPEN && GM.gm.cm._currentHearths > 0;
			}
		}

		private void Update()
		{
			if (!Turning)
				return;

			pickAngle += Speed * Time.deltaTime;
			if (pickAngle > notchAngle + notchWindow)
				Missed();
			else
				ShowRound(pickAngle >= notchAngle - notchWindow ? "TAP!" : string.Empty);
		}

		private void OnTouchScreen(Vector2 position)
		{
			if (!gameIsStarted)
				return;

			// The first tap only sets the pick turning.
			if (GM.gm.lockGamePlayer.firstMove)
			{
				GM.gm.lockGamePlayer.firstMove = false;
				return;
			}

			if (pickAngle < notchAngle - notchWindow)
			{
				Missed();
				return;
			}

			notchesLeft--;
			notchAngle = pickAngle + notchSpacing;
			if (notchesLeft == 0)
				LevelCleared();
			else
				ShowRound(string.Empty);
		}

		/// <summary>
		/// A lost round costs a potion above level 5 (the saved level in practice, the story's level
		/// in the story), then the lock waits for a new first tap.
		/// </summary>
		private void Missed()
		{
			if ((PlayerPrefs.GetInt("MAX_LEVEL_GAME1", 1) > 5 && !GM.gm.mgm.miniGameFromStory) || (level > 5 && GM.gm.mgm.miniGameFromStory))
			{
				GM.gm.cm._addHearths = -1;
				GM.gm.cm.AddHearths();
				GM.gm.sm.gameLockPickAnimator.SetTrigger("PotionLost");
				GM.gm.shopm.CheckIfPlayerIsOutOfPotions();
				GM.gm.mgm.textPotionsGame1.text = GM.gm.cm._currentHearths.ToString();
			}
			ResetRound();
			ShowRound("MISSED");
		}

		/// <summary>
		/// The lock is open: the level-cleared panel in the story; in practice the next level, saved
		/// in MAX_LEVEL_GAME1 with its reward when it is new. gameIsStarted comes back once the lock has
		/// shut again.
		/// </summary>
		public void LevelCleared()
		{
			gameIsStarted = false;
			ShowRound("UNLOCKED");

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
				level++;
				GM.gm.mgm.miniGameLevel = level.ToString();
				if (PlayerPrefs.GetInt("MAX_LEVEL_GAME1", 1) < level)
				{
					PlayerPrefs.SetInt("MAX_LEVEL_GAME1", level);
					PlayerPrefs.Save();
					GM.gm.mgm.miniGameNumber = "1";
					GM.gm.cm.ShowLevelUpReward();
				}

				GM.gm.shopm.GetComponent<UnityAds>().CountVideoInSkillMode();
			}
			StartCoroutine(ShutLock());
		}

		private System.Collections.IEnumerator ShutLock()
		{
			yield return new WaitForSeconds(1f);
			gameIsStarted = true;
			ResetRound();
		}

		private void ShowRound(string cue)
		{
			textLevel.text = "LEVEL " + level;
			textNotches.text = notchesLeft.ToString();
			textCue.text = cue;
		}
	}
}
