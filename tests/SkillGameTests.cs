/*
 * Plays the lock, jump and dexterity games by scripted taps and checks levels, potions, rewards
 * and per-line outcome keys in PlayerPrefs. A game is opened either from a saved story line
 * through the one-option button or from the Skills panel in practice mode. Opened seeds a save,
 * waits and presses the option button, and Play then sends one tap to start and one TapOn per
 * needed hit. Keys named after a story line, such as 28_GIVEUP_1, read 2 after a clear and 1 after
 * giving up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 19, 21, 23, 25, 27 to 29: the lock, jump and dexterity games, played by taps from the story
/// and from the Skills panel.
/// </summary>
public class SkillGameTests
{
    // Story 1 at its lock line (level 1); story 5 at its dexterity (level 2) and jump (level 2) lines.
    static readonly string[] AtLock = Launch.AtForest.Concat(new[] { "FASTMODE=2" }).ToArray();
    static readonly string[] AtDexterity = { "PLAYED_STORY=\"5\"", "SAVED_LINE_5=2", "SAVED_CHAPTER_5=2" };
    static readonly string[] AtJump = { "PLAYED_STORY=\"5\"", "SAVED_LINE_5=10", "SAVED_CHAPTER_5=10" };

    /// <summary>
    /// until is the wait before the option button is pressed: 2 s for the lock, 0.1 s for the jump
    /// and 3.5 s for dexterity.
    /// </summary>
    static Launch Opened(string[] saved, float until)
    {
        Launch game = Launch.Saved(saved);
        game.Do("wait " + until, "OneOptionButton.OnOneOptionButtonClick");
        return game;
    }

    static string Play(Launch game, string cue, int hits)
    {
        string printed = game.Do("tap");
        // Each TapOn is one hit on the cue, so hits is the number of taps the round needs after
        // the start tap.
        for (int i = 0; i < hits; i++) printed += game.TapOn(cue);
        return printed;
    }

    [Fact]
    public void LockClearedInTheStoryGivesItsRewardAndGoesOn()
    {
        Launch game = Opened(AtLock, 2);
        // Three potions are shown before play, and three hits unlock a level 1 lock.
        Assert.Contains("textNoOfPotions: x3", game.Output.ToString());
        Assert.Contains("textCue: UNLOCKED", Play(game, "TAP!", 3));
        Assert.True(GM.gm.sm.panelLevelCleared.activeSelf);
        // A clear in the story gives an x0 reward and records 28_GIVEUP_1 and
        // REWARDED_GAME_1_LEVEL_1 as 2.
        Assert.Contains("_rewardTextValue: x0", game.Do("MiniGameManager.OnMiniGameCompleteStoryModeClick"));
        Assert.Equal(2, PlayerPrefs.GetInt("28_GIVEUP_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("REWARDED_GAME_1_LEVEL_1"));
        game.Do("CurrencyManager.OnRewardLayerClick", "wait 1", "CurrencyManager.OnRewardLayerClick");
        // Once the reward layer is dismissed, the story goes on to the battle choice within 4 s.
        Assert.Contains("buttonGameTextRight: START BATTLE!", game.Do("wait 4"));
        Assert.False(GM.gm.mgm._lockPickGame.activeSelf);
        Launch.NoErrors();
    }

    [Fact]
    public void LockClearedInPracticeRaisesItsLevel()
    {
        Launch game = new Launch();
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnLockGameOpenFromSkillsClick");
        Play(game, "TAP!", 3);
        // In practice a clear raises MAX_LEVEL_GAME1 to 2, and after closing, the Skills panel
        // lists Level:2/100.
        Assert.Equal(2, PlayerPrefs.GetInt("MAX_LEVEL_GAME1"));
        Assert.True(GM.gm.cm._rewardLayer.activeSelf);
        game.Do("CurrencyManager.OnRewardLayerClick", "wait 1", "CurrencyManager.OnRewardLayerClick", "wait 1.2");
        Assert.Contains("textLevel: LEVEL 2", game.Output.ToString());
        game.Do("MiniGameManager.OnLockGameCloseClick", "wait 0.5");
        Assert.False(GM.gm.mgm._lockPickGame.activeSelf);
        Assert.True(GM.gm.sm.practiceExpanded);
        Assert.Contains("textGame1Level: Level:2/100", game.Output.ToString());
        Launch.NoErrors();
    }

    [Fact]
    public void MissAboveLevelFiveCostsAPotionAndNoneLeftStopsTheTaps()
    {
        // At level 6 misses cost potions: the test expects 3 after the first miss and 0 after six
        // more taps, then the out-of-potions panel.
        Launch game = Launch.Saved("MAX_LEVEL_GAME1=6", "HEARTHS=1", "GEMS=10");
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnLockGameOpenFromSkillsClick", "tap");
        Assert.Contains("textCue: MISSED", game.Do("tap"));
        Assert.Equal(3, PlayerPrefs.GetInt("HEARTHS"));
        game.Do("tap", "tap", "tap", "tap", "tap", "tap");
        Assert.Equal(0, PlayerPrefs.GetInt("HEARTHS"));
        Assert.True(GM.gm.shopm._panelShopOutOfPotions.activeSelf);
        // With no potions left, a tap reopens the panel and firstMove stays true. Buying pack 1
        // then closes that panel and keeps the shop open.
        game.Do("ShopManager.CloseOutOfPotionsButtonClick", "tap");
        Assert.True(GM.gm.shopm._panelShopOutOfPotions.activeSelf);
        Assert.True(GM.gm.lockGamePlayer.firstMove);
        game.Do("ShopManager.OnShopHearthOpenClick", "ShopManager.OnPotionPack1Click", "ShopManager.CloseSuccessShop");
        Assert.False(GM.gm.shopm._panelShopOutOfPotions.activeSelf);
        Assert.True(GM.gm.shopm.SHOP_OPEN);
    }

    [Fact]
    public void MissAtALowLevelCostsNothing()
    {
        Launch game = Opened(AtLock, 2);
        game.Do("tap");
        Assert.Contains("textCue: MISSED", game.Do("tap"));
        // At level 1 a miss leaves HEARTHS at 3.
        Assert.Equal(3, PlayerPrefs.GetInt("HEARTHS"));
    }

    [Fact]
    public void GivingUpTheLockGoesToTheGiveUpChapter()
    {
        Launch game = Opened(AtLock, 2);
        // Giving up jumps to the give-up chapter and records 28_GIVEUP_1 as 1.
        string given = game.Do("MiniGameManager.OnGiveUpButtonClick", "wait 3");
        Assert.Contains("Char2: No shame in running away.", given);
        Assert.Equal(1, PlayerPrefs.GetInt("28_GIVEUP_1"));
        Assert.True(GM.gm.mgm._canvasStory.activeSelf);
        Assert.False(GM.gm.mgm._lockPickGame.activeSelf);
    }

    [Fact]
    public void InstantClearChargesGemsOrOpensTheShopForTheShortfall()
    {
        // With 1 gem the instant clear is 3 short, so it costs 4. With 4 gems it spends them all
        // and shows the cleared panel.
        Launch poor = Opened(AtLock.Concat(new[] { "GEMS=1" }).ToArray(), 2);
        poor.Do("InstantChallengeUnlock.OnIstantUnlockButtonClick");
        Assert.True(GM.gm.shopm._panelShopNotEnough.activeSelf);
        Assert.Equal(3, GM.gm.shopm.delta);

        Launch rich = Opened(AtLock.Concat(new[] { "GEMS=4" }).ToArray(), 2);
        rich.Do("InstantChallengeUnlock.OnIstantUnlockButtonClick");
        Assert.Equal(0, PlayerPrefs.GetInt("GEMS"));
        Assert.True(GM.gm.sm.panelLevelCleared.activeSelf);
        Launch.NoErrors();
    }

    [Fact]
    public void ClosingTheLockWithXBringsTheMiniGameButtonBack()
    {
        Launch game = Opened(AtLock, 2);
        // Closing with X returns to the story with the option button back, and pressing it opens
        // level 1 again.
        game.Do("MiniGameManager.OnLockGameCloseClick", "wait 0.5");
        Assert.False(GM.gm.mgm._lockPickGame.activeSelf);
        Assert.True(GM.gm.mgm._canvasStory.activeSelf);
        Assert.True(GM.gm.tm.buttonOneOption.activeInHierarchy);
        Assert.Contains("textLevel: LEVEL 1", game.Do("OneOptionButton.OnOneOptionButtonClick"));
    }

    [Fact]
    public void JumpRunIsClearedByJumpingEachGapAndCannotBeLeftMidRun()
    {
        Launch game = Opened(AtJump, 0.1f);
        // Once a run has started, neither the close button nor the restart takes effect, and the
        // next untimed tap falls.
        game.Do("tap");
        game.Do("MiniGameManager.OnJumpGameCloseClick", "wait 0.1");
        Assert.True(GM.gm.mgm._jumpGame.activeSelf);
        Assert.Contains("(the button can't be pressed now)", game.Do("JumpGameManager.RestartGame"));
        Assert.Contains("textCue: FELL", game.Do("tap"));
        game = Opened(AtJump, 0.1f);
        // A fresh level 2 run is cleared with four jumps, and 11_GIVEUP_5 is recorded as 2.
        Assert.Contains("textCue: CLEARED", Play(game, "JUMP!", 4));
        game.Do("MiniGameManager.OnMiniGameCompleteStoryModeClick");
        Assert.Equal(2, PlayerPrefs.GetInt("11_GIVEUP_5"));
        Assert.False(GM.gm.mgm._jumpGame.activeSelf);
        Launch.NoErrors();
    }

    [Fact]
    public void JumpFallRestartsAndAClearInPracticeRaisesItsLevel()
    {
        Launch game = new Launch();
        // Two taps without the cue end the run. After RestartGame, three jumps clear level 1 to
        // level 2 and leave the game stopped.
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnJumpGameOpenFromSkillsClick", "wait 0.1", "tap", "tap");
        Assert.True(GM.gm.jumpGameManager.isGameOver);
        game.Do("JumpGameManager.RestartGame");
        Play(game, "JUMP!", 3);
        Assert.Equal(2, PlayerPrefs.GetInt("CURRENT_LEVEL_GAME5"));
        Assert.Equal(2, GM.gm.jumpGameManager.jumpLevel);
        Assert.False(GM.gm.jumpGameManager.gameIsStarted);
        Launch.NoErrors();
    }

    [Fact]
    public void DexterityRoundIsClearedByBouncingTheBall()
    {
        Launch game = Opened(AtDexterity, 3.5f);
        Assert.Contains("textMiniGameDifficulty: DEXTERITY LVL. 2", game.Output.ToString());
        // The 0.6 s wait comes before the taps; four hits complete level 2 without spending a
        // potion.
        game.Do("wait 0.6");
        string played = Play(game, "TAP!", 4);
        Assert.Contains("textScore: COMPLETED", played);
        Assert.True(GM.gm.sm.panelLevelCleared.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("HEARTHS"));
        game.Do("MiniGameManager.OnMiniGameCompleteStoryModeClick");
        Assert.Equal(2, PlayerPrefs.GetInt("5_GIVEUP_5"));
        Assert.False(GM.gm.mgm._dexterityGame.activeSelf);
        Launch.NoErrors();
    }

    [Fact]
    public void DexterityInPracticeLevelsUpAndLeavingMidRoundEndsIt()
    {
        Launch game = new Launch();
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnDexterityGameOpenFromSkillsClick", "wait 0.6");
        // Level 1 in practice completes with three hits and raises CURRENT_LEVEL_GAME3 to 2. A tap
        // after the reward hides the start button, and closing mid-round brings it back.
        Assert.Contains("textScore: COMPLETED", Play(game, "TAP!", 3));
        Assert.Equal(2, PlayerPrefs.GetInt("CURRENT_LEVEL_GAME3"));
        game.Do("CurrencyManager.OnRewardLayerClick", "wait 1", "CurrencyManager.OnRewardLayerClick", "tap");
        Assert.False(GM.gm.dexterityGameManager.buttonStart.activeSelf);
        game.Do("MiniGameManager.OnDexterityGameCloseClick", "wait 0.2");
        Assert.True(GM.gm.dexterityGameManager.buttonStart.activeSelf);
        Assert.True(GM.gm.sm.practiceExpanded);
        Launch.NoErrors();
    }

    [Fact]
    public void DexterityTapWhileTheBallIsHighEndsTheRound()
    {
        Launch game = Opened(AtDexterity, 3.5f);
        // A tap 0.2 s after the first, while the ball is high, ends the round and shows the start
        // button again.
        game.Do("wait 0.6", "tap", "wait 0.2");
        Assert.Contains("textCue: GAME OVER", game.Do("tap"));
        Assert.True(GM.gm.dexterityGameManager.buttonStart.activeSelf);
    }
}
