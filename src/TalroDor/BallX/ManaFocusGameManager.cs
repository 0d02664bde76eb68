/*
 * Runs a ball-and-brick turn loop. Start checks the brick tables, then sets up the screen, grid,
 * walls and player in a fixed order, because each later step reads stepX, screenRect or
 * gridContainer set by an earlier one. Each turn spawns one line of bricks and pickups, slides
 * every tracked cell down one step and widens the hit-count range. It then either ends the game,
 * if a brick is resting just above the floor, or hands control back to the player. The cells list
 * records the live grid objects: the spawners add to it and the collision and destroy callbacks
 * remove from it. A level number and a gem target derived from it decide when a level is cleared,
 * and clearing, losing or switching level all empty the grid and update the shared UI and saved
 * progress.
 */
namespace TalroDor.BallX
{
	using TalroDor.Utils;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;

	/// <summary>
	/// Manages the game logic and component in the game scene.
	/// </summary>
	public class ManaFocusGameManager : MonoBehaviour
	{
		/// <summary>
		/// Copied onto the player in SetUpPlayer, together with spawnFrequency.
		/// </summary>
		[SerializeField]
		private float speed = 10.0f;

		[SerializeField]
		private float spawnFrequency = 0.25f;

		/// <summary>
		/// Used only in SetUpLevelBounds to size the brick area; numberOfColumn instead sets both
		/// the cells per spawned line and, through stepX, the cell size.
		/// </summary>
		[SerializeField]
		private int numberOfRow = 8;

		[SerializeField]
		private int numberOfColumn = 7;

		/// <summary>
		/// UpgradeDifficulty takes nTurn modulo this value, so it must be nonzero; every that-many
		/// turns the maximum hit count grows by upgradeMaxCellCount.
		/// </summary>
		[SerializeField]
		private int nTurnToUpgradeMaxCellCount = 1;

		[SerializeField]
		private int upgradeMaxCellCount = 2;

		/// <summary>
		/// Must be nonzero for the same modulo reason; every that-many turns the minimum hit count
		/// grows by upgradeMinCellCount.
		/// </summary>
		[SerializeField]
		private int nTurnToUpgradeMinCellCount = 4;

		[SerializeField]
		private int upgradeMinCellCount = 1;

		[SerializeField]
		private int colorStep = 10;

		[SerializeField]
		private int coinsPerVideo = 10;
		[SerializeField]
		public int numberOfPlayToShowInterstitial = 3;

		/// <summary>
		/// StartGame copies these start values into the current bounds, and CreateBrick draws each
		/// brick's hit count between the current bounds, both ends included.
		/// </summary>
		private int startMinCellCount = 1;
		private int startMaxCellCount = 2;

		private int currentMinCellCount;
		private int currentMaxCellCount;

		[SerializeField]
		private Color[] cellColors;

		/// <summary>
		/// CreateLine draws a value in [0, sum of these three): below brickProbability gives a
		/// brick, below brick plus power-up gives a pickup, and anything else leaves the slot
		/// empty. With 0.3, 0.1 and 0.2, a draw of 0.35 gives a pickup and 0.5 leaves the slot
		/// empty.
		/// </summary>
		[SerializeField]
		private float emptyProbabilty = 0.2f;
		[SerializeField]
		private float brickProbability = 0.3f;
		[SerializeField]
		private float powerUpProbability = 0.1f;
		private float maxSpawnProbability;

		/// <summary>
		/// Paired by index with brickProbabilities, and Start throws if the lengths differ. The
		/// weights need not sum to 1, because CreateBrick draws up to their total.
		/// </summary>
		[SerializeField]
		private Cell[] brickPrefabs;

		[SerializeField]
		private float[] brickProbabilities;

		[SerializeField]
		private AddBall addBallPrefab;

