/*
 * Opens, closes, finishes and abandons six mini-games for both story mode and practice mode: lock,
 * spell, dexterity, logic puzzle, agility jump and dodge. Opening a game switches on its camera
 * and canvases and hides the story-side canvases, and closing it reverses that. A story line split
 * on '+' by DecideWhichMiniGame fills the shared string fields miniGameNumber and miniGameLevel,
 * and optionally an enemy avatar and a give-up chapter. Those fields then set the level played,
 * the price of instant completion and the success message. Finishing or giving up writes a flag
 * for the line and the saved line to PlayerPrefs before the text manager is asked for the next
 * line. Puzzle difficulty comes from a 100-entry table keyed by the level string.
 */
using TalroDor.SpringPong;
using DG.Tweening;
using EZ_Pooling;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Other methods in this class also reach the instance through GM.gm.mgm. Most methods read or
/// change state on other managers found under GM.gm: sm, tm, cm and the per-game managers.
/// </summary>
public class MiniGameManager : MonoBehaviour
{
	/// <summary>
	/// Each mini-game except the lock has one camera object. Every open method turns that camera on
	/// together with backgroundOverlay, and every close path turns both off again.
	/// </summary>
	[Header("CAMERAS")]
	public GameObject CameraStory;
	public GameObject backgroundOverlay;
	public GameObject CameraDagger;
	public GameObject CameraDexterity;
	public GameObject CameraPuzzle;
	public GameObject CameraJump;
	public GameObject CameraDodge;
	public Camera _cameraDex;

	/// <summary>
	/// DeactivateStoryModeCanvases hides all five of the canvases below when a game opens. The two
	/// Activate methods turn back on only a subset of them, and map and settings are never among
	/// it.
	/// </summary>
	[Header("CANVASES")]
	public GameObject _canvasStory;
	public GameObject _canvasMap;
	public GameObject _canvasSettings;
	public GameObject _canvasMiniGames;
	public GameObject _canvasFrame;
	/// <summary>
	/// ShowLevelCleared and FailedToCompleteOverlay turn this on. FailedToCompleteOverlayFadeOut
	/// leaves it active and only fires the animator's Out trigger.
	/// </summary>
	public GameObject _CanvasOverlay;

	[Header("TEXT FIELDS")]
	public Text textGame1Level;
	public Text textGame2Level;
	public Text textGame3Level;
	public Text textGame4Level;
	public Text textGame5Level;
	public Text textGame6Level;
	public Text textReqGemGameUpgrade;
	public Text textReqGemGame1;
	public Text textReqGemGame2;
	public Text textReqGemGame3;
	public Text textReqGemGame4;
	public Text textReqGemGame5;
	public Text textReqGemGame6;
	public Text textPotionsGame1;
	public Text textPotionsGame2;
	public Text textPotionsGame3;
	public Text textPotionsGame4;
	public Text textPotionsGame5;
	public Text textPotionsGame6;

	[Header("GAME INSTANCES")]
	public GameObject _dodgeGame;
	public GameObject _jumpGame;
	public GameObject _lockPickGame;
	/// <summary>
	/// OnMiniGameOpenClick fills this with "x" followed by the HEARTHS count; for example, 3 saved
	/// hearts shows "x3".
	/// </summary>
	public Text textNoOfPotions;
	public GameObject _daggerGame;
	/// <summary>
	/// Holds the fifth '+' field of a story line. It is kept only for a spell game (number "2") on
	/// a line with exactly five fields, and is empty in every other case.
	/// </summary>
	public string enemyAvatar;
	public GameObject _dexterityGame;
	public GameObject _puzzleGame;
	/// <summary>
	/// PuzzleArrowLogicNextPrev shows or hides these two arrows. They appear only in practice mode.
	/// </summary>
	public GameObject _puzzleNextLevel;
	public GameObject _puzzlePreviousLevel;
	public int currentPotions;

	[Header("INSTANCES")]
	public Transform newSpeechMiniGame;

	[Header("VARIABLES")]
	public string miniGameNumber;
	/// <summary>
	/// The level as a decimal string. int.Parse is run on it in several places and throws
	/// FormatException if it is not numeric. The open methods index cm.requiredGems with it only
	/// after checking that it parses to a value below 100.
	/// </summary>
	public string miniGameLevel;
	public string miniGameType;
	/// <summary>
	/// Holds the sixth '+' field. OnGiveUpButtonClick moves the story to the text line that equals
	/// '%' followed by this value.
	/// </summary>
	public string miniGameGiveUpChapter;
	/// <summary>
	/// Holds the instant-complete price: the requiredGems entry times 2 in story play and times 1
	/// in practice for spell and puzzle. roundedCost rounds it half up by adding 0.5 and
	/// truncating, so 14.6 shows as 15 and 14.4 as 14.
	/// </summary>
	public float completeCost;
	public int roundedCost;

	[Header("INSTANT COMPLETE BUTTON")]
	public GameObject buttonInstantLock;
	public GameObject buttonInstantSpell;
	public GameObject buttonInstantDex;
	public GameObject buttonInstantPuzz;
	public GameObject buttonInstantJump;
	public GameObject buttonInstantDodge;

	[Header("OPEN UPGRADE BUTTONS")]
	public BuyUpgrade buttonBuyUpg1;
	public BuyUpgrade buttonBuyUpg2;
	public BuyUpgrade buttonBuyUpg3;
	public BuyUpgrade buttonBuyUpg4;
	public BuyUpgrade buttonBuyUpg5;
	public BuyUpgrade buttonBuyUpg6;

	[Header("BOOLS")]
	public bool miniGameFromStory;
	/// <summary>
	/// DecideWhichMiniGame sets this only when the story line has exactly six '+' fields. Each open
	/// method uses it to show or hide that game's give-up button.
	/// </summary>
	public bool showGiveUp;

	[Header("BUTTON GIVE UP")]
	public Button buttonGiveUpLock;
	public Button buttonGiveUpSpell;
	public Button buttonGiveUpDexterity;
	public Button buttonGiveUpPuzzle;
	public Button buttonGiveUpJump;
	public Button buttonGiveUpDodge;

	/// <summary>
	/// True while the failed-to-complete panel is up. FailedToCompleteOverlay sets it, and the
	/// fade-out, restart, puzzle-close, puzzle-complete and puzzle give-up paths clear it.
	/// </summary>
	public bool FAILED_OPEN;
	/// <summary>
	/// Tells CheckIfLockGameFinished how the lock game was left. It is true after the X button and
	/// false after OnMiniGameCompleteStoryModeClick. Only the X case brings the story mini-game
	/// prompt back in game view.
	/// </summary>
	private bool lockClosedwithX;

	[Header("SKILL LEVELS")]
	public int highestG1;
	public int highestG2;
	public int highestG3;
	public int highestG4;
	public int highestG5;
	public int highestG6;

	//PUZZLE
	public int puzzleLvl;

	/// <summary>
	/// Shows the level against the 100-level table; for example, level 12 reads "LEVEL:12/100".
	/// </summary>
	public Text puzzleLevelInGame;

	/// <summary>
	/// Used on the way back to practice. Unlike the game-view variant below, it also turns
	/// _canvasMiniGames back on.
	/// </summary>
	public void ActivateStoryModeCanvasesFromPractice()
	{
		_canvasStory.SetActive(true);
		_canvasMiniGames.SetActive(true);
		_canvasFrame.SetActive(true);
	}

	public void ActivateStoryModeCanvasesFromGameView()
	{
		_canvasStory.SetActive(true);
		_canvasFrame.SetActive(true);
	}

	/// <summary>
	/// Hides every story-side canvas, including map and settings, which neither Activate method
	/// turns back on.
	/// </summary>
	public void DeactivateStoryModeCanvases()
	{
		_canvasStory.SetActive(false);
		_canvasMap.SetActive(false);
		_canvasSettings.SetActive(false);
		_canvasMiniGames.SetActive(false);
		_canvasFrame.SetActive(false);
	}

	/// <summary>
	/// A story mini-game won: the level-cleared panel over the game, with the success sound.
	/// </summary>
	public void ShowLevelCleared()
	{
		_CanvasOverlay.SetActive(true);
		GM.gm.sm.panelLevelCleared.SetActive(true);
		// OnMiniGameCompleteStoryModeClick later checks that panelLevelCleared is active to decide
		// which game to tear down, so the panel has to be on before that button is used.
		GM.gm.sm.canvasOverlayAnimator.SetTrigger("LevelCleared");
		GM.gm.sm.SuccessSoundPlay();
	}

