using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Canvas of the spell battle (game "2"): the level in play, its arrows in practice, and what a
/// won battle leads to.
/// </summary>
public class CanvasManager : Singleton<CanvasManager>
{
	public Button buttonLastLevel;
	public Button buttonNextLevel;

	private int level;

	/// <summary>
	/// Practice arrows for the level about to be played: back from level 2 on, on up to the saved
	/// level.
	/// </summary>
	public void SetButtons()
	{
		int played = int.Parse(GM.gm.mgm.miniGameLevel);
		GM.gm.buttonPreviousDagger.SetActive(played > 1);
		GM.gm.buttonNextDagger.SetActive(played < PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1) && played < 100);

		// The instant clear's practice price is the level played's, at the single rate.
		GM.gm.mgm.buttonInstantSpell.SetActive(played < 100);
		if (played < 100)
		{
			GM.gm.mgm.completeCost = GM.gm.cm.requiredGems[played] * 1f;
			GM.gm.mgm.roundedCost = (int)(GM.gm.mgm.completeCost + 0.5f);
			GM.gm.mgm.buttonInstantSpell.GetComponentInChildren<Text>().text = GM.gm.mgm.roundedCost.ToString();
		}
	}

	/// <summary>
	/// Starts a battle at this level, read from the LevelManager's list; reset clears the spells
	/// of the last battle.
	/// </summary>
	public void PlayLevel(int level, bool reset)
	{
		this.level = level;
		GM.gm.mgm.miniGameLevel = level.ToString();
		PlayerPrefs.SetInt(Constant.LAST_LEVEL_PLAYED, level);
		GM.gm.daggerGameManager.Play(GM.gm.levelManager.GetLevel(level), level, reset);
	}

	public void OnLastLevelClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		PlayLevel(level - 1, true);
		SetButtons();
	}

	public void OnNextLevelClick()
	{
		GM.gm.sm.PlayClickSoundOnClick();
		PlayLevel(level + 1, true);
		SetButtons();
	}

	/// <summary>
	/// A won battle: the level-cleared panel in the story; in practice the next level, saved in
	/// CURRENT_LEVEL_GAME2 with its reward when it is new.
	/// </summary>
	public void AnimationCameraSuccess()
	{
		if (GM.gm.tm.gameView)
		{
			GM.gm.mgm.ShowLevelCleared();
			return;
		}

		if (level < 100 && PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1) < level + 1)
		{
			PlayerPrefs.SetInt("CURRENT_LEVEL_GAME2", level + 1);
			PlayerPrefs.Save();
			GM.gm.mgm.miniGameNumber = "2";
			GM.gm.mgm.miniGameLevel = (level + 1).ToString();
			GM.gm.cm.ShowLevelUpReward();
		}
		PlayLevel(level < 100 ? level + 1 : level, true);
		SetButtons();

		GM.gm.shopm.GetComponent<UnityAds>().CountVideoInSkillMode();
	}
}