		/// <summary>
		/// In CreatePowerUp, a Random.value below this spawns an AddBall and anything else spawns
		/// an AddCoin.
		/// </summary>
		[SerializeField]
		[Range(0f, 1f)]
		private float addBallProbability = 0.75f;

		[SerializeField]
		private AddCoin addCoinPrefab;

		[SerializeField]
		private BoxCollider2D leftWall;
		[SerializeField]
		private BoxCollider2D rightWall;
		[SerializeField]
		private BoxCollider2D bottomWall;
		[SerializeField]
		private BoxCollider2D topWall;

		[SerializeField]
		private Transform background;

		[SerializeField]
		private UIManager uiManager;

		[SerializeField]
		private Player player;

		private Rect screenRect;

		/// <summary>
		/// Edge length of one grid cell in world units, also used as the scale factor for cells,
		/// player and balls.
		/// </summary>
		private float stepX;
		/// <summary>
		/// Sum of brickProbabilities, accumulated in SetUpGrid, which runs once from Start.
		/// </summary>
		private float maxCellProbability;

		/// <summary>
		/// Live grid objects. Spawners add to it, and the hit or pickup callbacks remove entries so
		/// that CheckLoose and the teardown loops only see objects still in play.
		/// </summary>
		private List<Transform> cells;

		private Transform gridContainer;
		/// <summary>
		/// Set provisionally in SetUpGrid and replaced in SetUpLevelBounds, where it positions the
		/// bottom wall.
		/// </summary>
		private Vector3 bottomLimit;

		private int nTurn;
		/// <summary>
		/// AddBall pickups collected during a turn, turned into balls at the start of the next turn
		/// and reset to zero on a loss.
		/// </summary>
		private int ballToAddCount;
		/// <summary>
		/// Gems still to collect in the current level; nMaxBricks caps the bricks spawned over a
		/// whole game, and nBricks counts them.
		/// </summary>
		public int nGemsCollect;
		public int nMaxBricks;
		public int nBricks;
		public int dodgeLevel;
		public bool levelCleared;
		public Text textDodgeLevel;
		/// <summary>
		/// Set once the guaranteed turn-1 AddBall is placed, so each line gets at most one;
		/// NextTurnCoroutine resets it before every line.
		/// </summary>
		public bool powerUpOnTurn1 = false;
		public GameObject buttonReplay;

		[SerializeField]
		public AudioSource source;

		[SerializeField]
		private AudioClip gameOver;

		/// <summary>
		/// The height of the bottom of the screen
		/// </summary>
		private float bottomBorderHeight;

		private static readonly string VerySimpleAdsURL = "https://store.example/ads";
		private static readonly string VerySimpleRateURL = "https://store.example/rate";

		/// <summary>
		/// Start is called on the frame when a script is enabled just before
		/// any of the Update methods is called the first time.
		/// </summary>
		private void Start()
		{
			if (brickPrefabs.Length != brickProbabilities.Length)
			{
				throw new Exception("Cell Prefabs and Probabilities don't have the same length !");
			}

			// Order matters: SetUpGrid needs screenRect for stepX, SetUpLevelBounds needs
			// gridContainer and stepX, and SetUpPlayer needs stepX and screenRect.
			SubscribeToUIManager();
			SetUpScreen();
			SetUpGrid();
			SetUpLevelBounds();
			SetUpPlayer();
		}

		/// <summary>
		/// Subscribes to the user interface manager events.
		/// </summary>
		private void SubscribeToUIManager()
		{
			uiManager.PlayButtonClicked += OnPlayButtonClicked;
			uiManager.ReplayButtonClicked += OnReplayButtonClicked;
		}

		/// <summary>
		/// Called on the play button clicked.
		/// </summary>
		private void OnPlayButtonClicked()
		{
			StartGame();
		}

		/// <summary>
		/// Level 3 gives 6 gems to collect and allows at most 6 bricks in total.
		/// </summary>
		public void SetGameDifficultyLevel()
		{
			nGemsCollect = dodgeLevel * 2;
			nMaxBricks = nGemsCollect;
		}