	public void OnMiniGameCloseClick()
	{
		// Acts as the shared tail of most close paths. It lowers the frame cap to 30, after the
		// dodge, lock and dagger open paths raised it to 60. It then either returns the story
		// manager to the game view or reopens the practice panel.
		GM.gm.sm.PlayClickSoundOnClick();


		Application.targetFrameRate = 30;

		// Coroutines on this behaviour are stopped except when miniGameNumber is "1" (the lock).
		if (miniGameNumber != "1")
			StopAllCoroutines();

		// tm.gameView decides where the player goes: back to the story's game view, or to the
		// practice panel with its overlay, level texts and upgrade buttons refreshed.
		if (GM.gm.tm.gameView)
		{
			GM.gm.sm.BackToGameView();
		}
		else
		{
			if (GM.gm.tm.animatorButtons != null)
				StartCoroutine(ShowButtonsFadeOut());
			GM.gm.sm.practiceExpanded = true;
			GM.gm.sm.canvasPracticeAnimator.SetTrigger("PracticeIn");

			GM.gm.sm.TextMiniGameLevel();

			GM.gm.sm.OpenOverlay();

			// All six upgrade buttons are checked again after every practice-mode close, not only
			// the button for the game just played.
			GM.gm.mgm.buttonBuyUpg1.UpgradeCostCheck();
			GM.gm.mgm.buttonBuyUpg2.UpgradeCostCheck();
			GM.gm.mgm.buttonBuyUpg3.UpgradeCostCheck();
			GM.gm.mgm.buttonBuyUpg4.UpgradeCostCheck();
			GM.gm.mgm.buttonBuyUpg5.UpgradeCostCheck();
			GM.gm.mgm.buttonBuyUpg6.UpgradeCostCheck();
		}
	}

	/// <summary>
	/// Waits 0.1 s, then fires FadeOut on the text manager's button animator.
	/// </summary>
	IEnumerator ShowButtonsFadeOut()
	{
		yield return new WaitForSeconds(0.1f);
		GM.gm.tm.animatorButtons.SetTrigger("FadeOut");
	}

	/// <summary>
	/// Public so that CheckIfLockGameFinished can start it. After 0.1 s it fires ShowMiniGame on
	/// the practice expand animator.
	/// </summary>
	public IEnumerator ShowMiniGameAnim()
	{
		yield return new WaitForSeconds(0.1f);
		GM.gm.sm.practiceExpandAnimator.SetTrigger("ShowMiniGame");
	}

	// JUMP GAME
	public void OnJumpGameCloseClick()
	{
		// Ignores the close while the run state is mixed. It returns when the game is started but
		// not over, or over but not started. For example, started true and over false returns at
		// once; both true or both false lets the close go ahead. It then hides the game, restores
		// the canvases and hands off to JumpGameDelayedClose.
		if ((!GM.gm.jumpGameManager.isGameOver && GM.gm.jumpGameManager.gameIsStarted)
				|| (GM.gm.jumpGameManager.isGameOver && !GM.gm.jumpGameManager.gameIsStarted)) return;

		backgroundOverlay.SetActive(false);
		CameraJump.SetActive(false);
		_jumpGame.SetActive(false);

		if (!GM.gm.tm.gameView)
			ActivateStoryModeCanvasesFromPractice();
		else
			ActivateStoryModeCanvasesFromGameView();

		// DOTween.KillAll stops every active tween in the scene, not only the jump game's tweens.
		DOTween.KillAll();
		StartCoroutine(JumpGameDelayedClose());
	}

	/// <summary>
	/// A zero-second wait still suspends the coroutine, so OnMiniGameCloseClick runs after
	/// OnJumpGameCloseClick has returned rather than inside it.
	/// </summary>
	public IEnumerator JumpGameDelayedClose()
	{
		yield return new WaitForSeconds(0f);

		OnMiniGameCloseClick();
	}

	// DODGE GAME
	public void OnDodgeGameCloseClick()
	{
		// Clears the dodge board before the object is hidden. Unlike the jump close, this path
		// calls OnMiniGameCloseClick straight away and kills all tweens afterwards.
		GM.gm.dodgeGameManager.DodgeGameClear();

		backgroundOverlay.SetActive(false);
		CameraDodge.SetActive(false);
		_dodgeGame.SetActive(false);

		if (!GM.gm.tm.gameView)
			ActivateStoryModeCanvasesFromPractice();
		else
			ActivateStoryModeCanvasesFromGameView();

		OnMiniGameCloseClick();
		DOTween.KillAll();
	}

	// LOCK GAME
	public void OnLockGameCloseClick()
	{
		// Does not close the game at once. It marks the close as an X close and starts calling
		// CheckIfLockGameFinished every 0.25 s, beginning 0.25 s from now, until the lock manager
		// reports gameIsStarted.
		lockClosedwithX = true;
		InvokeRepeating("CheckIfLockGameFinished", 0.25f, 0.25f);
	}

	/// <summary>
	/// InvokeRepeating calls this on a timer. Each call does nothing until
	/// lockGameManager.gameIsStarted is true; then it hides the lock, restores the canvases and
	/// stops the polling.
	/// </summary>
	private void CheckIfLockGameFinished()
	{
		if (GM.gm.lockGameManager.gameIsStarted)
		{
			_lockPickGame.SetActive(false);
			backgroundOverlay.SetActive(false);

			if (!GM.gm.tm.gameView)
				ActivateStoryModeCanvasesFromPractice();
			else
				ActivateStoryModeCanvasesFromGameView();


			// In practice this goes through OnMiniGameCloseClick, where the "1" guard keeps this
			// behaviour's coroutines running. In game view it only plays the click sound, plus the
			// prompt steps below.
			if (!GM.gm.tm.gameView)
				OnMiniGameCloseClick();
			else
			{
				GM.gm.sm.PlayClickSoundOnClick();

				// Brings the story mini-game prompt back only for an X close on a MiniGame line.
				// It fades the buttons in, starts ShowMiniGameAnim, stops the typing gif, relabels
				// the button and raises the scroller's bottom offset to 100.
				if (GM.gm.tm.typeOfLine == "MiniGame" && GM.gm.tm.gameView && lockClosedwithX == true)
				{
					GM.gm.tm.animatorButtons.SetTrigger("FadeInMiniGame");
					StartCoroutine(GM.gm.mgm.ShowMiniGameAnim());
					GM.gm.tm.SwitchOffTypingGif();
					GM.gm.mgm.NameTheMiniGameButton();
					// InstantiateSpeechMiniGame puts this offset back to 0 when the next line is
					// not a MiniGame line.
					GM.gm._scroller.offsetMin = new Vector2(GM.gm._scroller.offsetMin.x, 100);
				}
			}

			// CancelInvoke with no argument cancels every pending Invoke on this behaviour, which
			// ends the 0.25 s polling.
			CancelInvoke();
		}
	}

	/// <summary>
	/// Stops the dagger manager's coroutines and runs Kill(true) on its sequence, which completes
	/// the sequence before killing it. Both happen before the object is turned off and the canvases
	/// come back.
	/// </summary>
	public void OnDaggerGameCloseClick()
	{
		backgroundOverlay.SetActive(false);
		CameraDagger.SetActive(false);

		GM.gm.daggerGameManager.StopAllCoroutines();
		GM.gm.daggerGameManager.sequence.Kill(true);

		_daggerGame.SetActive(false);


		if (!GM.gm.tm.gameView)
			ActivateStoryModeCanvasesFromPractice();
		else
			ActivateStoryModeCanvasesFromGameView();

		OnMiniGameCloseClick();
		DOTween.KillAll();
	}

	// DEXTERITY GAME
	public void OnDexterityGameCloseClick()
	{
		backgroundOverlay.SetActive(false);
		CameraDexterity.SetActive(false);

		// An inactive start button means a round is in progress. Setting point to 0 before
		// DOGameOver ends that round with its point count at 0.
		if (GM.gm.dexterityGameManager.buttonStart.activeInHierarchy == false)
		{
			GM.gm.dexterityGameManager.point = 0;
			GM.gm.dexterityGameManager.DOGameOver();
		}

		_dexterityGame.SetActive(false);


		if (!GM.gm.tm.gameView)
			ActivateStoryModeCanvasesFromPractice();
		else
			ActivateStoryModeCanvasesFromGameView();

		OnMiniGameCloseClick();
	}

	//PUZZLE LEVEL
	public void OnPuzzleGameCloseClickPart1()
	{
			// Only clears FAILED_OPEN and passes control to puzzleGameManager.Close. Hiding the
			// game and restoring the canvases is done in OnPuzzleGameCloseClickPart2.
			FAILED_OPEN = false;

		GM.gm.puzzleGameManager.Close();
	}

