/*
 * Reads the player's progress from PlayerPrefs, reports it to three leaderboards and opens the
 * leaderboard view; it also runs a timed screenshot-share sequence. A toplist click plays a sound,
 * then UpdateLeaderboard refreshes the skill fields through CheckMaxSkillLvls and gems through
 * GM.gm.cm before reporting. A share click starts a coroutine that calls three VSSHARE steps half
 * a second apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using TalroDor.social;
using TalroDor.SharingSystem;

public class Sharing : MonoBehaviour
{
    /// <summary>
    /// Sum of the six level fields below; each defaults to 1, so the minimum is 6.
    /// </summary>
    public int totalSkillLvl;
    public int maxLockLvl;
    public int maxDaggerLvl;
    public int maxDexLvl;
    public int maxPuzzleLvl;
    public int maxJumpLvl;
    public int maxDodgeLvl;

    public void OnShareClick()
    {

        StartCoroutine(ShareButton());
    }

    IEnumerator ShareButton()
    {
        VSSHARE.DOTakeScreenShot();
        // Half-second pauses separate the screenshot, the open step and the icon click.
        yield return new WaitForSeconds(0.5f);
        VSSHARE.DOOpenScreenshotButton();
        yield return new WaitForSeconds(0.5f);
        VSSHARE.DOOnclickedOnIconScreenshot();
    }

    public void CheckMaxSkillLvls()
    {
        // Only this key is a MAX_LEVEL entry; the others are CURRENT_LEVEL keys. Any missing key
        // counts as 1.
        maxLockLvl = PlayerPrefs.GetInt("MAX_LEVEL_GAME1", 1);
        maxDaggerLvl = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2", 1);
        maxDexLvl = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME3", 1);
        maxPuzzleLvl = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME4", 1);
        maxJumpLvl = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME5", 1);
        maxDodgeLvl = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6", 1);
        totalSkillLvl = maxLockLvl + maxDaggerLvl + maxDexLvl + maxPuzzleLvl + maxJumpLvl + maxDodgeLvl;
    }

    public void UpdateLeaderboard()
    {
        // Runs first so totalSkillLvl is current when reported below.
        CheckMaxSkillLvls();
        GM.gm.cm.CheckCurrentGems();
        int currentGems = GM.gm.cm._currentGems;

        // Starts at 1; each key equal to 2 adds one, so five unlocked stories give 6.
        int allTimeStories = 1;
        if (PlayerPrefs.GetInt("EXTRA_STORY_2_UNLOCKED",1) == 2)
        {
            allTimeStories += 1;
        }
        if (PlayerPrefs.GetInt("EXTRA_STORY_3_UNLOCKED",1) == 2)
        {
            allTimeStories += 1;
        }
        if (PlayerPrefs.GetInt("EXTRA_STORY_4_UNLOCKED",1) == 2)
        {
            allTimeStories += 1;
        }
        if (PlayerPrefs.GetInt("EXTRA_STORY_6_UNLOCKED",1) == 2)
        {
            allTimeStories += 1;
        }
        if (PlayerPrefs.GetInt("EXTRA_STORY_7_UNLOCKED",1) == 2)
        {
            allTimeStories += 1;
        }

        LeaderboardManager.ReportScore("YOUR_LEADERBOARD_ID_SKILL", totalSkillLvl);
        LeaderboardManager.ReportScore("YOUR_LEADERBOARD_ID_GEMS", currentGems);
        LeaderboardManager.ReportScore("YOUR_LEADERBOARD_ID_STORIES", allTimeStories);

        LeaderboardManager.ShowLeaderboardUI();
    }

    public void OnToplistClick()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        UpdateLeaderboard();
    }
}
