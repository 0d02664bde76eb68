/*
 * Plays the story through a Launch host: each test starts either bare or from seeded PlayerPrefs,
 * sends text commands, and checks the returned text and the saved keys. The commands are a tap
 * named as Object.Handler, "type Object.field value", "wait" in seconds, "pause", "resume" and
 * "screen". Launch.Saved takes "KEY=value" strings, and the prepared AtChoice, AtRiddle, AtEnd and
 * AtForest arrays can be extended with Concat. Most tests end with Launch.NoErrors().
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 3 to 16 and 53: the story as a player meets it, through the host's commands.</summary>
public class StoryTests
{
    [Fact]
    public void ChoiceIsSavedShownAndReplayedOnResume()
    {
        // The save places the player at the left/right choice, so its labels and the tutorial
        // finger are already in the startup output.
        Launch game = Launch.Saved(Launch.AtChoice);
        Assert.Contains("buttonLeftText: Left", game.Output.ToString());
        Assert.Contains("tutOptions: [Art/TutorialFinger]", game.Output.ToString());
        Assert.Contains("You: Let's take the left path.", game.Do("OptionButtonClick[buttonLeft].OnOptionButtonClick"));
        // Taking the left option stores 1 under the line's button key.
        Assert.Equal(1, PlayerPrefs.GetInt("21_LINE_BUTTON_1"));
        // Once one option is taken, the other button has no active handler, and the host answers
        // with a message instead of acting.
        Assert.Contains("no active OptionButtonClick", game.Do("OptionButtonClick[buttonRight].OnOptionButtonClick"));
        Assert.Contains("Speech: Something is moving in the dark...", game.Do("wait 3"));

        // Resumed twice: the replay must not move the saved chapter back to the choice's.
        Launch again = game.Restart().Restart();
        Assert.Contains("You: Let's take the left path.", again.Output.ToString());
        // The startup replay and two more seconds of play are checked together, since the next
        // speech may come in either.
        string resumed = again.Output + again.Do("wait 2");
        Assert.Contains("Speech: Something is moving in the dark...", resumed);
        // No button label reappears, so the resumed session does not ask the choice again.
        Assert.DoesNotContain("buttonLeftText", resumed);
        Launch.NoErrors();
    }

    [Fact]
    public void NameIsRefusedWhileEmptyThenUsed()
    {
        Launch game = new Launch();
        // After four seconds the one-option button opens the name entry.
        game.Do("wait 4", "OneOptionButton.OnOneOptionButtonClick");
        // With the name field still empty, the done button is refused.
        Assert.Contains("can't be pressed now", game.Do("TextInput.OnNameInputDoneClick"));
        game.Do("type TextInput.nameInputField Ana", "TextInput.OnNameInputDoneClick");
        // The typed name is put into the next speech three seconds later.
        Assert.Contains("Speech: Nice to meet you, Ana!", game.Do("wait 3"));
        Launch.NoErrors();
    }

    [Fact]
    public void WrongAnswerAsksAgainAndTheRightOneGoesOn()
    {
        Launch game = Launch.Saved(Launch.AtRiddle);
        // "Piano" is the wrong answer and is stored as 2 under the riddle's answer key.
        game.Do("OneOptionButton.OnOneOptionButtonClick", "type TextInput.questionInputField Piano", "TextInput.OnQuestionInputDoneClick");
        Assert.Equal(2, PlayerPrefs.GetInt("39_ANSWER_1"));
        string again = game.Do("wait 3");
        // The retry prompt and the tut3 hint come back after three seconds.
        Assert.Contains("textOneOption: Answer question!", again);
        Assert.Contains("tut3: [Art/TutorialFinger]", again);
        game.Do("OneOptionButton.OnOneOptionButtonClick", "type TextInput.questionInputField a piano", "TextInput.OnQuestionInputDoneClick");
        // "a piano" is accepted and stored as 1 under a different line key, 42 rather than 39, so
        // the retry is a later line.
        Assert.Equal(1, PlayerPrefs.GetInt("42_ANSWER_1"));
        Assert.Contains("textOneOption: Take 10 gems!", game.Do("wait 3"));
        Launch.NoErrors();
    }

    [Fact]
    public void RewardOpensOnTheFirstTapClosesOnTheSecondAndTheStoryGoesOn()
    {
        Launch game = Launch.Saved(Launch.AtEnd);
        game.Do("wait 2");
        // The first tap opens the reward layer at x0 and marks the item with 2.
        Assert.Contains("_rewardTextValue: x0", game.Do("OneOptionButton.OnOneOptionButtonClick"));
        Assert.Equal(2, PlayerPrefs.GetInt("46_REWARDED_ITEM_1"));
        // After one tap on the layer and half a second, the counter shows x10.
        Assert.Contains("_rewardTextValue: x10", game.Do("CurrencyManager.OnRewardLayerClick", "wait 0.5"));
        // The second tap closes the layer, and only then is GEMS checked at 10.
        game.Do("CurrencyManager.OnRewardLayerClick");
        Assert.Equal(10, PlayerPrefs.GetInt("GEMS"));
        Assert.Contains("textOneOption: Continue after video!", game.Do("wait 4"));
        Launch.NoErrors();
    }

    [Fact]
    public void CollectedRewardIsMarkedAndNotGivenAgain()
    {
        // Seeding the item key as 2 and GEMS=10 replays the reward line as already collected.
        Launch game = Launch.Saved(Launch.AtEnd.Concat(new[] { "46_REWARDED_ITEM_1=2", "GEMS=10" }).ToArray());
        // A collected reward gets the "(Item already collected)" suffix on its label.
        Assert.Contains("textOneOption: Take 10 gems! / (Item already collected)", game.Output.ToString());
        // No reward layer opens, and GEMS stays at the seeded 10.
        Assert.DoesNotContain("_rewardTextValue", game.Do("OneOptionButton.OnOneOptionButtonClick"));
        Assert.Contains("textOneOption: Continue after video!", game.Do("wait 2"));
        Assert.Equal(10, PlayerPrefs.GetInt("GEMS"));
    }

    [Fact]
    public void VideoGoesOnAfterTheAdAndIsSkippedWithNoAds()
    {
        Launch game = Launch.Saved(Launch.AtEnd.Concat(new[] { "46_REWARDED_ITEM_1=2" }).ToArray());
        // The reward is collected, so the tap goes straight on to the video line.
        game.Do("wait 2", "OneOptionButton.OnOneOptionButtonClick", "wait 2");
        // A second press finds the button gone: it does not act on the next line early.
        string watched = game.Do("OneOptionButton.OnOneOptionButtonClick", "OneOptionButton.OnOneOptionButtonClick", "wait 0.5");
        // The ad and the line after it appear within half a second of the first press.
        Assert.Contains("[ad shown: rewardedVideo]", watched);
        Assert.Contains("Speech: Thank you, Ana. See you soon!", watched);
        Assert.Contains("textOneOption: Start Chapter 2!", game.Do("wait 4"));
        // The default is "1", so this passes whether the key is unset or still "1": reaching the
        // chapter-2 offer does not switch stories.
        Assert.Equal("1", PlayerPrefs.GetString("PLAYED_STORY", "1"));

        // With NO_ADS=2 seeded, the video line is passed over and no ad appears in any output.
        Launch paid = Launch.Saved(Launch.AtEnd.Concat(new[] { "46_REWARDED_ITEM_1=2", "NO_ADS=2" }).ToArray());
        paid.Do("wait 2", "OneOptionButton.OnOneOptionButtonClick");
        string skipped = paid.Do("wait 2");
        Assert.Contains("Speech: Thank you, Ana. See you soon!", skipped);
        Assert.DoesNotContain("Continue after video!", skipped);
        Assert.DoesNotContain("ad shown", paid.Output.ToString());
    }

    [Fact]
    public void WaitHoldsTheStoryUntilItsTimeHasPassed()
    {
        Launch game = Launch.Saved(Launch.AtForest);
        // The forest save resumes inside a timed wait, shown as a busy header and IS_WAITING_1 =
        // 1.
        Assert.Contains("_busy: [ BUSY ]", game.Output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("IS_WAITING_1"));
        // The player was last active two hours ago, and the wait is not over yet.
        PlayerPrefs.SetString("NOTIFICATION_SET_LASTACTIVE_TIME_1", DateTime.Now.AddHours(-2).ToBinary().ToString());
        string away = game.Do("wait 2.5");
        // The header shows the last-active time in hours, here "2 hours ago".
        Assert.Contains("headerStatusText: [ Active 2 hours ago ]", away);
        Assert.DoesNotContain("UNLOCK IT!", away);
        // Its end time has passed.
        PlayerPrefs.SetString("NOTIFICATION_SET_TIME_1", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
        // Once the end time is in the past, the next poll within 2.5 s offers the unlock button
        // and clears IS_WAITING_1 to 0.
        Assert.Contains("buttonGameTextRight: UNLOCK IT!", game.Do("wait 2.5"));
        Assert.Equal(0, PlayerPrefs.GetInt("IS_WAITING_1"));
        Launch.NoErrors();
    }

    [Fact]
    public void FastModeSkipsTheWaitWithAnAwayBubble()
    {
        Launch game = Launch.Saved(Launch.AtForest);
        // The settings panel has to be expanded before the fast-mode toggle is pressed.
        game.Do("SettingsController.OnSettingsExpandCollapseClick", "SettingsController.OnFastModeSettingsClick");
        Launch fast = game.Restart();
        string shown = fast.Output + fast.Do("wait 2");
        // After the relaunch, the wait is replaced by a five-second away bubble, followed by the
        // unlock button.
        Assert.Contains("Away: [ AWAY FOR 5 SECS ]", shown);
        Assert.Contains("buttonGameTextRight: UNLOCK IT!", shown);
    }

    [Fact]
    public void GameOverRespawnsAtTheNamedChapter()
    {
        Launch game = Launch.Saved(Launch.AtChoice);
        game.Do("wait 1", "OptionButtonClick[buttonLeft].OnOptionButtonClick");
        // The left path leads to a game-over screen four seconds after the choice.
        Assert.Contains("_gameOverRestart: RESTART", game.Do("wait 4"));
        game.Do("GM.RespawnButtonClick");
        // Respawning sets the saved chapter to 17, the chapter that holds the choice.
        Assert.Equal(17, PlayerPrefs.GetInt("SAVED_CHAPTER_1"));
        Assert.Contains("buttonLeftText: Left", game.Do("wait 1"));
        game.Do("screen");
        // On the second screen dump, the lines that followed the old choice are gone.
        Assert.DoesNotContain("Something is moving", game.Do("screen"));
        Launch.NoErrors();
    }

    [Fact]
    public void EndOfTheFirstPartStartsTheSecond()
    {
        Launch game = Launch.Saved(Launch.AtEnd.Concat(new[] { "46_REWARDED_ITEM_1=2", "NO_ADS=2" }).ToArray());
        game.Do("wait 2", "OneOptionButton.OnOneOptionButtonClick");
        Assert.Contains("textOneOption: Start Chapter 2!", game.Do("wait 4"));
        // Accepting "Start Chapter 2!" stores "5" as the played story. Later keys then end in _5,
        // such as SAVED_LINE_5.
        game.Do("OneOptionButton.OnOneOptionButtonClick");
        Assert.Equal("5", PlayerPrefs.GetString("PLAYED_STORY"));
        Assert.Contains("Speech: We made it out of the forest, Ana.", game.Do("wait 2"));
        Launch.NoErrors();
    }

    [Fact]
    public void EndOfTheSecondPartOpensTheOtherStories()
    {
        // Story 5 is seeded at line and chapter 22, near its end.
        Launch game = Launch.Saved("PLAYED_STORY=\"5\"", "SAVED_LINE_5=22", "SAVED_CHAPTER_5=22");
        string ended = game.Do("wait 4");
        Assert.Contains("textOneOption: Other stories!", ended);
        Assert.Contains("_endOfStory: ", ended);
        // Reaching the end sets EXTRA_STORIES_PLAYABLE_ to 2, and the "Other stories!" button then
        // expands the map.
        Assert.Equal(2, PlayerPrefs.GetInt("EXTRA_STORIES_PLAYABLE_"));
        game.Do("OneOptionButton.OnOneOptionButtonClick");
        Assert.True(GM.gm.sm.mapExpanded);
        Launch.NoErrors();
    }

    [Fact]
    public void JumpBackOffersAChoiceOfThisChapterAgain()
    {
        Launch game = Launch.Saved(Launch.AtChoice);
        game.Do("wait 1", "OptionButtonClick[buttonLeft].OnOptionButtonClick", "wait 1");
        // Confirming the jump back on the "left path" entry reloads that choice in the current
        // chapter.
        string reloaded = game.Do("JumpBackInStory[left path].OnClickMessageMe", "JumpBackInStoryPanel.OnClickPanelYes", "wait 1");
        Assert.Contains("buttonLeftText: Left", reloaded);
        Assert.DoesNotContain("You: Let's take the left path.", reloaded);
        // The reload resets the chosen line's button key to 0, and the earlier answer is not
        // replayed.
        Assert.Equal(0, PlayerPrefs.GetInt("21_LINE_BUTTON_1"));
        Launch.NoErrors();
    }

    [Fact]
    public void JumpBackOffersAChoiceOfAnEarlierChapterAgain()
    {
        Launch game = Launch.Saved(Launch.AtRiddle);
        string reloaded = game.Do("JumpBackInStory[right path].OnClickMessageMe", "JumpBackInStoryPanel.OnClickPanelYes", "wait 1");
        Assert.Contains("buttonRightText: Right", reloaded);
        Assert.DoesNotContain("Great job", reloaded);
        // Jumping back to the right-path choice from the riddle restores chapter 17, the same
        // value as a respawn.
        Assert.Equal(17, PlayerPrefs.GetInt("SAVED_CHAPTER_1"));
    }

    [Fact]
    public void JumpBackDuringAWaitLeavesThatWaitBehind()
    {
        Launch game = Launch.Saved(Launch.AtForest);
        game.Do("JumpBackInStory[right path].OnClickMessageMe", "JumpBackInStoryPanel.OnClickPanelYes");
        // The old wait's end time has passed: the choice still waits for a press.
        PlayerPrefs.SetString("NOTIFICATION_SET_TIME_1", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
        // Six seconds pass with the old end time already past, and the line after the choice still
        // does not appear.
        Assert.DoesNotContain("Speech: Something is moving in the dark...", game.Do("wait 6"));
        Assert.Contains(Session.VisibleTexts(), t => t.gameObject.name == "buttonRightText");
        Launch.NoErrors();
    }

    [Fact]
    public void JumpBackCanBeDeclined()
    {
        Launch game = Launch.Saved(Launch.AtRiddle);
        game.Do("JumpBackInStory[right path].OnClickMessageMe", "JumpBackInStoryPanel.OnClickPanelNo", "wait 1");
        // After declining, the stored right-path choice stays at 2 and the panel is hidden.
        Assert.Equal(2, PlayerPrefs.GetInt("21_LINE_BUTTON_1"));
        Assert.False(GM.gm.sm.panelJumpBackInStory.activeSelf);
    }

    [Fact]
    public void LanguageSwitchReloadsTheLabelsInThatLanguage()
    {
        Launch game = new Launch();
        LocalisationManager texts = (LocalisationManager)Session.Find("LocalisationManager");
        Assert.Equal(new LangEN().Quit, texts._quit.text);
        // A language switch sent before the language panel is opened is not saved, so LANGUAGE
        // still reads as ENGLISH.
        game.Do("LocalisationManager.SwitchToDE", "SettingsController.OnSettingsExpandCollapseClick", "SettingsController.OnLanguageClick");
        Assert.Equal("ENGLISH", PlayerPrefs.GetString("LANGUAGE", "ENGLISH"));
        // With the panel open, the same switch saves GERMAN, and the manager is looked up again
        // before its label is read.
        game.Do("LocalisationManager.SwitchToDE", "wait 0.5");
        Assert.Equal("GERMAN", PlayerPrefs.GetString("LANGUAGE"));
        texts = (LocalisationManager)Session.Find("LocalisationManager");
        Assert.Equal(new LangDE().Quit, texts._quit.text);
        // Each later switch needs the settings and language panels opened again first.
        game.Do("SettingsController.OnSettingsExpandCollapseClick", "SettingsController.OnLanguageClick", "LocalisationManager.SwitchToHU", "wait 0.5");
        Assert.Equal(new LangHU().Quit, ((LocalisationManager)Session.Find("LocalisationManager"))._quit.text);
        Launch.NoErrors();
    }

    [Fact]
    public void LeavingTheAppSchedulesTheNextLineUnlessNotificationsAreOff()
    {
        Launch game = new Launch();
        game.Do("wait 4", "OneOptionButton.OnOneOptionButtonClick", "type TextInput.nameInputField Ana", "TextInput.OnNameInputDoneClick");
        // Turning notifications off stores 2 under NOTIFICATIONS_ON, and leaving the app then
        // schedules nothing.
        game.Do("SettingsController.OnSettingsExpandCollapseClick", "SettingsController.OnNotificationSettingsClick");
        Assert.DoesNotContain("notification", game.Do("pause"));
        Assert.Equal(2, PlayerPrefs.GetInt("NOTIFICATIONS_ON"));
        game.Do("resume", "SettingsController.OnNotificationSettingsClick");
        // With notifications back on, leaving schedules the next line. The message holds its
        // five-second delay, the speaker and the text with the name already filled in.
        Assert.Contains("[notification scheduled in 5 s: God of Magic: Nice to meet you, Ana!]", game.Do("pause"));
        Assert.DoesNotContain("notification", game.Do("resume", "pause"));
    }

    [Fact]
    public void ImagesAudioBackgroundsMapsAndHintsPlayAlong()
    {
        Launch game = Launch.Saved("SAVED_LINE_1=3", "SAVED_CHAPTER_1=2");
        game.Do("wait 2", "OneOptionButton.OnOneOptionButtonClick", "type TextInput.nameInputField Ana", "TextInput.OnNameInputDoneClick");
        string played = game.Do("wait 14");
        Assert.Contains("tut1: [Art/TutorialFinger]", played);
        // The tut1 hint appears during the fourteen seconds and is hidden again by their end.
        Assert.False(GM.gm.tut.tut1.activeSelf);
        Assert.Contains("Image: [Images/ForestGate]", played);
        Assert.Contains("AudioMessage: Play Audio Message", played);
        Assert.True(GM.gm.tm.backgroundImage.Find("Forest").gameObject.activeSelf);
        // A map line opens location 2 and puts the player there, both as PlayerPrefs ints.
        Assert.Equal(2, PlayerPrefs.GetInt("MAP_LOCATION2_OPEN"));
        Assert.Equal(2, PlayerPrefs.GetInt("PLAYER_AT_LOCATION"));
        Assert.Contains("_loadPrevious: LOAD PREVIOUS", played);
        Assert.Contains("previousMessagesContainerEN: [Art/PreviousMessagesEN]", game.Do("TextBoxManager.LoadPreviousMessages"));
        // Loading earlier messages shows the English history art and hides the button.
        Assert.False(GM.gm.tm.loadPreviousMessagesButton.activeSelf);
        game.Do("SettingsController.OnSmallImageClick");
        Assert.True(GM.gm.sm.panelBigImage.activeSelf);
        game.Do("SettingsController.OnBigImageCloseClick");
        Assert.False(GM.gm.sm.panelBigImage.activeSelf);
        // The voice note plays over the story's music, which is muted until a second tap stops it.
        Assert.Contains("AudioMessage: Stop Audio Message", game.Do("AudioMessage.OnClickAudioMessage", "wait 0.1"));
        Assert.True(GM.gm.tm.gameMusic.GetComponent<AudioSource>().mute);
        Assert.Contains("AudioMessage: Play Audio Message", game.Do("AudioMessage.OnClickAudioMessage", "wait 0.1"));
        Assert.False(GM.gm.tm.gameMusic.GetComponent<AudioSource>().mute);
        Launch.NoErrors();
    }

    [Fact]
    public void MiniGameLineOpensItsGameFromTheStory()
    {
        // The forest save is seeded together with FASTMODE=2 before the mini-game line is reached.
        Launch game = Launch.Saved(Launch.AtForest.Concat(new[] { "FASTMODE=2" }).ToArray());
        game.Do("wait 2", "OneOptionButton.OnOneOptionButtonClick");
        // The mini-game opened from the story is active and the story canvas is hidden.
        Assert.True(GM.gm.mgm.miniGameFromStory);
        Assert.True(GM.gm.mgm._lockPickGame.activeInHierarchy);
        Assert.False(GM.gm.mgm._canvasStory.activeSelf);
    }
}