	/// <summary>
	/// Second half of closing the puzzle: it hides the camera, overlay and board, restores the
	/// canvases and runs OnMiniGameCloseClick.
	/// </summary>
	public void OnPuzzleGameCloseClickPart2()
	{
		backgroundOverlay.SetActive(false);
		CameraPuzzle.SetActive(false);

		_puzzleGame.SetActive(false);

		if (!GM.gm.tm.gameView)
			ActivateStoryModeCanvasesFromPractice();
		else
			ActivateStoryModeCanvasesFromGameView();

		OnMiniGameCloseClick();
	}

	public void OnMiniGameOpenClick()
	{
		// PlayerPrefs.GetInt with no default returns 0 when HEARTHS has never been saved, so this
		// line shows "x0" in that case.
		textNoOfPotions.text = "x" + PlayerPrefs.GetInt("HEARTHS").ToString();

		if (GM.gm.tut.tutorialOn)
			GM.gm.tut.HideTutorialFingers();

	}

	// DODGE GAME
	public void OnDodgeGameOpenFromSkillsClick()
	{
		// Practice entry for dodge. It sets number "6" and seeds the level from MAX_LEVEL_GAME6.
		// When gameView is false, OnDodgeGameOpenClick then replaces that level with
		// CURRENT_LEVEL_GAME6.
		_dodgeGame.SetActive(true);
		miniGameFromStory = false;
		miniGameLevel = PlayerPrefs.GetInt("MAX_LEVEL_GAME6", 1).ToString();
		miniGameNumber = "6";

		OnDodgeGameOpenClick();
	}

	public void OnDodgeGameOpenClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		_dodgeGame.SetActive(true);
		backgroundOverlay.SetActive(true);
		CameraDodge.SetActive(true);
		DeactivateStoryModeCanvases();

		// Copies the gem and heart counts from PlayerPrefs into the dodge game's header, each
		// defaulting to 0.
		GM.gm.sm.textGemsDodgeGame.text = PlayerPrefs.GetInt("GEMS", 0).ToString();
		GM.gm.sm.textHearthsDodgeGame.text = PlayerPrefs.GetInt("HEARTHS", 0).ToString();
		Application.targetFrameRate = 60;

		// In story play the give-up button follows showGiveUp. Levels below 100 get an instant
		// button priced at twice requiredGems[level]; for example, an entry of 7 gives 7 × 2 + 0.5
		// = 14.5, truncated to 14.
		if (GM.gm.tm.gameView && miniGameFromStory)
		{
			if (showGiveUp)
				buttonGiveUpDodge.gameObject.SetActive(true);
			else
				buttonGiveUpDodge.gameObject.SetActive(false);


			// At level 100 or above the instant button is hidden, and requiredGems is never read
			// with that index.
			if (int.Parse(miniGameLevel) < 100)
			{
				buttonInstantDodge.SetActive(true);

				completeCost = GM.gm.cm.requiredGems[int.Parse(miniGameLevel)] * 2f;
				roundedCost = (int)(completeCost + 0.5f);
				buttonInstantDodge.GetComponentInChildren<Text>().text = roundedCost.ToString();
			}
			else
			{
				buttonInstantDodge.SetActive(false);
			}
		}
		else
		{
			buttonGiveUpDodge.gameObject.SetActive(false);
		}

		// Practice plays the saved current level, and game view plays the parsed story level. The
		// level actually used is written back to miniGameLevel so the success message reports it.
		if (!GM.gm.tm.gameView)
			GM.gm.dodgeGameManager.dodgeLevel = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6", 1);
		else
			GM.gm.dodgeGameManager.dodgeLevel = int.Parse(miniGameLevel);


		miniGameLevel = GM.gm.dodgeGameManager.dodgeLevel.ToString();

