using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle of the spell game (game "2"). The enemy's ward turns while the game is open and the
/// battle not over; each tap casts a spell that lodges in the ward where it faces the player. A
/// spell cast where an earlier one faces the player is blocked and loses the battle; landing the
/// level's spells wins it.
/// </summary>
public class DaggerGameManager : MonoBehaviour
{
	public Sequence sequence;
	public bool success;
	public bool isGameOver;

	[SerializeField] private Text textLevel;
	[SerializeField] private Text textSpells;
	[SerializeField] private Text textEnemy;
	[SerializeField] private Text textCue;
	[SerializeField] private ParticleExplosionLogic explosion;

	// Degrees either side of a lodged spell that block a new one.
	private const float blockAngle = 20f;

	private readonly List<float> lodged = new List<float>();
	private Level battle;
	private int level;
	private int spellsLeft;
	private float wardAngle;

	private void OnEnable()
	{
		InputTouch.OnTouchScreen += OnTouchScreen;
	}

	private void OnDisable()
	{
		InputTouch.OnTouchScreen -= OnTouchScreen;
	}

	/// <summary>
	/// Starts a battle on this level's data.
	/// </summary>
	public void Play(Level data, int number, bool reset)
	{
		battle = data;
		level = number;
		spellsLeft = data.spellCount;
		success = false;
		isGameOver = false;
		if (reset)
		{
			lodged.Clear();
			wardAngle = 0;
		}
		sequence.Kill();
		sequence = DOTween.Sequence();
		textEnemy.text = GM.gm.mgm.enemyAvatar;
		Show(string.Empty);
	}

	// Where the ward faces the player, in the ward's own degrees.
	private float Facing
	{
		get { return ((270f - wardAngle) % 360f + 360f) % 360f; }
	}

	private bool Blocked
	{
		get
		{
			foreach (float angle in lodged)
			{
				float apart = Mathf.Abs(angle - Facing) % 360f;
				if (apart < blockAngle || apart > 360f - blockAngle)
					return true;
			}
			return false;
		}
	}

	private void Update()
	{
		if (isGameOver || GM.gm.shopm.SHOP_OPEN || GM.gm.cm.REWARD_OPEN || GM.gm.cm._currentHearths <= 0)
			return;

		wardAngle += battle.rotationSpeed * Time.deltaTime;
		Show(Blocked ? string.Empty : "TAP!");
	}

	private void OnTouchScreen(Vector2 position)
	{
		if (isGameOver)
			return;

		if (Blocked)
		{
			Lost();
			return;
		}

		lodged.Add(Facing);
		spellsLeft--;
		Show(string.Empty);
		if (spellsLeft == 0)
		{
			success = true;
			PlaySoundSuccess();
			isGameOver = true;
			Instantiate(explosion).Do();
			CanvasManager.Instance.AnimationCameraSuccess();
		}
	}

	/// <summary>
	/// A blocked spell loses the battle. It costs a potion above level 5 (the saved level in
	/// practice, the story's level in the story); the battle starts again a moment later.
	/// </summary>
	private void Lost()
	{
		isGameOver = true;
		Show("BLOCKED");
		if ((PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1) > 5 && !GM.gm.mgm.miniGameFromStory) || (level > 5 && GM.gm.mgm.miniGameFromStory))
		{
			GM.gm.cm._addHearths = -1;
			GM.gm.cm.AddHearths();
			GM.gm.shopm.CheckIfPlayerIsOutOfPotions();
			GM.gm.mgm.textPotionsGame2.text = GM.gm.cm._currentHearths.ToString();
		}
		StartCoroutine(NewBattle());
	}

	private IEnumerator NewBattle()
	{
		yield return new WaitForSeconds(1f);
		CanvasManager.Instance.PlayLevel(level, true);
	}

	public void PlaySoundSuccess()
	{
		if (GM.gm.tm.soundFXOn)
		{
			GM.gm.audioSuccess.Play();
		}
	}

	private void Show(string cue)
	{
		textLevel.text = "LEVEL " + level;
		textSpells.text = spellsLeft.ToString();
		textCue.text = cue;
	}
}