		/// <summary>
		/// Clamps at zero and shows COMPLETED once it is reached; levelCleared is only acted on in
		/// OnTurnEnded, so the current turn finishes before LevelCleared runs.
		/// </summary>
		public void MinusOneGem()
		{
			if (nGemsCollect > 0)
			{
				nGemsCollect--;
			}
			if (nGemsCollect == 0)
			{
				uiManager.hudCurrentScore.text = "COMPLETED";
			}
			else
			{
				uiManager.SetHUDCurrentScore(nGemsCollect);
			}

			if (nGemsCollect <= 0)
			{
				levelCleared = true;
			}
			else
			{
				levelCleared = false;
			}
		}

		/// <summary>
		/// Called on the replay button clicked.
		/// </summary>
		private void OnReplayButtonClicked()
		{
			uiManager.DisplayGameOver(false);
			StartGame();
		}

		/// <summary>
		/// Called on the main menu button clicked.
		/// </summary>
		private void OnMainMenuButtonClicked()
		{
			uiManager.DisplayGameOver(false);
			uiManager.DisplayTitlecard(true);
		}

		private void StartGame()
		{
			uiManager.DisplayHUD(true);

			// nBricks is reset only here, so the nMaxBricks cap covers a whole game, not a single
			// line.
			nTurn = 1;
			nBricks = 0;

			currentMinCellCount = startMinCellCount;
			currentMaxCellCount = startMaxCellCount;

			// StartCoroutine runs NextTurnCoroutine up to its first wait, so the first line is
			// created and moved before the lines after this call run.
			StartPlayer();
			NextTurn();

			SetGameDifficultyLevel();

			SetUpDodgeGamePanel();
			levelCleared = false;
		}

		/// <summary>
		/// Refreshes the level arrows, the saved GEMS and HEARTHS counts (PlayerPrefs returns 0 for
		/// a missing key), the level label and the remaining-gem display.
		/// </summary>
		public void SetUpDodgeGamePanel()
		{
			HandleDodgeArrows();
			GM.gm.sm.textGemsDodgeGame.text = "" + PlayerPrefs.GetInt("GEMS");
			GM.gm.sm.textHearthsDodgeGame.text = "" + PlayerPrefs.GetInt("HEARTHS");
			textDodgeLevel.text = "LEVEL: " + GM.gm.mgm.miniGameLevel + "/100";

			if (nGemsCollect == 0)
			{
				uiManager.hudCurrentScore.text = "COMPLETED";
			}
			else
			{
				uiManager.SetHUDCurrentScore(nGemsCollect);
			}
			buttonReplay.SetActive(true);
			uiManager.DisplayGameOver(false);

		}
		public void DodgeGameClear()
		{
			// Walks backwards so that RemoveAt never shifts an index not yet visited.
			for (int i = cells.Count - 1; i > -1; i--)
			{
				Destroy(cells[i].gameObject);
				cells.RemoveAt(i);
			}
			DisplayPlayer(false);

			uiManager.DisplayHUD(false);
			uiManager.DisplayGameOver(false);
			uiManager.DisplayTitlecard(true);
		}

		public void LevelCleared()
		{
			for (int i = cells.Count - 1; i > -1; i--)
			{
				Destroy(cells[i].gameObject);
				cells.RemoveAt(i);
			}
			DisplayPlayer(false);

			uiManager.DisplayHUD(false);
			uiManager.DisplayGameOver(false);
			uiManager.DisplayTitlecard(true);

			// Outside game view the level advances in place; in game view the cleared screen is
			// shown and GameOver hides the grid, with the cells list already empty here.
			if (!GM.gm.tm.gameView)
			{
				if (GM.gm.tm.soundFXOn)
				{
					GM.gm.audioSuccess.Play();
				}
				LevelUp();
				SetGameDifficultyLevel();
				SetUpDodgeGamePanel();

				GM.gm.shopm.GetComponent<UnityAds>().CountVideoInSkillMode();
			}
			else
			{
				GM.gm.mgm.ShowLevelCleared();
				GameOver();
				buttonReplay.SetActive(false);

			}
		}