		// The difficulty is applied from the dodgeLevel just assigned, and then the dodge panel is
		// set up.
		GM.gm.dodgeGameManager.SetGameDifficultyLevel();
		GM.gm.dodgeGameManager.SetUpDodgeGamePanel();
	}

	// JUMP GAME
	public void OnJumpGameOpenFromSkillsClick()
	{
		// Practice entry for jump. It sets number "5" and takes the level from
		// CURRENT_LEVEL_GAME5.
		_jumpGame.SetActive(true);
		miniGameFromStory = false;
		miniGameLevel = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME5", 1).ToString();
		miniGameNumber = "5";

		OnJumpGameOpenClick();
	}

	public void OnJumpGameOpenClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		_jumpGame.SetActive(true);
		backgroundOverlay.SetActive(true);
		CameraJump.SetActive(true);

		// Hides the jump game's start button here. JumpGameDelayedStart then calls RestartGame one
		// coroutine step later.
		GM.gm.jumpGameManager.buttonStart.SetActive(false);

		DeactivateStoryModeCanvases();

		if (GM.gm.tm.gameView && miniGameFromStory)
		{
			if (showGiveUp)
				buttonGiveUpJump.gameObject.SetActive(true);
			else
				buttonGiveUpJump.gameObject.SetActive(false);


			if (int.Parse(miniGameLevel) < 100)
			{
				buttonInstantJump.SetActive(true);

				completeCost = GM.gm.cm.requiredGems[int.Parse(miniGameLevel)] * 2f;
				roundedCost = (int)(completeCost + 0.5f);
				buttonInstantJump.GetComponentInChildren<Text>().text = roundedCost.ToString();
			}
			else
			{
				buttonInstantJump.SetActive(false);
			}
		}
		else
		{
			buttonGiveUpJump.gameObject.SetActive(false);
		}


		if (!GM.gm.tm.gameView)
			GM.gm.jumpGameManager.jumpLevel = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME5", 1);
		else
			GM.gm.jumpGameManager.jumpLevel = int.Parse(miniGameLevel);

		// Writes the jump level back to miniGameLevel so the success message and the close path
		// see the level that was played.
		miniGameLevel = GM.gm.jumpGameManager.jumpLevel.ToString();

		StartCoroutine(JumpGameDelayedStart());
	}

	/// <summary>
	/// The zero-second wait makes RestartGame run after OnJumpGameOpenClick has returned, once
	/// jumpLevel and the canvases are already set.
	/// </summary>
	public IEnumerator JumpGameDelayedStart()
	{
		yield return new WaitForSeconds(0f);
		GM.gm.jumpGameManager.RestartGame();
	}

	// LOCK GAME
	public void OnLockGameOpenFromSkillsClick()
	{
		// Practice entry for the lock. The level comes from MAX_LEVEL_GAME1 and is passed to the
		// lock manager with SetCurrentLevel before the shared open method runs.
		_lockPickGame.SetActive(true);
		miniGameFromStory = false;

		int max = PlayerPrefs.GetInt("MAX_LEVEL_GAME1", 1);
		miniGameLevel = max.ToString();
		miniGameNumber = "1";

		GM.gm.lockGameManager.SetCurrentLevel(max);

		OnLockGameOpenClick();
	}

	public void OnLockGameOpenClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		_lockPickGame.SetActive(true);
		backgroundOverlay.SetActive(true);
		DeactivateStoryModeCanvases();

		// Calls the lock manager's Awake directly on every open and sets the player's firstMove
		// flag back to true.
		GM.gm.lockGameManager.Awake();
		GM.gm.lockGamePlayer.firstMove = true;

		GM.gm.sm.textGemsLockGame.text = PlayerPrefs.GetInt("GEMS", 0).ToString();
		GM.gm.sm.textHearthsLockGame.text = PlayerPrefs.GetInt("HEARTHS", 0).ToString();
		Application.targetFrameRate = 60;

		if (GM.gm.tm.gameView && miniGameFromStory)
		{
			if (showGiveUp)
				buttonGiveUpLock.gameObject.SetActive(true);
			else
				buttonGiveUpLock.gameObject.SetActive(false);


			if (int.Parse(miniGameLevel) < 100)
			{
				buttonInstantLock.SetActive(true);

				completeCost = GM.gm.cm.requiredGems[int.Parse(miniGameLevel)] * 2f;
				roundedCost = (int)(completeCost + 0.5f);
				buttonInstantLock.GetComponentInChildren<Text>().text = roundedCost.ToString();
			}
			else
			{
				buttonInstantLock.SetActive(false);
			}
		}
		else
		{
			buttonGiveUpLock.gameObject.SetActive(false);
		}
	}

	// DAGGER GAME
	public void OnDaggerGameOpenFromSkillClick()
	{
		// Practice entry for spell. It stores CURRENT_LEVEL_GAME2 in miniGameLevel, and
		// OnDaggerGameOpenClick reads the same key again when not in game view.
		miniGameFromStory = false;

		int max = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1);
		miniGameLevel = max.ToString();
		miniGameNumber = "2";

		OnDaggerGameOpenClick();
	}

	public void OnDaggerGameOpenClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		backgroundOverlay.SetActive(true);
		CameraDagger.SetActive(true);
		_daggerGame.SetActive(true);
		DeactivateStoryModeCanvases();

		// Practice turns on the last-level and next-level buttons, refreshes them and plays the
		// saved level. Game view turns those buttons off and plays the story level. Both paths
		// pass true as the second PlayLevel argument.
		if (!GM.gm.tm.gameView)
		{
			GM.gm.daggerGameCanvas.buttonLastLevel.enabled = true;
			GM.gm.daggerGameCanvas.buttonNextLevel.enabled = true;

			GM.gm.daggerGameCanvas.SetButtons();
			GM.gm.daggerGameCanvas.PlayLevel(PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1), true);
		}
		else
		{
			GM.gm.daggerGameCanvas.buttonLastLevel.enabled = false;
			GM.gm.daggerGameCanvas.buttonNextLevel.enabled = false;
			GM.gm.daggerGameCanvas.PlayLevel(int.Parse(GM.gm.mgm.miniGameLevel), true);
		}

		GM.gm.sm.textGemsDaggerGame.text = PlayerPrefs.GetInt("GEMS", 0).ToString();
		GM.gm.sm.textHearthsDaggerGame.text = PlayerPrefs.GetInt("HEARTHS", 0).ToString();
		Application.targetFrameRate = 60;

		if (GM.gm.tm.gameView && miniGameFromStory)
		{
			if (showGiveUp)
				buttonGiveUpSpell.gameObject.SetActive(true);
			else
				buttonGiveUpSpell.gameObject.SetActive(false);


			if (int.Parse(miniGameLevel) < 100)
			{
				buttonInstantSpell.SetActive(true);

				completeCost = GM.gm.cm.requiredGems[int.Parse(miniGameLevel)] * 2f;
				roundedCost = (int)(completeCost + 0.5f);
				buttonInstantSpell.GetComponentInChildren<Text>().text = roundedCost.ToString();
			}
			else
			{
				buttonInstantSpell.SetActive(false);
			}
		}
		else
		{
			buttonGiveUpSpell.gameObject.SetActive(false);

			// Outside story play the spell instant button costs 1 × requiredGems of the saved
			// level, half the story price. It is hidden once the saved level reaches 100.
			if (PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1) < 100)
			{
				buttonInstantSpell.SetActive(true);

				completeCost = GM.gm.cm.requiredGems[PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1)] * 1f;
				roundedCost = (int)(completeCost + 0.5f);
				buttonInstantSpell.GetComponentInChildren<Text>().text = roundedCost.ToString();
			}
			else
			{
				buttonInstantSpell.SetActive(false);
			}
		}
	}

	// DEXTERITY GAME
	public void OnDexterityGameOpenFromSkillsClick()
	{
		// Practice entry for dexterity. It sets number "3" and takes the level from
		// CURRENT_LEVEL_GAME3.
		miniGameFromStory = false;

		int max = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME3", 1);
		miniGameLevel = max.ToString();
		miniGameNumber = "3";

		OnDexterityGameOpenClick();
	}

	public void OnDexterityGameOpenClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		_dexterityGame.SetActive(true);
		backgroundOverlay.SetActive(true);
		CameraDexterity.SetActive(true);
		DeactivateStoryModeCanvases();

		// Unlike the lock, dodge and dagger open paths, this dexterity path leaves
		// Application.targetFrameRate as it is.
		GM.gm.sm.textGemsDexterityGame.text = PlayerPrefs.GetInt("GEMS", 0).ToString();
		GM.gm.sm.textHearthsDexterityGame.text = PlayerPrefs.GetInt("HEARTHS", 0).ToString();

		if (GM.gm.tm.gameView && miniGameFromStory)
		{
			if (showGiveUp)
				buttonGiveUpDexterity.gameObject.SetActive(true);
			else
				buttonGiveUpDexterity.gameObject.SetActive(false);


			if (int.Parse(miniGameLevel) < 100)
			{
				buttonInstantDex.SetActive(true);

				completeCost = GM.gm.cm.requiredGems[int.Parse(miniGameLevel)] * 2f;
				roundedCost = (int)(completeCost + 0.5f);
				buttonInstantDex.GetComponentInChildren<Text>().text = roundedCost.ToString();
			}
			else
			{
				buttonInstantDex.SetActive(false);
			}
		}
		else
		{
			buttonGiveUpDexterity.gameObject.SetActive(false);
		}

		// dexterityLevel is assigned before DexterityGameDelayedStart waits 0.5 s and calls
		// Utils.ReloadLevel.
		if (!GM.gm.tm.gameView)
			GM.gm.dexterityGameManager.dexterityLevel = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME3", 1);
		else
			GM.gm.dexterityGameManager.dexterityLevel = int.Parse(miniGameLevel);


		StartCoroutine(DexterityGameDelayedStart());
	}

	public IEnumerator DexterityGameDelayedStart()
	{
		yield return new WaitForSeconds(0.5f);
		Utils.ReloadLevel();
	}

	//PUZZLE LEVEL
	public void OnPuzzleGameOpenFromSkillsClick()
	{
		// Practice entry for the puzzle. A saved level above 1 is raised by one, so a save of 7
		// opens "8" while a save of 1 opens "1". A save of 100 gives "101", which
		// SetPuzzleDifficulty's default case turns back into "1".
		miniGameFromStory = false;
		int max = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME4", 1);
		if (max > 1)
		{
			max++;
			miniGameLevel = max.ToString();
		}
		else
		{
			miniGameLevel = max.ToString();
		}
		miniGameNumber = "4";

		OnPuzzleGameOpenClick();
	}

	/// <summary>
	/// The order of steps matters. SetPuzzleDifficulty sets the time, shuffle count, grid, image
	/// and puzzleLvl; then the labels are written, the tiles are created and shuffled, and only
	/// after that does PuzzleArrowLogicNextPrev read puzzleLvl.
	/// </summary>
	public void OnPuzzleGameOpenClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		backgroundOverlay.SetActive(true);
		CameraPuzzle.SetActive(true);
		_puzzleGame.SetActive(true);
		DeactivateStoryModeCanvases();

		SetPuzzleDifficulty();
		puzzleLevelInGame.text = "LEVEL:" + miniGameLevel + "/100";

		GM.gm.puzzleGameManager.textTimeLeft.text = "Time Left:" + GM.gm.puzzleGameManager.timeLeft;
		GM.gm.puzzleGameManager.CreatePuzzleTiles();
		// JugglePuzzle is started on this behaviour, so StopAllCoroutines in RestartPuzzleGame
		// stops it.
		StartCoroutine(GM.gm.puzzleGameManager.JugglePuzzle());

		GM.gm.sm.textGemsPuzzleGame.text = PlayerPrefs.GetInt("GEMS", 0).ToString();
		GM.gm.sm.textHearthsPuzzleGame.text = PlayerPrefs.GetInt("HEARTHS", 0).ToString();

		PuzzleArrowLogicNextPrev();

		if (GM.gm.tm.gameView && miniGameFromStory)
		{
			// In story play the puzzle give-up button is shown but made non-interactable.
			if (showGiveUp)
			{
				buttonGiveUpPuzzle.gameObject.SetActive(true);
				buttonGiveUpPuzzle.gameObject.GetComponent<Button>().interactable = false;
			}
			else
			{
				buttonGiveUpPuzzle.gameObject.SetActive(false);
			}


			// In story play this repeats the 2× pricing that PuzzleArrowLogicNextPrev already set,
			// using miniGameLevel instead of puzzleLvl. The two hold the same level once
			// SetPuzzleDifficulty has run.
			if (int.Parse(miniGameLevel) < 100)
			{
				buttonInstantPuzz.SetActive(true);

				completeCost = GM.gm.cm.requiredGems[int.Parse(miniGameLevel)] * 2f;
				roundedCost = (int)(completeCost + 0.5f);
				buttonInstantPuzz.GetComponentInChildren<Text>().text = roundedCost.ToString();
			}
			else
			{
				buttonInstantPuzz.SetActive(false);
			}
		}
		else
		{
			buttonGiveUpPuzzle.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Handles the button shown after a story mini-game is cleared. It tears down whichever game is
	/// active, saves progress, and then either leaves the reward flow to the currency manager or
	/// posts the success message and moves to the next line.
	/// </summary>
	public void OnMiniGameCompleteStoryModeClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();


		// Writes flag 2, meaning completed, for this story line; OnGiveUpButtonClick writes 1
		// under the same key. For example, currentLine 42 and storyID 3 give the key
		// "42_GIVEUP_3".
		PlayerPrefs.SetInt(GM.gm.tm.currentLine + "_GIVEUP_" + GM.gm.storyID, 2);

		DOTween.KillAll();

		// Each block tears down one game, and only if that game is active and the cleared panel is
		// showing. The panel is turned off further down, so all of these checks have to come
		// before that.
		if (GM.gm.sm.panelLevelCleared.activeInHierarchy && _dodgeGame.activeInHierarchy)
		{
			backgroundOverlay.SetActive(false);
			CameraDodge.SetActive(false);
			StopAllCoroutines();
			_dodgeGame.SetActive(false);

			if (!GM.gm.tm.gameView)
				ActivateStoryModeCanvasesFromPractice();
			else
				ActivateStoryModeCanvasesFromGameView();
		}

		if (GM.gm.sm.panelLevelCleared.activeInHierarchy && _jumpGame.activeInHierarchy)
		{
			backgroundOverlay.SetActive(false);
			CameraJump.SetActive(false);
			StopAllCoroutines();
			_jumpGame.SetActive(false);

			if (!GM.gm.tm.gameView)
				ActivateStoryModeCanvasesFromPractice();
			else
				ActivateStoryModeCanvasesFromGameView();
		}

		// The lock is not hidden here. Polling with lockClosedwithX false hides it once
		// gameIsStarted is true, without bringing the mini-game prompt back.
		if (GM.gm.sm.panelLevelCleared.activeInHierarchy && _lockPickGame.activeInHierarchy)
		{
			lockClosedwithX = false;
			InvokeRepeating("CheckIfLockGameFinished", 0.25f, 0.25f);
		}

		if (GM.gm.sm.panelLevelCleared.activeInHierarchy && _daggerGame.activeInHierarchy)
		{
			backgroundOverlay.SetActive(false);
			CameraDagger.SetActive(false);
			StopAllCoroutines();

			GM.gm.daggerGameManager.sequence.Kill(true);

			_daggerGame.SetActive(false);

			if (!GM.gm.tm.gameView)
				ActivateStoryModeCanvasesFromPractice();
			else
				ActivateStoryModeCanvasesFromGameView();
		}

		if (GM.gm.sm.panelLevelCleared.activeInHierarchy && _dexterityGame.activeInHierarchy)
		{
			backgroundOverlay.SetActive(false);
			CameraDexterity.SetActive(false);
			StopAllCoroutines();
			Utils.CleanMemory();

			_dexterityGame.SetActive(false);

			if (!GM.gm.tm.gameView)
				ActivateStoryModeCanvasesFromPractice();
			else
				ActivateStoryModeCanvasesFromGameView();
		}

		if (GM.gm.sm.panelLevelCleared.activeInHierarchy && _puzzleGame.activeInHierarchy)
		{
			FAILED_OPEN = false;
			backgroundOverlay.SetActive(false);
			CameraPuzzle.SetActive(false);

			// Starts the tile teardown in a coroutine and sets Complete and doneJuggling to false,
			// so the next CreatePuzzleTiles begins with both flags off.
			StartCoroutine(GM.gm.puzzleGameManager.DestroyCurrentPuzzleTiles());

			GM.gm.puzzleGameManager.Complete = false;
			GM.gm.puzzleGameManager.doneJuggling = false;

			_puzzleGame.SetActive(false);

			if (!GM.gm.tm.gameView)
				ActivateStoryModeCanvasesFromPractice();
			else
				ActivateStoryModeCanvasesFromGameView();
		}

		// These steps run whichever game was active: they hide the mini-game view, the one-option
		// button and the cleared panel, then fade the overlay out.
		GM.gm.sm.practiceExpandAnimator.SetTrigger("HideMiniGame");
		GM.gm.tm.buttonOneOption.SetActive(false);
		GM.gm.sm.panelLevelCleared.SetActive(false);

		GM.gm.sm.canvasOverlayAnimator.SetTrigger("Out");


		// Saves the current line under "SAVED_LINE_" plus storyID.
		PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, GM.gm.tm.currentLine);


		// dailyReward is cleared and the double-reward section hidden before ShowRewardLogic runs.
		// The success message is posted here only if cm.showReward is false afterwards.
		GM.gm.dailyReward = false;
		GM.gm.cm.doubleRewardSection.SetActive(false);
		GM.gm.cm.ShowRewardLogic();

		if (!GM.gm.cm.showReward)
		{
			if (GM.gm.tm.animatorButtons != null)
			{
				GM.gm.tm.animatorButtons.SetTrigger("FadeOut");
			}

			InstantiateSpeechMiniGame();
			GM.gm.sm.LevelUpSoundPlay();

			StartCoroutine(GM.gm.tm.ScrollToBottom());

			// Started by name on the text manager, so this coroutine belongs to that manager and a
			// later StopAllCoroutines on this behaviour does not affect it.
			GM.gm.tm.StartCoroutine("WaitLoadGifAndNextLine");
		}

	}

	public void InstantiateSpeechMiniGame()
	{
		// Takes a speech bubble from the pool, puts it under the text grid and fills it with the
		// success message. For example, number "2" and level "15" give "Great job, you have
		// cleared Spell casting Level 15.".
		newSpeechMiniGame = EZ_PoolManager.Spawn(GM.gm.tm.prefabSpeechMiniGame, transform.position, transform.rotation);

		// Passing false keeps the bubble's local transform values instead of its world position,
		// so it is placed relative to the grid rather than at this object's position.
		newSpeechMiniGame.transform.SetParent(GM.gm.tm.grid.transform, false);
		StartCoroutine(GM.gm.tm.ScrollToBottom());

		if (GM.gm.tm.typeOfLine != "MiniGame")
		{
			// Removes the bottom offset of 100 set by CheckIfLockGameFinished. It does so only
			// when the current line is not a MiniGame line and the offset is exactly 100.
			if (GM.gm._scroller.offsetMin == new Vector2(GM.gm._scroller.offsetMin.x, 100))
			{
				GM.gm._scroller.offsetMin = new Vector2(GM.gm._scroller.offsetMin.x, 0);
			}
		}

		// TEXT COLOR FOR SPEECH
		newSpeechMiniGame.GetComponentInChildren<Text>().color = Color.white;

		// An id outside "1" to "6" leaves miniGameType at whatever value it held before.
		switch (miniGameNumber)
		{
			case "1":
				miniGameType = "Lock picking";
				break;
			case "2":
				miniGameType = "Spell casting";
				break;
			case "3":
				miniGameType = "Dexterity";
				break;
			case "4":
				miniGameType = "Logic";
				break;
			case "5":
				miniGameType = "Agility";
				break;
			case "6":
				miniGameType = "Dodge";
				break;
		}
		newSpeechMiniGame.GetComponentInChildren<Text>().text = "Great job, you have cleared " + miniGameType + " Level " + miniGameLevel + ".";
	}

	public void FailedToCompleteOverlay()
	{
		// Shows the failed panel over the game with the chain sound and sets FAILED_OPEN.
		// FailedToCompleteOverlayFadeOut and RestartMiniGame both check whether this panel is
		// active.
		GM.gm.sm.ChainOpenSoundOnClick();

		_CanvasOverlay.SetActive(true);

		GM.gm.sm.canvasOverlayAnimator.SetTrigger("In");
		GM.gm.sm.panelFailedToComplete.SetActive(true);

		FAILED_OPEN = true;
	}

	public void FailedToCompleteOverlayFadeOut()
	{
		// When the failed panel belongs to the puzzle, dismissing it also closes the puzzle
		// through OnPuzzleGameCloseClickPart1. Any other game stays open under the faded overlay.
		if (GM.gm.sm.panelFailedToComplete.activeInHierarchy && _puzzleGame.activeInHierarchy)
		{
			OnPuzzleGameCloseClickPart1();
		}


		GM.gm.sm.PlayClickSoundOnClick();

		_CanvasOverlay.SetActive(true);

		GM.gm.sm.panelFailedToComplete.SetActive(false);
		GM.gm.sm.canvasOverlayAnimator.SetTrigger("Out");

		FAILED_OPEN = false;
	}

	/// <summary>
	/// Only the puzzle is actually restarted from here. For every other game this just hides the
	/// failed panel and clears FAILED_OPEN.
	/// </summary>
	public void RestartMiniGame()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		if (GM.gm.sm.panelFailedToComplete.activeInHierarchy && _puzzleGame.activeInHierarchy)
		{
			RestartPuzzleGame();
		}

		GM.gm.sm.panelFailedToComplete.SetActive(false);
		GM.gm.sm.canvasOverlayAnimator.SetTrigger("Out");

		FAILED_OPEN = false;
	}

	public void DecideWhichMiniGame()
	{
		// Splits the current text line on '+'. Field 2 is the game id and field 3 the level; the
		// line needs at least four fields or the index throws. For example, "a+b+2+15+e" gives
		// number "2", level "15", enemyAvatar "e" and no give-up.
		string line = GM.gm.tm.textLines[GM.gm.tm.currentLine];

		string[] miniGameParts = line.Split('+');

		miniGameNumber = miniGameParts[2];
		miniGameLevel = miniGameParts[3];
		// ENEMY AVATAR
		if ((miniGameParts.Length == 5) && (miniGameNumber == "2"))
		{
			enemyAvatar = miniGameParts[4];
		}
		else
		{
			enemyAvatar = string.Empty;
		}

		// IF THIS MINIGAME IS GIVE UP
		if (miniGameParts.Length == 6)
		{
			// A six-field line turns give-up on. Because its length is 6 and not 5, that same line
			// also leaves enemyAvatar empty, even for a spell game.
			GM.gm.mgm.showGiveUp = true;
			miniGameGiveUpChapter = miniGameParts[5];
		}
		else
		{
			GM.gm.mgm.showGiveUp = false;
			miniGameGiveUpChapter = string.Empty;
		}
	}

	public void NameTheMiniGameButton()
	{
		// Parses the current line again first, so the button always describes the line now being
		// shown and not one that was opened earlier.
		DecideWhichMiniGame();

		switch (miniGameNumber)
		{
			//lock
			case "1":
				// Lock shows MAX_LEVEL_GAME1 with item slot 5; the other games show their
				// CURRENT_LEVEL key. The bonus slots are spell 1, dodge 2, jump 3, dexterity 4,
				// lock 5 and puzzle 6. Each case turns on exactly one of the six icons, and an
				// unknown id changes nothing.
				GM.gm.buttonGameTextLeft.text = "USE SKILL:";
				GM.gm.buttonTextSkillLevel.text = PlayerPrefs.GetInt("MAX_LEVEL_GAME1", 1).ToString();
				GM.gm.buttonTextItemSkillLevel.text = "+" + GM.gm.im.skill5_bonus_selected.ToString();
				GM.gm.activeItemSkillBonus = GM.gm.im.skill5_bonus_selected;
				GM.gm.buttonGameTextRight.text = "UNLOCK IT!";
				GM.gm.textMiniGameDifficulty.text = "LOCK LVL. " + miniGameLevel;
				GM.gm.imgLock.SetActive(true);
				GM.gm.imgSpell.SetActive(false);
				GM.gm.imgDex.SetActive(false);
				GM.gm.imgPuzzle.SetActive(false);
				GM.gm.imgJump.SetActive(false);
				GM.gm.imgMana.SetActive(false);
				break;
			//spell
			case "2":
				GM.gm.buttonGameTextLeft.text = "USE SKILL:";
				GM.gm.buttonTextSkillLevel.text = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1).ToString();
				GM.gm.buttonTextItemSkillLevel.text = "+" + GM.gm.im.skill1_bonus_selected.ToString();
				GM.gm.activeItemSkillBonus = GM.gm.im.skill1_bonus_selected;
				GM.gm.buttonGameTextRight.text = "START BATTLE!";
				GM.gm.textMiniGameDifficulty.text = "SPELL BATTLE LVL. " + miniGameLevel;
				GM.gm.imgLock.SetActive(false);
				GM.gm.imgSpell.SetActive(true);
				GM.gm.imgDex.SetActive(false);
				GM.gm.imgPuzzle.SetActive(false);
				GM.gm.imgJump.SetActive(false);
				GM.gm.imgMana.SetActive(false);
				break;
			//dexterity
			case "3":
				GM.gm.buttonGameTextLeft.text = "USE SKILL:";
				GM.gm.buttonTextSkillLevel.text = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME3", 1).ToString();
				GM.gm.buttonTextItemSkillLevel.text = "+" + GM.gm.im.skill4_bonus_selected.ToString();
				GM.gm.activeItemSkillBonus = GM.gm.im.skill4_bonus_selected;
				GM.gm.buttonGameTextRight.text = "PLAY CHALLENGE!";
				GM.gm.textMiniGameDifficulty.text = "DEXTERITY LVL. " + miniGameLevel;
				GM.gm.imgLock.SetActive(false);
				GM.gm.imgSpell.SetActive(false);
				GM.gm.imgDex.SetActive(true);
				GM.gm.imgPuzzle.SetActive(false);
				GM.gm.imgJump.SetActive(false);
				GM.gm.imgMana.SetActive(false);
				break;
			//puzzle
			case "4":
				GM.gm.buttonGameTextLeft.text = "USE SKILL:";
				GM.gm.buttonTextSkillLevel.text = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME4", 1).ToString();
				GM.gm.buttonTextItemSkillLevel.text = "+" + GM.gm.im.skill6_bonus_selected.ToString();
				GM.gm.activeItemSkillBonus = GM.gm.im.skill6_bonus_selected;
				GM.gm.buttonGameTextRight.text = "SOLVE IT!";
				GM.gm.textMiniGameDifficulty.text = "LOGIC LVL. " + miniGameLevel;
				GM.gm.imgLock.SetActive(false);
				GM.gm.imgSpell.SetActive(false);
				GM.gm.imgDex.SetActive(false);
				GM.gm.imgPuzzle.SetActive(true);
				GM.gm.imgJump.SetActive(false);
				GM.gm.imgMana.SetActive(false);
				break;
			//jump
			case "5":
				GM.gm.buttonGameTextLeft.text = "USE SKILL:";
				GM.gm.buttonTextSkillLevel.text = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME5", 1).ToString();
				GM.gm.buttonTextItemSkillLevel.text = "+" + GM.gm.im.skill3_bonus_selected.ToString();
				GM.gm.activeItemSkillBonus = GM.gm.im.skill3_bonus_selected;
				GM.gm.buttonGameTextRight.text = "PLAY CHALLENGE!";
				GM.gm.textMiniGameDifficulty.text = "AGILITY LVL. " + miniGameLevel;
				GM.gm.imgLock.SetActive(false);
				GM.gm.imgSpell.SetActive(false);
				GM.gm.imgDex.SetActive(false);
				GM.gm.imgPuzzle.SetActive(false);
				GM.gm.imgJump.SetActive(true);
				GM.gm.imgMana.SetActive(false);
				break;
			//dodge
			case "6":
				GM.gm.buttonGameTextLeft.text = "USE SKILL:";
				GM.gm.buttonTextSkillLevel.text = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6", 1).ToString();
				GM.gm.buttonTextItemSkillLevel.text = "+" + GM.gm.im.skill2_bonus_selected.ToString();
				GM.gm.activeItemSkillBonus = GM.gm.im.skill2_bonus_selected;
				GM.gm.buttonGameTextRight.text = "GET STARTED!";
				GM.gm.textMiniGameDifficulty.text = "MANA FOCUS LVL. " + miniGameLevel;
				GM.gm.imgLock.SetActive(false);
				GM.gm.imgSpell.SetActive(false);
				GM.gm.imgDex.SetActive(false);
				GM.gm.imgPuzzle.SetActive(false);
				GM.gm.imgJump.SetActive(false);
				GM.gm.imgMana.SetActive(true);
				break;
		}
	}

	public void HighestSkillLevelCheck()
	{
		// Reads the same keys that NameTheMiniGameButton displays: MAX_ for the lock and CURRENT_
		// for games 2 to 6, each defaulting to 1.
		highestG1 = PlayerPrefs.GetInt("MAX_LEVEL_GAME1", 1);
		highestG2 = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1);
		highestG3 = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME3", 1);
		highestG4 = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME4", 1);
		highestG5 = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME5", 1);
		highestG6 = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6", 1);
	}

	public void OnGiveUpButtonClick()
	{
		// Tears down the active game chosen by miniGameNumber, marks the line as given up, moves
		// the story to the give-up chapter and resumes the text flow.
		switch (miniGameNumber)
		{
			case "1":
				_lockPickGame.SetActive(false);
				backgroundOverlay.SetActive(false);

				if (!GM.gm.tm.gameView)
					ActivateStoryModeCanvasesFromPractice();
				else
					ActivateStoryModeCanvasesFromGameView();
				break;
			case "2":
				backgroundOverlay.SetActive(false);
				CameraDagger.SetActive(false);
				StopAllCoroutines();

				GM.gm.daggerGameManager.sequence.Kill(true);

				_daggerGame.SetActive(false);

				if (!GM.gm.tm.gameView)
					ActivateStoryModeCanvasesFromPractice();
				else
					ActivateStoryModeCanvasesFromGameView();
				break;
			case "3":
				backgroundOverlay.SetActive(false);
				CameraDexterity.SetActive(false);
				StopAllCoroutines();
				Utils.CleanMemory();

				_dexterityGame.SetActive(false);

				if (!GM.gm.tm.gameView)
					ActivateStoryModeCanvasesFromPractice();
				else
					ActivateStoryModeCanvasesFromGameView();
				break;
			case "4":
				// Only the puzzle case also hides the failed panel and clears FAILED_OPEN.
				FAILED_OPEN = false;
				GM.gm.sm.panelFailedToComplete.SetActive(false);
				backgroundOverlay.SetActive(false);
				CameraPuzzle.SetActive(false);

				StartCoroutine(GM.gm.puzzleGameManager.DestroyCurrentPuzzleTiles());

				_puzzleGame.SetActive(false);

				if (!GM.gm.tm.gameView)
					ActivateStoryModeCanvasesFromPractice();
				else
					ActivateStoryModeCanvasesFromGameView();
				break;
			case "5":
				backgroundOverlay.SetActive(false);
				CameraJump.SetActive(false);
				StopAllCoroutines();
				_jumpGame.SetActive(false);

				if (!GM.gm.tm.gameView)
					ActivateStoryModeCanvasesFromPractice();
				else
					ActivateStoryModeCanvasesFromGameView();
				break;
			case "6":
				backgroundOverlay.SetActive(false);
				CameraDodge.SetActive(false);
				StopAllCoroutines();
				_dodgeGame.SetActive(false);

				if (!GM.gm.tm.gameView)
					ActivateStoryModeCanvasesFromPractice();
				else
					ActivateStoryModeCanvasesFromGameView();
				break;
		}



		// Flag 1 is written under the line index from before the jump, so it has to be saved
		// before currentLine is reassigned below.
		PlayerPrefs.SetInt(GM.gm.tm.currentLine + "_GIVEUP_" + GM.gm.storyID, 1);

		// Array.IndexOf needs an exact match for '%' followed by the chapter. If there is none it
		// returns -1, and that value is then saved as the line.
		GM.gm.tm.currentLine = Array.IndexOf(GM.gm.tm.textLines, "%" + miniGameGiveUpChapter);

		DOTween.KillAll();




		GM.gm.sm.practiceExpandAnimator.SetTrigger("HideMiniGame");
		GM.gm.tm.buttonOneOption.SetActive(false);

		GM.gm.sm.canvasOverlayAnimator.SetTrigger("Out");

		if (GM.gm.tm.animatorButtons != null)
		{
			GM.gm.tm.animatorButtons.SetTrigger("FadeOut");
		}
		PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, GM.gm.tm.currentLine);

		// If velocity.y is zero or positive, the scroll velocity is set to (0, 1000). A negative
		// velocity is left unchanged.
		if (GM.gm.tm.scrollRect.GetComponent<ScrollRect>().velocity.y >= 0)
			GM.gm.tm.scrollRect.GetComponent<ScrollRect>().velocity = new Vector2(0, 1000);

		// Started by name on the text manager, as in the complete path, so it runs on that
		// manager.
		GM.gm.tm.StartCoroutine("WaitLoadGifAndNextLine");
	}



	/// <summary>
	/// Moves up one level and rebuilds; for example, "7" becomes puzzleLvl 8 and miniGameLevel "8".
	/// PuzzleArrowLogicNextPrev hides this arrow at 100 or beyond the saved level.
	/// </summary>
	public void OnPuzzleNextLevelClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		puzzleLvl = int.Parse(miniGameLevel);
		puzzleLvl++;
		miniGameLevel = puzzleLvl.ToString();

		RestartPuzzleGame();
	}

	/// <summary>
	/// Moves down one level and rebuilds; for example, "7" becomes "6". The arrow is hidden at
	/// level 1, and a value of "0" would fall into SetPuzzleDifficulty's default case and become
	/// "1".
	/// </summary>
	public void OnPuzzlePreviousLevelClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();

		puzzleLvl = int.Parse(miniGameLevel);
		puzzleLvl--;
		miniGameLevel = puzzleLvl.ToString();

		RestartPuzzleGame();
	}

	public void RestartPuzzleGame()
	{
		// With no hearts left, this asks the shop manager to check and returns before anything on
		// the board is touched. miniGameLevel keeps whatever value the caller gave it.
		if (GM.gm.cm._currentHearths <= 0)
		{
				GM.gm.shopm.CheckIfPlayerIsOutOfPotions();

			return;
		}

		FAILED_OPEN = false;

		// Stops this behaviour's coroutines, including any JugglePuzzle or WaitAndStartPuzzleGame
		// still running. It then starts the tile teardown, applies the new difficulty and starts
		// the timer from full.
		StopAllCoroutines();

		StartCoroutine(GM.gm.puzzleGameManager.DestroyCurrentPuzzleTiles());

		SetPuzzleDifficulty();
		puzzleLevelInGame.text = "LEVEL:" + miniGameLevel + "/100";

		// timeLeft is already equal to fullTime after SetPuzzleDifficulty. The label shows it, for
		// example "Time Left:40".
		GM.gm.puzzleGameManager.timeLeft = GM.gm.puzzleGameManager.fullTime;
		GM.gm.puzzleGameManager.textTimeLeft.text = "Time Left:" + GM.gm.puzzleGameManager.timeLeft;
		StartCoroutine(WaitAndStartPuzzleGame());
		PuzzleArrowLogicNextPrev();

		GM.gm.sm.textGemsPuzzleGame.text = PlayerPrefs.GetInt("GEMS", 0).ToString();
		GM.gm.sm.textHearthsPuzzleGame.text = PlayerPrefs.GetInt("HEARTHS", 0).ToString();
	}

	/// <summary>
	/// Example of the practice rules with a saved level of 7: at level 7 the next arrow shows; at
	/// level 8 it hides and the instant button appears at 1 × requiredGems[8]. Game view shows
	/// neither arrow and prices the instant button at 2×.
	/// </summary>
	public void PuzzleArrowLogicNextPrev()
	{
		// PRACTICE MODE
		if (!GM.gm.tm.gameView)
		{
			// only enable go back button if further then first level
			if (puzzleLvl > 1)
				_puzzlePreviousLevel.SetActive(true);
			else
				_puzzlePreviousLevel.SetActive(false);


			// next level must be at most 1 further then last played from story mode
			if (puzzleLvl < 100 && puzzleLvl <= PlayerPrefs.GetInt("CURRENT_LEVEL_GAME4", 1))
			{
				_puzzleNextLevel.SetActive(true);
				buttonInstantPuzz.SetActive(false);
			}
			else
			{
				_puzzleNextLevel.SetActive(false);

				// The instant button appears only when the next arrow is hidden and the level is
				// below 100, which keeps the requiredGems index below 100.
				if (puzzleLvl < 100)
				{
					buttonInstantPuzz.SetActive(true);

					completeCost = GM.gm.cm.requiredGems[puzzleLvl] * 1f;
					roundedCost = (int)(completeCost + 0.5f);
					buttonInstantPuzz.GetComponentInChildren<Text>().text = roundedCost.ToString();
				}
				else
				{
					buttonInstantPuzz.SetActive(false);
				}
			}
		}
		// GAME VIEW
		else
		{
			_puzzleNextLevel.SetActive(false);
			_puzzlePreviousLevel.SetActive(false);

			if (puzzleLvl < 100)
			{
				buttonInstantPuzz.SetActive(true);

				completeCost = GM.gm.cm.requiredGems[puzzleLvl] * 2f;
				roundedCost = (int)(completeCost + 0.5f);
				buttonInstantPuzz.GetComponentInChildren<Text>().text = roundedCost.ToString();
			}
			else
			{
				buttonInstantPuzz.SetActive(false);
			}
		}
	}

	IEnumerator WaitAndStartPuzzleGame()
	{
		// Waits 0.5 s after the teardown coroutine was started. It then sets Complete and
		// doneJuggling to false before new tiles are created and shuffled.
		yield return new WaitForSeconds(0.5f);
		GM.gm.puzzleGameManager.Complete = false;
		GM.gm.puzzleGameManager.doneJuggling = false;
		GM.gm.puzzleGameManager.CreatePuzzleTiles();
		StartCoroutine(GM.gm.puzzleGameManager.JugglePuzzle());
	}

	public void SetPuzzleDifficulty()
	{
		// Maps a level string to time, shuffle count, grid size and image. Any other string, such
		// as "0" or "101", falls to default, which sets miniGameLevel to "1" but uses 60 s and 3
		// shuffles rather than case "1"'s 120 s and 2.
		switch (miniGameLevel)
		{
			// Levels 1 to 3 shuffle twice on a 3×3 grid with 120, 90 and 60 s. Levels 4 to 6 use 3
			// shuffles at 90, 60 and 50 s. From 7 to 33, each extra shuffle covers three levels at
			// 60, 50 and 40 s, reaching 12 at 31 to 33.
			case "1":
				GM.gm.puzzleGameManager.fullTime = 120;
				GM.gm.puzzleGameManager.timeLeft = GM.gm.puzzleGameManager.fullTime;
				GM.gm.puzzleGameManager.numberOfJuggles = 2;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageSea;
				break;

			case "2":
				GM.gm.puzzleGameManager.fullTime = 90;
				GM.gm.puzzleGameManager.numberOfJuggles = 2;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "3":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 2;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			case "4":
				GM.gm.puzzleGameManager.fullTime = 90;
				GM.gm.puzzleGameManager.numberOfJuggles = 3;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "5":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 3;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "6":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 3;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "7":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 4;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "8":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 4;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "9":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 4;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "10":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			case "11":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			case "12":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "13":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "14":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "15":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageSea;
				break;
			case "16":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "17":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			case "18":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			case "19":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 8;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "20":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 8;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "21":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 8;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "22":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 9;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageCityBelow;
				break;
			case "23":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 9;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "24":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 9;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageSea;
				break;
			case "25":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 10;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			case "26":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 10;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "27":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 10;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "28":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 11;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			case "29":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 11;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "30":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 11;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "31":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 12;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			case "32":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 12;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "33":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 12;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			// Levels 34 to 49 use a 4×4 grid. Levels 34 to 36 have 5 shuffles at 60, 50 and 40 s.
			// After that every level gets 40 s, with shuffles of 6 for 37 to 39, then rising by
			// one per level to 16 at level 49.
			case "34":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "35":
				GM.gm.puzzleGameManager.fullTime = 50;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageCityBelow;
				break;
			case "36":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "37":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "38":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageCityBelow;
				break;
			case "39":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "40":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "41":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 8;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageCityBelow;
				break;
			case "42":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 9;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "43":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 10;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "44":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 11;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageInside;
				break;
			case "45":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 12;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "46":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 13;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageSea;
				break;
			case "47":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 14;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "48":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 15;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "49":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 16;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			// Levels 50 to 60 use a 5×5 grid. Level 50 has 40 s and 10 shuffles; levels 51 to 60
			// have 30 s with 11 up to 20 shuffles.
			case "50":
				GM.gm.puzzleGameManager.fullTime = 40;
				GM.gm.puzzleGameManager.numberOfJuggles = 10;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			case "51":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 11;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "52":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 12;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "53":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 13;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageCityBelow;
				break;
			case "54":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 14;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageInside;
				break;
			case "55":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 15;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageSea;
				break;
			case "56":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 16;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			case "57":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 17;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVolcano;
				break;
			case "58":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 18;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "59":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 19;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "60":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 20;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			// From 61 on, the sizes no longer grow in step. Levels 61 to 69 go back to 3×3 with 6
			// to 10 s, and 70 to 75 use 4×4 at 10 s. Levels 76 to 80 use 4×4 at 60 s, with
			// shuffles ranging from 3 to 11.
			case "61":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 4;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "62":
				GM.gm.puzzleGameManager.fullTime = 9;
				GM.gm.puzzleGameManager.numberOfJuggles = 4;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "63":
				GM.gm.puzzleGameManager.fullTime = 8;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageCityBelow;
				break;
			case "64":
				GM.gm.puzzleGameManager.fullTime = 8;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageInside;
				break;
			case "65":
				GM.gm.puzzleGameManager.fullTime = 7;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageSea;
				break;
			case "66":
				GM.gm.puzzleGameManager.fullTime = 7;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			case "67":
				GM.gm.puzzleGameManager.fullTime = 6;
				GM.gm.puzzleGameManager.numberOfJuggles = 8;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVolcano;
				break;
			case "68":
				GM.gm.puzzleGameManager.fullTime = 6;
				GM.gm.puzzleGameManager.numberOfJuggles = 8;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "69":
				GM.gm.puzzleGameManager.fullTime = 6;
				GM.gm.puzzleGameManager.numberOfJuggles = 8;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "70":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			case "71":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "72":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "73":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageCityBelow;
				break;
			case "74":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 8;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageInside;
				break;
			case "75":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 8;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageSea;
				break;
			case "76":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 10;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			case "77":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 11;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVolcano;
				break;
			case "78":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 4;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "79":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 3;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "80":
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			// Levels 81 to 99 mix grid sizes freely. For example, levels 86, 87 and 92 to 94 allow
			// 5 s, while level 88 gives 120 s for 15 shuffles on 4×4.
			case "81":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 3;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "82":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 4;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageIsland;
				break;
			case "83":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "84":
				GM.gm.puzzleGameManager.fullTime = 20;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVolcano;
				break;
			case "85":
				GM.gm.puzzleGameManager.fullTime = 20;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			case "86":
				GM.gm.puzzleGameManager.fullTime = 5;
				GM.gm.puzzleGameManager.numberOfJuggles = 3;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageSea;
				break;
			case "87":
				GM.gm.puzzleGameManager.fullTime = 5;
				GM.gm.puzzleGameManager.numberOfJuggles = 3;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageInside;
				break;
			case "88":
				GM.gm.puzzleGameManager.fullTime = 120;
				GM.gm.puzzleGameManager.numberOfJuggles = 15;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageCityBelow;
				break;
			case "89":
				GM.gm.puzzleGameManager.fullTime = 100;
				GM.gm.puzzleGameManager.numberOfJuggles = 16;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "90":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 10;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "91":
				GM.gm.puzzleGameManager.fullTime = 15;
				GM.gm.puzzleGameManager.numberOfJuggles = 15;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "92":
				GM.gm.puzzleGameManager.fullTime = 5;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			case "93":
				GM.gm.puzzleGameManager.fullTime = 5;
				GM.gm.puzzleGameManager.numberOfJuggles = 5;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVillage;
				break;
			case "94":
				GM.gm.puzzleGameManager.fullTime = 5;
				GM.gm.puzzleGameManager.numberOfJuggles = 6;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageInside;
				break;
			case "95":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageTower;
				break;
			case "96":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageMountain;
				break;
			case "97":
				GM.gm.puzzleGameManager.fullTime = 10;
				GM.gm.puzzleGameManager.numberOfJuggles = 7;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageBridge;
				break;
			case "98":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 15;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
			case "99":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 20;
				GM.gm.puzzleGameManager.Height = 4;
				GM.gm.puzzleGameManager.Width = 4;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageInside;
				break;
			// The last table entry: level 100 uses a 5×5 grid with 30 s and 30 shuffles.
			case "100":
				GM.gm.puzzleGameManager.fullTime = 30;
				GM.gm.puzzleGameManager.numberOfJuggles = 30;
				GM.gm.puzzleGameManager.Height = 5;
				GM.gm.puzzleGameManager.Width = 5;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageVolcano;
				break;
			default:
				// Because miniGameLevel is rewritten here, puzzleLvl and the level label that
				// callers write after this method both read 1.
				miniGameLevel = "1";
				GM.gm.puzzleGameManager.fullTime = 60;
				GM.gm.puzzleGameManager.timeLeft = GM.gm.puzzleGameManager.fullTime;
				GM.gm.puzzleGameManager.numberOfJuggles = 3;
				GM.gm.puzzleGameManager.Height = 3;
				GM.gm.puzzleGameManager.Width = 3;
				GM.gm.puzzleGameManager.PuzzleImage = GM.gm.puzzleGameManager.imageForest;
				break;
		}

		// Runs after every case, so a case does not need to set timeLeft itself.
		GM.gm.puzzleGameManager.timeLeft = GM.gm.puzzleGameManager.fullTime;

		// This parse always succeeds, since every case key is numeric and the default case writes
		// "1".
		puzzleLvl = int.Parse(miniGameLevel);
	}
}
