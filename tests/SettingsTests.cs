/*
 * Drives the game through a Launch session by naming button handlers and timed waits. It then
 * checks PlayerPrefs keys, panel visibility, printed output and engine objects for settings, the
 * rate and share prompts, leaderboards and the story-checking robots. Most tests first open the
 * settings menu with OnSettingsExpandCollapseClick. Launch.Saved seeds a save before start, and
 * Restart is used where a setting must survive a relaunch. Several tests end with Launch.NoErrors
 * as a last check.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 17, 18, 51, 52, 54 to 60: settings, the device's services and the story-checking robots.</summary>
public class SettingsTests
{
    [Fact]
    public void MusicAndSoundEffectsSwitchOffAndStayOff()
    {
        Launch game = new Launch();
        AudioSource click = GM.gm.sm.GetComponent<AudioSource>();
        game.Do("SettingsController.OnSettingsExpandCollapseClick");
        // The count is taken after the menu has opened, so only the next three presses are
        // measured, and the test expects them to add just two plays.
        int plays = click.plays;
        game.Do("SettingsController.OnMusicSettingsClick", "SettingsController.OnSoundFXSettingsClick");
        Assert.Equal(0, PlayerPrefs.GetInt("MUSIC_ON"));
        Assert.False(GM.gm.sm.gameMusic.GetComponent<AudioSource>().enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("SOUNDFX_ON"));
        game.Do("SettingsController.OnCreditsSettingsClick");
        Assert.Equal(plays + 2, click.plays);

        // The relaunch shows that both switches persisted: tm reports them off without any press
        // in the new session.
        Launch again = game.Restart();
        Assert.False(GM.gm.tm.musicOn);
        Assert.False(GM.gm.tm.soundFXOn);
    }

    [Fact]
    public void FastModeYesEndsARunningWaitAndNoKeepsTheReadTimes()
    {
        // The forest save resumes inside a running wait, which the first assertion confirms before
        // fast mode is touched.
        Launch game = Launch.Saved(Launch.AtForest);
        Assert.True(GM.gm.tm.isWaiting);
        // Declining fast mode leaves the short read time at the normal readShort value.
        game.Do("Button[buttonFastMode].onClick", "SettingsController.OnFastModeNoClick");
        Assert.Equal(GM.gm.readShort, GM.gm.tm.readTimeShort);
        game.Do("Button[buttonFastMode].onClick", "SettingsController.OnFastModeYesClick");
        // Accepting stores FASTMODE as 2 and clears IS_WAITING_1, and within 2.5 s the away label
        // is printed, so the running wait is ended.
        Assert.Equal(2, PlayerPrefs.GetInt("FASTMODE"));
        Assert.Equal(0, PlayerPrefs.GetInt("IS_WAITING_1"));
        Assert.Contains("Away: [ AWAY FOR 5 SECS ]", game.Do("wait 2.5"));
        Assert.Equal(GM.gm.readShortFastMode, GM.gm.tm.readTimeShort);
    }

    [Fact]
    public void CreditsLanguagePanelAndLinksOpen()
    {
        Launch game = new Launch();
        game.Do("SettingsController.OnSettingsExpandCollapseClick");
        Assert.Contains("_creditsText: ", game.Do("SettingsController.OnCreditsSettingsClick"));
        game.Do("SettingsController.OnCreditsCloseClick");
        // The language panel is matched against the English label taken from LangEN, so the check
        // follows that string rather than a literal.
        Assert.Contains("_english: " + new LangEN().English, game.Do("SettingsController.OnLanguageClick"));
        game.Do("SettingsController.OnLanguageCloseClick");
        Assert.False(GM.gm.sm.panelLanguage.activeSelf);
        // Each link press is checked through the open-URL line it prints.
        Assert.Contains("[open URL: market://details?id=com.example.magicstory]", game.Do("SettingsController.OnMoreGamesButtonClick"));
        Assert.Contains("[open URL: https://www.facebook.com/ExampleGameStudio]", game.Do("SettingsController.OnFacebookLikeClick"));
    }

    [Fact]
    public void RestartWipesTheSaveButTheLanguageAndStartsAfresh()
    {
        // The riddle save gets a German language and 50 gems so the restart can be seen keeping
        // one and wiping the other.
        Launch game = Launch.Saved(Launch.AtRiddle.Concat(new[] { "LANGUAGE=\"GERMAN\"", "GEMS=50" }).ToArray());
        // Pressing No first shows the confirmation can be dismissed, and its panel hidden, without
        // touching the save.
        game.Do("SettingsController.OnSettingsExpandCollapseClick", "SettingsController.OnRestartButtonClick", "SettingsController.OnGameRestartClickNo");
        Assert.False(GM.gm.sm.panelRestart.activeSelf);
        game.Do("SettingsController.OnRestartButtonClick", "SettingsController.OnGameRestartClickYes", "wait 0.2");
        // After Yes the language survives while GEMS reads 0, and within the next 2 s the story's
        // first line plays again.
        Assert.Equal("GERMAN", PlayerPrefs.GetString("LANGUAGE"));
        Assert.Equal(0, PlayerPrefs.GetInt("GEMS"));
        Assert.Contains("Speech: Hey! Is anybody there? What's your name?", game.Do("wait 2"));
        // No text object named You is visible, so the player's earlier answers are gone from the
        // screen.
        Assert.DoesNotContain(Session.VisibleTexts(), t => t.gameObject.name == "You");
    }

    [Fact]
    public void QuitEndsTheAppAfterItsPause()
    {
        Launch game = new Launch();
        game.Do("SettingsController.OnSettingsExpandCollapseClick", "SettingsController.OnQuitButtonClick", "SettingsController.OnGameQuitClickNo");
        Assert.False(GM.gm.sm.panelQuit.activeSelf);
        // Two seconds after Yes the quit is not yet requested; the next one-second wait makes Run
        // return false and prints the quit line, so the pause ends between 2 and 3 s.
        game.Do("SettingsController.OnQuitButtonClick", "SettingsController.OnGameQuitClickYes", "wait 2");
        Assert.False(Engine.QuitRequested);
        Assert.False(game.Session.Run("wait 1"));
        Assert.Contains("[application quit]", game.Output.ToString());
    }

    [Fact]
    public void RateUsOpensFromThePromptAndFromSettings()
    {
        // Resumed at the last chapter of story 1, whose first line asks whether the player likes the game.
        Launch game = Launch.Saved(Launch.AtEnd.Concat(new[] { "46_REWARDED_ITEM_1=2", "SAVED_LINE_1=941", "SAVED_CHAPTER_1=941" }).ToArray());
        // The prompt may print during launch or within the following 2 s, so the launch output and
        // the wait output are searched together.
        Assert.Contains("panelLikeTheGame: [panelLikeTheGame]", game.Output + game.Do("wait 2"));
        game.Do("SettingsController.OnLikeTheGameNoClick");
        Assert.False(GM.gm.sm.panelLikeTheGame.activeSelf);
        // Answering No only hides the prompt: the relaunch brings it back at the same line.
        game = game.Restart();
        Assert.Contains("panelLikeTheGame: [panelLikeTheGame]", game.Output + game.Do("wait 2"));
        Assert.Contains("[rate-us window shown]", game.Do("SettingsController.OnLikeTheGameYesClick"));
        Assert.True(GM.gm.sm.panelRateUs.activeSelf);
        Assert.Contains("[rate-us window hidden]", game.Do("SettingsController.OnRateAppCloseButtonClick"));
        // After the window is closed, the rate button in the settings menu opens it again.
        Assert.Contains("[rate-us window shown]", game.Do("SettingsController.OnSettingsExpandCollapseClick", "SettingsController.OnRateAppButtonClick"));
    }

    [Fact]
    public void ShareTakesAScreenshotAndOpensTheSheet()
    {
        Launch game = new Launch();
        // The screenshot is reported at once on the share press, while the button and the share
        // sheet follow within the next 1.1 s.
        Assert.Contains("[share: screenshot taken]", game.Do("SettingsController.OnSettingsExpandCollapseClick", "Sharing.OnShareClick"));
        string shared = game.Do("wait 1.1");
        // The positions of the two lines in the output fix their order: the screenshot button must
        // come before the sheet.
        Assert.True(shared.IndexOf("[share: screenshot button shown]") < shared.IndexOf("[share: share sheet opened]"));
    }

    [Fact]
    public void LeaderboardsGetTheSkillGemsAndStories()
    {
        // The save holds a game 1 level of 4, 42 gems and one extra-story unlock; the test expects
        // skill 9, gems 42 and stories 2 to be submitted before the boards open.
        Launch game = Launch.Saved("GEMS=42", "MAX_LEVEL_GAME1=4", "EXTRA_STORY_3_UNLOCKED=2");
        string shown = game.Do("SettingsController.OnSettingsExpandCollapseClick", "Sharing.OnToplistClick");
        Assert.Contains("[leaderboard score: YOUR_LEADERBOARD_ID_SKILL = 9]", shown);
        Assert.Contains("[leaderboard score: YOUR_LEADERBOARD_ID_GEMS = 42]", shown);
        Assert.Contains("[leaderboard score: YOUR_LEADERBOARD_ID_STORIES = 2]", shown);
        Assert.Contains("[leaderboards shown: ", shown);
    }

    [Fact]
    public void FirstRobotWalksTheStoryAndRespawnsForTheNextRun()
    {
        Launch game = new Launch();
        game.Session.AddRobot(1);
        game.Do("wait 3.5");
        // Last() takes the newest LoopFinderRobot, the one respawned for the next run, whose
        // counters must read 4 good and 0 bad.
        LoopFinderRobot robot = Engine.Find<LoopFinderRobot>().Last();
        Assert.Equal(4, robot.GOOD_TESTS);
        Assert.Equal(0, robot.BAD_TESTS);
        Launch.NoErrors();
    }

    [Fact]
    public void SecondRobotHandsTheStoryToTheRobotItSpawns()
    {
        Launch game = new Launch();
        game.Session.AddRobot(2);
        game.Do("wait 2.5");
        LoopFinderRobot2 robot = Engine.Find<LoopFinderRobot2>().Last();
        // The robot spawned by the second robot must count as many lines as tm loaded and finish
        // three good runs within 2.5 s.
        Assert.Equal(GM.gm.tm.textLines.Length, robot._numberOfLinesInStory);
        Assert.Equal(3, robot.GOOD_TESTS);
        Launch.NoErrors();
    }

    [Fact]
    public void SecondRobotCountsAJumpToAMissingChapterAsBad()
    {
        Launch game = new Launch();
        // A robot placed by hand gets its own story text, where ->Nowhere jumps to a chapter that
        // is not defined; that run must count as one bad test and no good ones.
        GameObject placed = new GameObject("RobotLoopFinder");
        placed.AddComponent<LoopFinderRobot2>().storyToTestTxt = new TextAsset("broken", "\n\n%Start\nHi.\n->Nowhere\n%End\n+EndOfStory+\n");
        game.Do("wait 0.1");
        Assert.Equal(1, placed.GetComponent<LoopFinderRobot2>().BAD_TESTS);
        Assert.Equal(0, placed.GetComponent<LoopFinderRobot2>().GOOD_TESTS);

        // This story has no +EndOfStory+ line and ends on plain text; the test only requires that
        // checking it raises no errors.
        GameObject endless = new GameObject("RobotLoopFinder");
        endless.AddComponent<LoopFinderRobot2>().storyToTestTxt = new TextAsset("no ending", "\n\n%Start\nHi.\n->End\n%End\nBye.");
        game.Do("wait 0.1");
        Launch.NoErrors();
    }
}
