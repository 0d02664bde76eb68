/*
 * Each test starts a fresh Launch, blank or from a saved game that Launch.Saved writes, sends it
 * commands (button handlers named Type.Method, screen taps and game-time waits) and checks the
 * saved prefs, panel states and the text the host printed. AtGames and ClearWithGems walk story 1
 * forward one mini-game at a time, AtStoryPuzzle stops at the fourth, and Turn and ShootAt play
 * the dodge game shot by shot. Engine, GM.gm and PlayerPrefs are static, so the tests rely on
 * running one at a time, as Launch's assembly attribute sets, and most end with Launch.NoErrors to
 * fail on any exception the engine logged.
 */
using System;
using System.Linq;
using DG.Tweening;
using TalroDor.BallX;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 20, 22, 24, 26 to 29: the spell battle, the puzzle and the dodge game, played by taps from
/// the story and from the Skills panel.
/// </summary>
public class BattlePuzzleDodgeTests
{
    // Story 1 at its mini-games, with the first clears' rewards already had; story 5 at its battle.
    static readonly string[] AtGames = Launch.AtForest.Concat(new[] { "FASTMODE=2", "GEMS=200", "REWARDED_GAME_1_LEVEL_1=2", "REWARDED_GAME_2_LEVEL_1=2", "REWARDED_GAME_3_LEVEL_1=2", "REWARDED_GAME_4_LEVEL_1=2", "REWARDED_GAME_5_LEVEL_1=2" }).ToArray();
    /// <summary>
    /// PLAYED_STORY is quoted, so Launch.Saved stores it as the string 5 (int.TryParse fails on the
    /// quotes, which are then trimmed), while the line and chapter numbers stay ints.
    /// </summary>
    static readonly string[] AtBattle = { "PLAYED_STORY=\"5\"", "SAVED_LINE_5=16", "SAVED_CHAPTER_5=16" };

    // The taps that solve level 1's shuffled board, tile by tile into the empty slot.
    static readonly string[] SolveLevelOne = { "tap 900 1000", "wait 0.2", "tap 900 640", "wait 0.2", "tap 900 280", "wait 0.2", "tap 540 280", "wait 0.2", "tap 180 280", "wait 0.3" };

    /// <summary>Opens the story's next mini-game and clears it with gems.</summary>
    static void ClearWithGems(Launch game)
    {
        // Each call advances the story by one game, so repeated calls clear the games in story
        // order; the waits let game time run between the button presses.
        game.Do("wait 2", "OneOptionButton.OnOneOptionButtonClick", "InstantChallengeUnlock.OnIstantUnlockButtonClick", "wait 1.2", "MiniGameManager.OnMiniGameCompleteStoryModeClick", "wait 0.5");
    }

    /// <summary>Clears the story's first three games with gems and opens its puzzle.</summary>
    static Launch AtStoryPuzzle()
    {
        Launch game = Launch.Saved(AtGames);
        ClearWithGems(game);
        ClearWithGems(game);
        ClearWithGems(game);
        // Three clears put the story at its fourth game, which the story puzzle tests then find
        // open as the puzzle.
        game.Do("wait 2", "OneOptionButton.OnOneOptionButtonClick");
        return game;
    }

    /// <summary>Aims the dodge shot at a point on the way to the target, low enough for a tap to count.</summary>
    static string ShootAt(Launch game, Vector3 target)
    {
        Rect view = TalroDor.Utils.CameraTools.GetScreenRect();
        Vector3 from = Engine.Find<Player>().First().transform.position;
        // Only 40% of the way: with the player at y -4 and a brick at y 6, the aim point is at y
        // 0.
        Vector3 aim = from + (target - from) * 0.4f;
        // World to screen: the offset inside the camera rect, scaled to the stub's 1080 by 1920
        // screen; if the view spans x -3 to 3, an aim at x 1.5 gives (1.5 + 3) / 6 * 1080 = 810.
        return Turn(game, "tap " + (aim.x - view.xMin) / view.width * 1080 + " " + (aim.y - view.yMin) / view.height * 1920);
    }

    /// <summary>Shoots, then lets the turn run until the shooter aims again or the game is over.</summary>
    static string Turn(Launch game, string tap)
    {
        string printed = game.Do(tap);
        // At most 120 half-second waits, 60 s of game time, after the shot; it stops once the
        // gathered output shows AIM, GAME OVER or COMPLETED, and on running out it returns what it
        // has without failing.
        for (int i = 0; i < 120 && !printed.Contains("AIM") && !printed.Contains("GAME OVER") && !printed.Contains("COMPLETED"); i++)
            printed += game.Do("wait 0.5");
        return printed;
    }