		public void NextLevelClick()
		{
			GM.gm.sm.PlayClickSoundOnClick();
			dodgeLevel++;
			// Mirrors the level as a string on the mini-game manager for other UI.
			GM.gm.mgm.miniGameLevel = "" + dodgeLevel;
			DodgeGameClear();
			SetGameDifficultyLevel();
			SetUpDodgeGamePanel();
		}

		public void PreviousLevelClick()
		{
			GM.gm.sm.PlayClickSoundOnClick();
			// No lower bound is applied here; HandleDodgeArrows hides this button at level 1 or
			// below.
			dodgeLevel--;
			GM.gm.mgm.miniGameLevel = "" + dodgeLevel;
			DodgeGameClear();
			SetGameDifficultyLevel();
			SetUpDodgeGamePanel();
		}

		public void LevelUp()
		{
			dodgeLevel++;
			GM.gm.mgm.miniGameLevel = "" + dodgeLevel;
			// The saved best level (default 1) only rises, and the reward only fires on a new
			// best: with 4 saved, reaching 5 saves 5 and gives a reward, while replaying 2 up to 3
			// does neither.
			if (PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6", 1) < dodgeLevel)
			{
				PlayerPrefs.SetInt("CURRENT_LEVEL_GAME6", dodgeLevel);
				PlayerPrefs.Save();
				GM.gm.mgm.miniGameNumber = "6";
				GM.gm.cm.ShowLevelUpReward();
			}
		}

		/// <summary>
		/// Sets up grid and the grid's container.
		/// </summary>
		private void SetUpGrid()
		{
			// Splits the shorter screen side into numberOfColumn + 2 slots; with width 5.6, height
			// 10 and 7 columns, stepX is 5.6 / 9, about 0.62.
			stepX = Mathf.Min(screenRect.width, screenRect.height) / (numberOfColumn + 2);

			gridContainer = new GameObject("Grid").transform;

			cells = new List<Transform>();

			// Max probability
			for (int i = 0; i < brickProbabilities.Length; i++)
			{
				maxCellProbability += brickProbabilities[i];
			}

			maxSpawnProbability = brickProbability + powerUpProbability + emptyProbabilty;

			bottomLimit = new Vector3(0, gridContainer.position.y - (numberOfColumn + 1.5f) * stepX, 0);
		}

		/// <summary>
		/// Creates a new line of cells.
		/// </summary>
		private void CreateLine()
		{
			float probability, randValue;

			for (var i = 0; i < numberOfColumn; i++)
			{
				probability = brickProbability;
				randValue = UnityEngine.Random.Range(0, maxSpawnProbability);

				if (randValue < probability)
				{
					CreateBrick(i, 0);
				}
				else
				{
					probability += powerUpProbability;
					// On turn 1, the first slot that is not a brick gets an AddBall whatever the
					// draw or the brick cap, so the player can always gain a ball early.
					if (nTurn == 1 && !powerUpOnTurn1)
					{
						powerUpOnTurn1 = true;
						AddBall powerUp = Instantiate(addBallPrefab);
						powerUp.OnCollision += AddBall_OnCollision;
						Transform cell = powerUp.transform;
						cell.SetParent(gridContainer);
						cell.localPosition = GetPositionFromModel(i, 0);
						cell.localScale *= stepX;
						cells.Add(cell);
					}
					else {
						// Pickups only spawn while the game's brick count is within nMaxBricks.
						if (randValue < probability && nBricks <= nMaxBricks)
						{
							CreatePowerUp(i, 0); //randValue Between 0 and probability
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves the active grid lower.
		/// </summary>
		private void MoveGrid()
		{
			Vector3 nextPosition;

			foreach (Transform cell in cells)
			{
				// Each cell is tweened one step down over 0.5 seconds, matching the wait in
				// NextTurnCoroutine.
				nextPosition = cell.position - Vector3.up * stepX;
				cell.DOMove(cell.position, nextPosition, 0.5f);
			}
		}

		/// <summary>
		/// Starts the next turn.
		/// </summary>
		private void NextTurn()
		{
			uiManager.SetHUDCurrentScore(nGemsCollect);
			StartCoroutine(NextTurnCoroutine());
		}

		/// <summary>
		/// Starts the next turn as a coroutine.
		/// </summary>
		/// <returns>The Coroutine</returns>
		private IEnumerator NextTurnCoroutine()
		{
			powerUpOnTurn1 = false;
			// The new line is created at row 0 and then moved with everything else, so it settles
			// one step below the container origin.
			CreateLine();
			MoveGrid();
			UpgradeDifficulty();

			if (CheckLoose())
			{
				ballToAddCount = 0;
				if (GM.gm.tm.soundFXOn)
				{
					source.PlayOneShot(gameOver);
				}
				yield return new WaitForSeconds(0.5f);
				GameOver();
			}

			else
			{
				yield return new WaitForSeconds(0.5f);

				// Grants the balls picked up during the previous turn before the player may shoot
				// again.
				for (int i = 0; i < ballToAddCount; i++)
				{
					player.AddBall();
				}

				ballToAddCount = 0;
				player.StartTurn();
			}
		}

		/// <summary>
		/// Ends the game.
		/// </summary>
		private void GameOver()
		{
			for (int i = cells.Count - 1; i > -1; i--)
			{
				Destroy(cells[i].gameObject);
				cells.RemoveAt(i);
			}
			DisplayPlayer(false);

			uiManager.DisplayHUD(false);
			uiManager.DisplayGameOver(true);

			// The && terms bind before the ||, so a potion is lost when the level is not COMPLETED
			// and either, in free play, the saved best level is above 5, or, from the story, the
			// current level is above 5.
			if (PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6", 1) > 5 && !GM.gm.mgm.miniGameFromStory && uiManager.hudCurrentScore.text != "COMPLETED" || dodgeLevel > 5 && GM.gm.mgm.miniGameFromStory && uiManager.hudCurrentScore.text != "COMPLETED")
			{
				GM.gm.cm._addHearths = -1;
				GM.gm.cm.AddHearths();
				GM.gm.dodgeGamePanel.GetComponent<Animator>().SetTrigger("PotionLost");
        GM.gm.shopm.CheckIfPlayerIsOutOfPotions();
        GM.gm.mgm.textPotionsGame6.text = GM.gm.cm._currentHearths.ToString();
			}
		}

		/// <summary>
		/// Displays the player.
		/// </summary>
		private void DisplayPlayer(bool isShown)
		{
			player.gameObject.SetActive(isShown);
		}

		/// <summary>
		/// Upgrades difficulty of the game every few turns.
		/// </summary>
		private void UpgradeDifficulty()
		{
			// With the defaults, turn 1 raises the maximum from 2 to 4 after its line is built,
			// and turn 4 raises the minimum to 2.
			if (nTurn % nTurnToUpgradeMinCellCount == 0)
			{
				currentMinCellCount += upgradeMinCellCount;
			}

			if (nTurn % (nTurnToUpgradeMaxCellCount) == 0)
			{
				currentMaxCellCount += upgradeMaxCellCount;
			}
		}

		/// <summary>
		/// Checks if the player is lost.
		/// </summary>
		/// <returns>true if the player loose, else false</returns>
		private bool CheckLoose()
		{
			// An empty grid never loses.
			if (cells.Count == 0)
			{
				return false;
			}

			for (var i = 0; i < cells.Count; i++)
			{
				// Pickups and gems resting low never cause a loss.
				if (cells[i].CompareTag(Constants.PICKABLE_TAG) || cells[i].CompareTag(Constants.PICKABLE_GEM))
				{
					continue;
				}

				Vector3 pos = cells[i].position;
				// Ignores colliders on layers 9 and 10 for the downward ray.
				int layerMask = (1 << 9) | (1 << 10);
				layerMask = ~layerMask;
				RaycastHit2D hit = Physics2D.Raycast(pos, -Vector3.up, stepX * 2.25f, layerMask);

				if (!hit)
				{
					return false;
				}

				// Only the first non-pickup cell in list order, the earliest spawned still alive,
				// is tested: the result is whether its ray within 2.25 steps meets a floor-tagged
				// collider.
				return hit.collider.CompareTag(Constants.FLOOR_TAG);
			}

			return false;
		}

		/// <summary>
		/// Called on the end of turn.
		/// </summary>
		private void OnTurnEnded()
		{
			// Runs through the player's TurnEnded event, subscribed in SetUpPlayer.
			if (!levelCleared)
			{
				nTurn++;
				NextTurn();
			}
			else if (levelCleared) {
				LevelCleared();
			}
		}

		/// <summary>
		/// Creates a random power up in a cell.
		/// </summary>
		private void CreatePowerUp(int x, int y)
		{
			float randomValue = UnityEngine.Random.value;

			Transform powerUp;

			if (randomValue < addBallProbability)
			{
				AddBall addBall = Instantiate(addBallPrefab);
				// Subscribes so that the pickup leaves cells and adds to ballToAddCount; AddCoin
				// pickups only leave cells.
				addBall.OnCollision += AddBall_OnCollision;

				powerUp = addBall.transform;
			}
			else
			{
				AddCoin addCoin = Instantiate(addCoinPrefab);
				addCoin.OnCollision += AddCoin_OnCollision;

				powerUp = addCoin.transform;
			}

			powerUp.SetParent(gridContainer);
			powerUp.localPosition = GetPositionFromModel(x, y);
			powerUp.localScale *= stepX;

			cells.Add(powerUp);
		}

		/// <summary>
		/// Called on the add ball power up collided.
		/// </summary>
		/// <param name="sender">The power up</param>
		private void AddBall_OnCollision(AddBall sender)
		{
			cells.Remove(sender.transform);

			ballToAddCount++;
		}

		/// <summary>
		/// Called on the add coin power up collided.
		/// </summary>
		/// <param name="sender">The power up</param>
		private void AddCoin_OnCollision(AddCoin sender)
		{
			cells.Remove(sender.transform);
		}

		/// <summary>
		/// Creates a random cell in a container at position.
		/// </summary>
		/// <param name="x">x position</param>
		/// <param name="y">y position</param>
		private void CreateBrick(int x, int y)
		{
			// Weighted pick over cumulative weights: with weights 0.5, 0.3 and 0.2, a draw of 0.65
			// passes 0.5, falls below 0.8 and selects prefab 1.
			float randomValue = UnityEngine.Random.Range(0f, maxCellProbability);
			float probability = 0;

			Cell cell = null;

			// Select cell
			for (int i = 0; i < brickPrefabs.Length; i++)
			{
				probability += brickProbabilities[i];

				if (randomValue < probability)
				{
					// Counts the brick even past the cap, and the check below then skips building
					// it.
					nBricks++;
					if (nBricks <= nMaxBricks)
					{
						cell = Instantiate(brickPrefabs[i]);
					}
					break;
				}
			}
			if (nBricks > nMaxBricks)
			{
				return;
			}
			cell.transform.SetParent(gridContainer);
			cell.gameObject.name += "_" + x;
			cell.transform.localScale *= stepX;
			cell.transform.localPosition = GetPositionFromModel(x, y);

			cell.OnDestroyedByBall += Cell_OnDestroyedByBall;

			cells.Add(cell.transform);

			// The integer Range excludes its upper end, hence the +1, so the maximum itself can be
			// drawn.
			int count = UnityEngine.Random.Range(currentMinCellCount, currentMaxCellCount + 1);

			cell._count = count;
			cell.SetCount(count);
			cell.SetColors(cellColors, colorStep);
		}

		/// <summary>
		/// Called when the cell is destroyed by ball
		/// </summary>
		/// <param name="sender">The cell</param>
		private void Cell_OnDestroyedByBall(IHitableByBall sender)
		{
			// The sender has to be a component for this cast and for removing its transform from
			// cells.
			MonoBehaviour cell = (MonoBehaviour)sender;

			cells.Remove(cell.transform);
		}

		/// <summary>
		/// Gets position on the grid from it's model.
		/// </summary>
		/// <param name="x">x position</param>
		/// <param name="y">y position</param>
		/// <returns>Position in Real World Position</returns>
		private Vector3 GetPositionFromModel(int x, int y)
		{
			// Column 0 sits one step right of the container and column 6 seven steps right; rows
			// grow downward.
			Vector3 pos = new Vector3(stepX + x * stepX, -y * stepX, 0);
			return pos;
		}

		/// <summary>
		/// Sets up the player.
		/// </summary>
		private void SetUpPlayer()
		{
			player.transform.localScale *= stepX;
			player.Speed = speed;
			player.SpawnFrequency = spawnFrequency;
			player.BallScale = stepX;

			player.ScreenRect = screenRect;
			player.SetUpTrajectoryDots();
			player.TurnEnded += OnTurnEnded;
		}

		/// <summary>
		/// Starts the player.
		/// </summary>
		private void StartPlayer()
		{
			// Places the player 5% above the bottom border height, measured from the screen
			// bottom.
			player.transform.position = new Vector3(0, screenRect.yMin + bottomBorderHeight * 1.05f, 0);

			player.SetUpBalls();
			DisplayPlayer(true);
		}

		/// <summary>
		/// Sets up the screen.
		/// </summary>
		private void SetUpScreen()
		{
			screenRect = CameraTools.GetScreenRect();
		}

		/// <summary>
		/// Sets up the game's bounds.
		/// </summary>
		private void SetUpLevelBounds()
		{
			GameObject dodgeCam = GameObject.FindGameObjectWithTag("DodgeCamera");
			Camera camera = dodgeCam.GetComponent<Camera>();
			// An orthographic camera's size is half its view height.
			float height = (2f * camera.orthographicSize); // This is your height because .orthographicSize is half of your height 
			float width = height * camera.aspect;          // Followed by an aspect ratio ( 2.0 for 2:1 aspect )
			float ratio = width / height;
			Debug.Log("Ratio: " + ratio);

			float blockHeight = (numberOfRow + 1) * stepX;
			float extraSpace = height - blockHeight;
			float topBorderHeight;
			// Screens wider than 0.65 width-to-height put three quarters of the spare height on
			// top; with height 10, stepX 0.62 and 8 rows, the spare 4.4 becomes 3.3 on top and 1.1
			// below.
			if (ratio > 0.65)
			{
				topBorderHeight = extraSpace * 0.75f;
				bottomBorderHeight = extraSpace * 0.25f;
			}
			else
			{
				topBorderHeight = extraSpace * 0.5f;
				bottomBorderHeight = extraSpace * 0.5f;
			}

			float stepXHalf = stepX / 2;

			// Provisional position; the final x is set at the end of this method from the
			// background width.
			gridContainer.position = new Vector3(screenRect.xMin + stepXHalf, screenRect.yMax - stepXHalf - topBorderHeight);

			bottomLimit = new Vector3(0, screenRect.yMin + bottomBorderHeight, 0);

			Vector2 horizontalSize = new Vector2(screenRect.width + 1, 0.1f);
			Vector2 verticalSize = new Vector2(0.1f, screenRect.height + 1);

			topWall.transform.position = new Vector3(0, screenRect.yMax - topBorderHeight, 0);
			topWall.size = horizontalSize;

			// Sits an eighth of a step below the playable bottom.
			bottomWall.transform.position = bottomLimit - 0.125f * stepX * Vector3.up;
			bottomWall.size = horizontalSize;

			leftWall.transform.position = new Vector3(screenRect.xMin, 0, 0);
			leftWall.size = verticalSize;

			rightWall.transform.position = new Vector3(screenRect.xMax, 0, 0);
			rightWall.size = verticalSize;

			// Background spans the shorter screen side by the brick area, plus 0.6 each way,
			// centred between the top and bottom walls.
			background.localScale = new Vector3(Mathf.Min(screenRect.width, screenRect.height) + 0.6f, blockHeight + 0.6f, 0);
			background.transform.position = (topWall.transform.position + bottomWall.transform.position) / 2;

			// Moves the side walls in from the screen edges to half a step inside the background
			// edges.
			leftWall.transform.position = new Vector3(-background.localScale.x / 2 + stepXHalf, 0, 0);
			rightWall.transform.position = new Vector3(background.localScale.x / 2 - stepXHalf, 0, 0);

			gridContainer.position = new Vector3(-background.localScale.x / 2 + stepXHalf, screenRect.yMax - stepXHalf - topBorderHeight);
		}

		public void HandleDodgeArrows()
		{
			if (GM.gm.tm.gameView)
			{
				GM.gm.buttonPreviousDodge.SetActive(false);
				GM.gm.buttonNextDodge.SetActive(false);

				return;
			}
			// At or past the saved best level there is no next arrow; below 100, the
			// instant-complete button is priced from requiredGems at this level and rounded half
			// up, so 12.4 shows 12 and 12.5 shows 13.
			if (GM.gm.dodgeGameManager.dodgeLevel >= PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6", 1))
			{
				GM.gm.buttonNextDodge.SetActive(false);

				if (GM.gm.dodgeGameManager.dodgeLevel < 100)
				{
					GM.gm.mgm.buttonInstantDodge.SetActive(true);
					GM.gm.mgm.completeCost = (GM.gm.cm.requiredGems[GM.gm.dodgeGameManager.dodgeLevel] * 1f);
					GM.gm.mgm.roundedCost = (int)(GM.gm.mgm.completeCost + 0.5f);
					GM.gm.mgm.buttonInstantDodge.GetComponentInChildren<Text>().text = "" + GM.gm.mgm.roundedCost;
				}
				else
				{
					GM.gm.mgm.buttonInstantDodge.SetActive(false);
				}
			}
			else
			{
				if (GM.gm.dodgeGameManager.dodgeLevel < 100)
				{
					GM.gm.buttonNextDodge.SetActive(true);
					GM.gm.buttonNextDodge.SetActive(true);
					GM.gm.buttonNextDodge.GetComponent<Image>().color = new Color32(255, 255, 225, 255);
					GM.gm.buttonNextDodge.GetComponent<Button>().interactable = true;
				}
				else
				{
					GM.gm.buttonNextDodge.SetActive(false);
				}

				if (!GM.gm.mgm.miniGameFromStory)
				{
					GM.gm.mgm.buttonInstantDodge.SetActive(false);
				}
			}

			// Levels start at 1, so the previous arrow is hidden at 1 or below.
			if (GM.gm.dodgeGameManager.dodgeLevel <= 1)
			{
				GM.gm.buttonPreviousDodge.SetActive(false);
			}
			else
			{
				GM.gm.buttonPreviousDodge.SetActive(true);
				GM.gm.buttonPreviousDodge.GetComponent<Image>().color = new Color32(255, 255, 225, 255);
				GM.gm.buttonPreviousDodge.GetComponent<Button>().interactable = true;
			}

		}
	}
}