    [Fact]
    public void BattleInPracticeIsWonSpellBySpellAndItsArrowsMoveTheLevel()
    {
        Launch game = new Launch();
        // Practice mode is set first, then the battle opens from the Skills panel; the 0.1 s wait
        // gives it game time before the first cue is looked for.
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnDaggerGameOpenFromSkillClick", "wait 0.1");
        // Level 1 takes three spells (the blocked-spell test sees textSpells: 3), each tapped only
        // once the cue reads TAP!.
        for (int i = 0; i < 3; i++) game.TapOn("TAP!");
        // One win moves the saved level from 1 to 2, and LAST_LEVEL_PLAYED holds the same 2.
        Assert.Equal(2, PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2"));
        Assert.Equal(2, PlayerPrefs.GetInt(Constant.LAST_LEVEL_PLAYED));
        Assert.True(GM.gm.cm._rewardLayer.activeSelf);
        game.Do("CurrencyManager.OnRewardLayerClick", "wait 1", "CurrencyManager.OnRewardLayerClick");
        // From level 2 the last-level arrow goes back to LEVEL 1; pressed again at level 1 it is
        // refused.
        Assert.Contains("textLevel: LEVEL 1", game.Do("CanvasManager.OnLastLevelClick"));
        Assert.Contains("can't be pressed now", game.Do("CanvasManager.OnLastLevelClick"));
        game.Do("MiniGameManager.OnDaggerGameCloseClick", "tap");
        Assert.False(GM.gm.daggerGameManager.gameObject.activeInHierarchy);
        Assert.True(GM.gm.sm.practiceExpanded);
        Launch.NoErrors();
    }

    [Theory]
    [InlineData(20)]
    [InlineData(100)]
    public void BattleAtAHighLevelCanBeWonByPlay(int level)
    {
        // The level is seeded in the saved game and the spell count read from the level data, so
        // the taps match that level's length.
        Launch game = Launch.Saved("CURRENT_LEVEL_GAME2=" + level);
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnDaggerGameOpenFromSkillClick", "wait 0.1");
        int spells = GM.gm.levelManager.GetLevel(level).spellCount;
        for (int i = 0; i < spells; i++) game.TapOn("TAP!");
        // The saved level moves up one but stops at 100: 20 gives 21, while 100 stays 100.
        Assert.Equal(Math.Min(level + 1, 100), PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2"));
        // TapOn taps only on a TAP! cue, so no spell in the whole run may have been blocked.
        Assert.DoesNotContain("BLOCKED", game.Output.ToString());
        game.Do("CurrencyManager.OnRewardLayerClick", "wait 1", "CurrencyManager.OnRewardLayerClick", "MiniGameManager.OnDaggerGameCloseClick");
        Launch.NoErrors();
    }

    [Fact]
    public void BlockedSpellLosesTheBattleWhichStartsAgain()
    {
        Launch game = new Launch();
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnDaggerGameOpenFromSkillClick", "tap");
        // A tap with no TAP! cue showing is blocked; 1.2 s later the battle is back at its start
        // with three spells.
        Assert.Contains("textCue: BLOCKED", game.Do("tap"));
        Assert.Contains("textSpells: 3", game.Do("wait 1.2"));
    }

    [Fact]
    public void BattleInTheStoryShowsTheEnemyAndGoesOnAfterTheWin()
    {
        Launch game = Launch.Saved(AtGames);
        ClearWithGems(game);
        // One clear is enough here: the story's second game is the battle, opened on its enemy.
        string opened = game.Do("wait 2", "OneOptionButton.OnOneOptionButtonClick");
        Assert.Contains("textEnemy: Goblin", opened);
        // In the story the next-level arrow is off, unlike in practice.
        Assert.False(GM.gm.daggerGameCanvas.buttonNextLevel.enabled);
        for (int i = 0; i < 3; i++) game.TapOn("TAP!");
        Assert.True(GM.gm.sm.panelLevelCleared.activeSelf);
        game.Do("MiniGameManager.OnMiniGameCompleteStoryModeClick");
        // 2 marks a game won in the story; games given up store 1, as the later tests check.
        Assert.Equal(2, PlayerPrefs.GetInt("29_GIVEUP_1"));
        Assert.Contains("MiniGameDone: Great job, you have cleared Spell casting Level 1.", game.Output.ToString());
        Launch.NoErrors();
    }

    [Fact]
    public void BattleGivenUpGoesToItsChapter()
    {
        Launch game = Launch.Saved(AtBattle);
        game.Do("wait 1", "OneOptionButton.OnOneOptionButtonClick", "MiniGameManager.OnGiveUpButtonClick");
        Assert.Contains("Char1: The guard is too strong. Run!", game.Do("wait 2"));
        Assert.Equal(1, PlayerPrefs.GetInt("17_GIVEUP_5"));
        Assert.False(GM.gm.mgm._daggerGame.activeSelf);
    }

    [Fact]
    public void PuzzleInPracticeIsSolvedTileByTileAndMovesOnALevel()
    {
        Launch game = new Launch();
        // The 3 s wait lets the board shuffle; in the story, giving up before then is refused.
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnPuzzleGameOpenFromSkillsClick", "wait 3");
        // Screen.width is 1080 in the stub, so the x values 180, 540 and 900 are the centres of
        // three equal columns; the waits space the taps apart.
        string solved = game.Do(SolveLevelOne);
        Assert.Contains("Tile: piece 2 at 1,0", solved);
        Assert.Equal(1, PlayerPrefs.GetInt("CURRENT_LEVEL_GAME4"));
        Assert.True(GM.gm.cm._rewardLayer.activeSelf);
        Assert.Contains("puzzleLevelInGame: LEVEL:2/100", solved);
        Launch.NoErrors();
    }

    [Fact]
    public void PuzzleOutOfTimeAboveLevelFiveCostsAPotionAndARetryNeedsOne()
    {
        // Level 6 is above five, where running out of time takes a potion; the saved potion count
        // starts at -2.
        Launch game = Launch.Saved("CURRENT_LEVEL_GAME4=6", "HEARTHS=-2");
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnPuzzleGameOpenFromSkillsClick", "wait 3");
        // 200 s of game time is far past the puzzle's timer.
        Assert.Contains("textOverlayTitle: Time is up!", game.Do("wait 200"));
        Assert.Equal(0, PlayerPrefs.GetInt("HEARTHS"));
        Assert.True(GM.gm.shopm._panelShopOutOfPotions.activeSelf);
        game.Do("ShopManager.CloseOutOfPotionsButtonClick", "MiniGameManager.RestartMiniGame");
        // With no potion left, the retry brings the out-of-potions panel back.
        Assert.True(GM.gm.shopm._panelShopOutOfPotions.activeSelf);
        Launch.NoErrors();
    }

    [Fact]
    public void PuzzleFailureQuitReturnsToTheSkills()
    {
        Launch game = new Launch();
        // 3 s of shuffle plus 121 s runs the timer out at level 1.
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnPuzzleGameOpenFromSkillsClick", "wait 3", "wait 121");
        Assert.True(GM.gm.sm.panelFailedToComplete.activeSelf);
        // At level 1 the failure costs no potion: the count stays at 3.
        Assert.Equal(3, PlayerPrefs.GetInt("HEARTHS"));
        game.Do("MiniGameManager.RestartMiniGame", "wait 3");
        // The retry clears the failed flag and restarts the timer, so 1.5 s after the shuffle 119
        // s are left.
        Assert.False(GM.gm.mgm.FAILED_OPEN);
        Assert.Contains("Time Left:119", game.Do("wait 1.5"));
        // Failing again and letting the overlay fade quits to the Skills panel with practice still
        // expanded.
        game.Do("wait 121", "MiniGameManager.FailedToCompleteOverlayFadeOut");
        Assert.False(GM.gm.mgm._puzzleGame.activeSelf);
        Assert.True(GM.gm.sm.practiceExpanded);
        Launch.NoErrors();
    }

    [Fact]
    public void PuzzleInTheStoryIsSolvedAndGivingUpWaitsForTheShuffle()
    {
        Launch game = AtStoryPuzzle();
        // Giving up during the shuffle is refused.
        Assert.Contains("can't be pressed now", game.Do("MiniGameManager.OnGiveUpButtonClick"));
        game.Do("wait 3");
        game.Do(SolveLevelOne);
        Assert.True(GM.gm.sm.panelLevelCleared.activeSelf);
        game.Do("MiniGameManager.OnMiniGameCompleteStoryModeClick", "wait 3");
        // Solved in the story, so its key holds 2, like the won battle.
        Assert.Equal(2, PlayerPrefs.GetInt("31_GIVEUP_1"));
        Assert.False(GM.gm.mgm._puzzleGame.activeSelf);
        Launch.NoErrors();
    }

    [Fact]
    public void PuzzleInTheStoryCanBeGivenUpAfterItsTimeRanOut()
    {
        Launch game = AtStoryPuzzle();
        Assert.Contains("textOverlayTitle: Time is up!", game.Do("wait 125"));
        // Giving up after the time-out is accepted, leaves no failure panel and stores 1.
        game.Do("MiniGameManager.OnGiveUpButtonClick");
        Assert.Contains("Char2: No shame in running away.", game.Do("wait 3"));
        Assert.False(GM.gm.sm.panelFailedToComplete.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("31_GIVEUP_1"));
        Launch.NoErrors();
    }

    [Fact]
    public void DodgeInPracticeIsClearedByBreakingItsBricks()
    {
        Launch game = new Launch();
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnDodgeGameOpenFromSkillsClick", "wait 0.1", "UIManager.OnPlayButtonClick", "wait 1");
        // At most six shots, ending early once the reward layer shows the level cleared.
        for (int turn = 0; turn < 6 && GM.gm.cm._rewardLayer.activeSelf == false; turn++)
        {
            // Aims at the lowest brick; with none found it aims at the world point (0, 5).
            Cell lowest = Engine.Find<Cell>().OrderBy(c => c.transform.position.y).FirstOrDefault();
            ShootAt(game, lowest == null ? Vector3.up * 5 : lowest.transform.position);
        }
        // The level counter reads 2 after clearing level 1.
        Assert.Equal(2, PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6"));
        Assert.True(GM.gm.cm._rewardLayer.activeSelf);
        Assert.Contains("hudCurrentScore: COMPLETED", game.Output.ToString());
        Launch.NoErrors();
    }

    [Fact]
    public void DodgeIsLostWhenTheBricksReachTheFloor()
    {
        // Level 60, played with the same fixed shot each turn, is expected to end in a loss within
        // twelve turns.
        Launch game = Launch.Saved("CURRENT_LEVEL_GAME6=60");
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnDodgeGameOpenFromSkillsClick", "wait 0.1", "UIManager.OnPlayButtonClick", "wait 1");
        string played = "";
        for (int turn = 0; turn < 12 && !played.Contains("GAME OVER"); turn++)
            played += Turn(game, "tap 1000 600");
        Assert.Contains("gameOverText: GAME OVER", played);
        // The loss costs one potion: the fresh game's three become two.
        Assert.Equal(2, PlayerPrefs.GetInt("HEARTHS"));
        // Replay starts again with one ball, ready to aim.
        Assert.Contains("textBalls: x1 AIM", game.Do("UIManager.OnReplayButtonClick", "wait 1.5"));
        Launch.NoErrors();
    }

    [Fact]
    public void DodgeInTheStoryCanBeGivenUpOrClearedWithGemsAndClosed()
    {
        // Game 6's reward is added too, and five clears reach the story's sixth game, the dodge.
        Launch game = Launch.Saved(AtGames.Concat(new[] { "REWARDED_GAME_6_LEVEL_1=2" }).ToArray());
        for (int i = 0; i < 5; i++) ClearWithGems(game);
        game.Do("wait 2", "OneOptionButton.OnOneOptionButtonClick", "wait 0.1");
        Assert.True(GM.gm.mgm._dodgeGame.activeSelf);
        // Closing it in the story hides the game, and its story button then reopens it.
        game.Do("MiniGameManager.OnDodgeGameCloseClick", "wait 0.1");
        Assert.False(GM.gm.mgm._dodgeGame.activeSelf);
        game.Do("OneOptionButton.OnOneOptionButtonClick", "wait 0.1", "MiniGameManager.OnGiveUpButtonClick");
        Assert.Contains("Char2: No shame in running away.", game.Do("wait 2"));
        // Given up, so the key holds 1.
        Assert.Equal(1, PlayerPrefs.GetInt("33_GIVEUP_1"));
        Launch.NoErrors();
    }
}
