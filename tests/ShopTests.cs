/*
 * Exercises the gem, potion, spin and real-money shops, ads, skill upgrades, the lucky wheel,
 * avatars, the profile, items, the map and extra stories through named button handlers. Results
 * are read back from PlayerPrefs, manager fields and printed output. Real-money buys go through
 * Store: without a preceding Store.PayNextPurchase a buy is only asked for and grants nothing, and
 * one arming pays for one purchase. Shortfalls are read from ShopManager.delta when the not-enough
 * panel opens. A printed "can't be pressed now" is how each test checks that a button is blocked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Jobs 30 to 50: the shops, purchases, ads, upgrades, the lucky wheel, avatars, the profile, items
/// and the map.
/// </summary>
public class ShopTests
{
    [Fact]
    public void PotionAndSpinPacksAreBoughtWithGemsOrTheShopCoversTheShortfall()
    {
        Launch game = Launch.Saved("GEMS=70");
        game.Do("ShopManager.OnShopHearthOpenClick");
        Assert.True(GM.gm.shopm.SHOP_OPEN);
        // With 70 gems the second potion pack costs 25: GEMS falls to 45 and HEARTHS reads 13, and
        // closing the hearth shop clears SHOP_OPEN.
        game.Do("ShopManager.OnPotionPack2Click", "ShopManager.CloseSuccessShop", "ShopManager.OnShopHearthCloseClick");
        Assert.Equal(45, PlayerPrefs.GetInt("GEMS"));
        Assert.Equal(13, PlayerPrefs.GetInt("HEARTHS"));
        Assert.False(GM.gm.shopm.SHOP_OPEN);
        // The first spin pack leaves 15 gems (45 − 30), too few for the third pack, and closing
        // its not-enough panel keeps the spin shop open.
        game.Do("ShopManager.OnShopSpinOpenClick", "ShopManager.OnSpinPack1Click", "ShopManager.CloseSuccessShop");
        Assert.True(GM.gm.shopm.SHOP_OPEN);
        game.Do("ShopManager.OnSpinPack3Click", "ShopManager.OnShopNotEnoughCloseClick");
        Assert.True(GM.gm.shopm.SHOP_OPEN);
        game.Do("ShopManager.OnShopSpinCloseClick");
        // Three spins remain: the two a fresh start shows on the wheel plus the one the first pack
        // gives.
        Assert.Equal(3, PlayerPrefs.GetInt("SPINS"));
        game.Do("ShopManager.OnShopHearthOpenClick", "ShopManager.OnPotionPack2Click");
        // Asking for the 25-gem pack with 15 gems gives a delta of 10, lights only pack 2's
        // just-enough marker and spends nothing.
        Assert.Equal(10, GM.gm.shopm.delta);
        Assert.True(GM.gm.shopm.justEnoughPack2.activeSelf);
        Assert.False(GM.gm.shopm.justEnoughPack1.activeSelf);
        Assert.Equal(15, PlayerPrefs.GetInt("GEMS"));
        Launch.NoErrors();
    }

    [Fact]
    public void RealMoneyPacksAnswerUnpaidAndPayOnlyWhenTheTestPays()
    {
        Launch game = new Launch();
        game.Do("wait 2.1");
        // The price label is filled only after the wait, with the text the test expects for
        // gem_pack_2.
        Assert.Equal("(price: gem_pack_2)", GM.gm.shopm.GetComponent<Purchaser>().IAPText_GemShop_pack_2.text);
        game.Do("ShopManager.OnShopGemOpenClick");
        // Without PayNextPurchase the purchase is only asked of the store, and GEMS stays 0.
        Assert.Contains("[store purchase asked: gem_pack_3]", game.Do("ShopManager.BuyGemPack3", "wait 0.1"));
        Assert.Equal(0, PlayerPrefs.GetInt("GEMS"));

        // One arming pays one buy: 300 gems and the pack 3 success panel, while the unarmed buy
        // after it adds nothing.
        Store.PayNextPurchase();
        game.Do("ShopManager.BuyGemPack3", "wait 0.5");
        Assert.Equal(300, PlayerPrefs.GetInt("GEMS"));
        Assert.True(GM.gm.shopm.successGemPack3.activeSelf);
        game.Do("ShopManager.BuyGemPack3", "wait 0.1");
        Assert.Equal(300, PlayerPrefs.GetInt("GEMS"));
        Launch.NoErrors();
    }

    [Fact]
    public void NoAdsBoughtTurnsTheSkippableAdsOffAndGreysItsButton()
    {
        // Game 2 starts at level 2, so three taps clear it to 3. The next test shows an ad for the
        // same win with videoShownAfter set to 1, so the missing ad here comes from NO_ADS.
        Launch game = Launch.Saved("CURRENT_LEVEL_GAME2=2");
        game.Do("wait 0.1", "ShopManager.OnShopGemOpenClick");
        Store.PayNextPurchase();
        game.Do("ShopManager.BuyNoAds", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("NO_ADS"));
        // Once NO_ADS reads 2, a second NoAds press is blocked.
        Assert.Contains("can't be pressed now", game.Do("ShopManager.BuyNoAds"));
        GM.gm.videoShownAfter = 1;
        game.Do("ShopManager.CloseSuccessShop", "ShopManager.OnShopGemCloseClick", "SettingsController.OnPracticeModeClick", "MiniGameManager.OnDaggerGameOpenFromSkillClick");
        string won = "";
        for (int i = 0; i < 3; i++) won += game.TapOn("TAP!");
        Assert.Equal(3, PlayerPrefs.GetInt("CURRENT_LEVEL_GAME2"));
        Assert.DoesNotContain("ad shown", won + game.Do("wait 0.2"));
    }

    [Fact]
    public void SkillModeAdShowsAfterEnoughPracticeWins()
    {
        Launch game = new Launch();
        GM.gm.videoShownAfter = 1;
        game.Do("SettingsController.OnPracticeModeClick", "MiniGameManager.OnDaggerGameOpenFromSkillClick");
        string won = "";
        for (int i = 0; i < 3; i++) won += game.TapOn("TAP!");
        Assert.Contains("[ad shown: video]", won + game.Do("wait 0.2"));
        // After the ad is shown, videoShownAfter is reset to videoShownAfterFix.
        Assert.Equal(GM.gm.videoShownAfterFix, GM.gm.videoShownAfter);
    }

    [Fact]
    public void StarterPackGivesItsContentsOnlyWhenPaid()
    {
        Launch game = new Launch();
        game.Do("wait 0.1", "SettingsController.OnStarterPackOpenClick", "ShopManager.BuyStarterPack", "wait 0.1");
        // GetInt with default 1 passes whether the key is absent or stored as 1, so the unpaid buy
        // may leave either.
        Assert.Equal(1, PlayerPrefs.GetInt("STARTER_PACK", 1));
        Store.PayNextPurchase();
        game.Do("ShopManager.BuyStarterPack", "wait 0.1");
        // The paid buy sets STARTER_PACK to 2, gives 2499 gems, 202 potions, avatar 3 and extra
        // story 4, and hides the starter-pack button.
        Assert.Equal(2, PlayerPrefs.GetInt("STARTER_PACK"));
        Assert.Equal(2499, PlayerPrefs.GetInt("GEMS"));
        Assert.Equal(202, PlayerPrefs.GetInt("HEARTHS"));
        Assert.Equal(2, PlayerPrefs.GetInt("PURCHASED_AVATAR3"));
        Assert.Equal(2, PlayerPrefs.GetInt("EXTRA_STORY_4_UNLOCKED"));
        Assert.False(GM.gm.starterPackButton.activeSelf);
        Launch.NoErrors();
    }

    [Fact]
    public void WatchedVideosGiveFreeGemsAndPotions()
    {
        Launch game = new Launch();
        game.Do("ShopManager.OnShopGemOpenClick", "UnityAds.ShowRewardedAdVideoGem", "wait 0.1");
        // A gem video adds 5 gems, and once the gem shop is closed its video button is blocked;
        // the potion video in the hearth shop brings HEARTHS to 5.
        Assert.Equal(5, PlayerPrefs.GetInt("GEMS"));
        game.Do("ShopManager.CloseSuccessShop", "ShopManager.OnShopGemCloseClick");
        Assert.Contains("can't be pressed now", game.Do("UnityAds.ShowRewardedAdVideoGem"));
        game.Do("ShopManager.OnShopHearthOpenClick", "UnityAds.ShowRewardedAdVideoPotion", "wait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt("HEARTHS"));
    }

    [Fact]
    public void SkillUpgradeCostsGemsOrOpensTheShopAndStopsAtMax()
    {
        // With 2 gems the game 1 upgrade shows a cost of exactly 2, while level 100 in game 6
        // shows MAX.
        Launch game = Launch.Saved("GEMS=2", "CURRENT_LEVEL_GAME6=100");
        game.Do("SettingsController.OnPracticeModeClick");
        Assert.Equal("2", GM.gm.mgm.textReqGemGame1.text);
        Assert.Equal("MAX", GM.gm.mgm.textReqGemGame6.text);
        game.Do("BuyUpgrade[buttonBuyUpg1].OnBuyUpgradeButtonClick");
        // The first upgrade spends both gems and raises MAX_LEVEL_GAME1 to 2 behind the reward
        // layer.
        Assert.Equal(2, PlayerPrefs.GetInt("MAX_LEVEL_GAME1"));
        Assert.True(GM.gm.cm._rewardLayer.activeSelf);
        // Two taps 1 s apart dismiss the reward layer; the second upgrade, with 0 gems, opens the
        // not-enough panel and leaves the level at 2.
        game.Do("CurrencyManager.OnRewardLayerClick", "wait 1", "CurrencyManager.OnRewardLayerClick", "BuyUpgrade[buttonBuyUpg1].OnBuyUpgradeButtonClick");
        Assert.Equal(2, PlayerPrefs.GetInt("MAX_LEVEL_GAME1"));
        Assert.True(GM.gm.shopm._panelShopNotEnough.activeSelf);
        game.Do("ShopManager.OnShopNotEnoughCloseClick", "BuyUpgrade[buttonBuyUpg6].OnBuyUpgradeButtonClick");
        // Pressing the maxed game 6 upgrade leaves CURRENT_LEVEL_GAME6 at 100.
        Assert.Equal(100, PlayerPrefs.GetInt("CURRENT_LEVEL_GAME6"));
        Launch.NoErrors();
    }

    [Fact]
    public void WheelSpinCostsASpinLightsItsSegmentsAndGivesAPrize()
    {
        Launch game = new Launch();
        game.Do("wait 1.5", "SettingsController.OnSpinOpenClick");
        // A fresh save shows 2 spins.
        Assert.Equal("2", GM.gm._SpinUIManager.spinsText.text);
        game.Do("SpinUIManager.OnSpinButtonClick", "wait 1");
        // One spin leaves 1, and a second press is blocked while the wheel is turning.
        Assert.Equal(1, PlayerPrefs.GetInt("SPINS"));
        Assert.Contains("can't be pressed now", game.Do("SpinUIManager.OnSpinButtonClick"));
        // At least one sprite must have its green channel below 1, which is the lit segment the
        // test looks for.
        Assert.Contains(Engine.Find<SpriteRenderer>(), pin => pin.color.g < 1f);
        game.Do("wait 6");
        // Six more seconds end the spin, and the prize shows on the reward layer.
        Assert.True(GM.gm.cm._rewardLayer.activeSelf);
        game.Do("CurrencyManager.OnRewardLayerClick", "wait 1", "CurrencyManager.OnRewardLayerClick");
        Assert.False(GM.gm.cm.REWARD_OPEN);
        // Cancelling the overlay returns to the story screen, which still shows the first option.
        Assert.Contains("textOneOption: What's your name?", game.Do("SettingsController.OnOverlayCancelClick", "screen"));
        Launch.NoErrors();
    }

    [Fact]
    public void WheelWithoutSpinsWaitsForBoughtOnes()
    {
        // With no spins the wheel button is blocked. Then 30 gems buy the first spin pack, the
        // next press uses its one spin, and SPINS reads 0.
        Launch game = Launch.Saved("SPINS=0", "GEMS=30");
        game.Do("wait 4", "SettingsController.OnSpinOpenClick");
        Assert.Contains("can't be pressed now", game.Do("SpinUIManager.OnSpinButtonClick"));
        game.Do("ShopManager.OnShopSpinOpenClick", "ShopManager.OnSpinPack1Click", "ShopManager.CloseSuccessShop", "ShopManager.OnShopSpinCloseClick");
        Assert.DoesNotContain("can't be pressed now", game.Do("SpinUIManager.OnSpinButtonClick"));
        Assert.Equal(0, PlayerPrefs.GetInt("SPINS"));
    }

    [Fact]
    public void AvatarIsBoughtWithGemsAndShownOnTheStoryAndItsBubbles()
    {
        Launch game = Launch.Saved("GEMS=120");
        game.Do("AvatarManager.OnAvatarShopOpenClick");
        // Avatar 2 cannot be selected before it is bought.
        Assert.Contains("can't be pressed now", game.Do("AvatarManager.OnSelectAvatar2Click"));
        game.Do("AvatarManager.OnBuyAvatar3Click");
        // With 120 gems avatar 3 is 30 short, so it costs 150. Avatar 2 then costs 100, leaving
        // 20, and becomes SELECTED_AVATAR.
        Assert.Equal(30, GM.gm.shopm.delta);
        game.Do("ShopManager.OnShopNotEnoughCloseClick", "AvatarManager.OnBuyAvatar2Click");
        Assert.Equal(20, PlayerPrefs.GetInt("GEMS"));
        Assert.Equal(2, PlayerPrefs.GetInt("SELECTED_AVATAR"));
        Assert.True(GM.gm.avatarStory1.GetComponent<AvatarObjectInstantiate>().A2.activeSelf);
        game.Do("ShopManager.CloseSuccessShop", "AvatarManager.OnAvatarShopCloseClick", "wait 2");
        // After 2 s a new bubble has its own AvatarObjectInstantiate. Last() takes it, and it must
        // differ from the story's and show A2 rather than A1.
        AvatarObjectInstantiate bubble = Engine.Find<AvatarObjectInstantiate>().Last();
        Assert.NotSame(GM.gm.avatarStory1.GetComponent<AvatarObjectInstantiate>(), bubble);
        Assert.True(bubble.A2.activeSelf);
        Assert.False(bubble.A1.activeSelf);
        Launch.NoErrors();
    }

    [Fact]
    public void ProfileShowsTheNameAndCountersAndRenames()
    {
        Launch game = Launch.Saved("GEMS=7", "NOTIFICATION_BOTTOM_PROFILE=2");
        // Opening the profile shows the default name Friend, 7 gems and 3 potions, and moves
        // NOTIFICATION_BOTTOM_PROFILE from 2 to 1.
        game.Do("ProfileManager.OnProfileOpenClick");
        Assert.Equal("Friend", GM.gm.pm._nameText.text);
        Assert.Equal("7", GM.gm.pm._gemText.text);
        Assert.Equal("3", GM.gm.pm._potionText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("NOTIFICATION_BOTTOM_PROFILE"));
        // The typed name replaces both the label and USER_NAME, and the profile panel stays open.
        game.Do("ProfileManager.OnChangeNameClick", "type TextInput.nameInputField Bea", "TextInput.OnNameInputDoneClick");
        Assert.Equal("Bea", GM.gm.pm._nameText.text);
        Assert.Equal("Bea", PlayerPrefs.GetString("USER_NAME"));
        Assert.True(GM.gm.sm.panelProfile.activeSelf);
        Launch.NoErrors();
    }

    [Fact]
    public void ItemsAreListedEquippedAndSold()
    {
        Launch game = Launch.Saved("GEMS=0", "ITEM_A_103=2");
        game.Do("ProfileManager.OnProfileOpenClick", "ItemManager.OnItemAOpenClick");
        // The one saved item, 103, and the Second-hand card make two listed cards.
        Assert.Equal(2, Engine.Find<ItemAttributes>().Count());
        game.Do("ItemAttributes[Tranquility].OnSelectItemClick");
        Assert.Equal(103, PlayerPrefs.GetInt("SELECTED_A_ID"));
        // The equipped item cannot be sold.
        Assert.Contains("can't be pressed now", game.Do("ItemAttributes[Tranquility].OnSellItemButtonClick"));
        // Selling Second-hand gives 10 gems, clears ITEM_A_100 and leaves a single card.
        game.Do("ItemAttributes[Second-hand].OnSellItemButtonClick", "ItemManager.OnSellItemYesClick", "SettingsController.OnSellItemCloseClick");
        Assert.Equal(10, PlayerPrefs.GetInt("GEMS"));
        Assert.Equal(0, PlayerPrefs.GetInt("ITEM_A_100"));
        Assert.Single(Engine.Find<ItemAttributes>());
        game.Do("ItemManager.OnItemACloseClick");
        // With Tranquility equipped, the two skill bonuses add up to 6.
        Assert.Equal(6, GM.gm.im.skill1_bonus_selected + GM.gm.im.skill2_bonus_selected);
        Launch.NoErrors();
    }

    [Fact]
    public void ASecondCopyOfAListedItemShowsOnItsOwnCard()
    {
        Launch game = Launch.Saved("ITEM_A_103=2");
        // The list is opened and closed before a second copy of item 100 is stored, so on
        // reopening it must reflect the new count to show the x2 badge.
        game.Do("ProfileManager.OnProfileOpenClick", "ItemManager.OnItemAOpenClick", "ItemManager.OnItemACloseClick");
        PlayerPrefs.SetInt("ITEM_A_100", 2);
        game.Do("ItemManager.OnItemAOpenClick");
        ItemAttributes wand = Engine.Find<ItemAttributes>().First(card => card.ID == 100);
        Assert.True(wand.badgeNoOfItems.activeSelf);
        Assert.Equal("x2", wand.noOfItems.text);
    }

    [Fact]
    public void MapJumpsBackToAnOpenLocation()
    {
        Launch game = Launch.Saved("SAVED_LINE_1=26", "SAVED_CHAPTER_1=26", "21_LINE_BUTTON_1=2", "MAP_LOCATION2_OPEN=2", "MAP_LOCATION2_AT_LINE=11", "PLAYER_AT_LOCATION=2");
        game.Do("SettingsController.OnMapClick");
        Assert.True(GM.gm.mm.mapLocation2.GetComponent<MapLocation>().mapUnlocked);
        Assert.False(GM.gm.mm.mapLocation3.GetComponent<MapLocation>().mapUnlocked);
        Assert.Contains("textMapLocationTitle: Location 2", game.Do("MapLocation[mapLocation2].OnMainStoryMapClick"));
        // Confirming the jump sets SAVED_CHAPTER_1 to 2 and returns to the game view without the
        // player's earlier messages.
        game.Do("MapManager.OnMapJumpLocationYesClick", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("SAVED_CHAPTER_1"));
        Assert.True(GM.gm.tm.gameView);
        Assert.DoesNotContain(Session.VisibleTexts(), t => t.gameObject.name == "You");
        Launch.NoErrors();
    }

    [Fact]
    public void ExtraStoryIsLockedUntilTheMainStoryEndsThenBoughtAndPlayed()
    {
        Launch game = Launch.Saved(Launch.AtForest.Concat(new[] { "GEMS=600" }).ToArray());
        game.Do("wait 1", "SettingsController.OnMapClick", "MapLocation[mapStory2].OnPlayStoryClick");
        // Until EXTRA_STORIES_PLAYABLE_ is 2 the buy is blocked even with 600 gems; once it is
        // set, the story costs 500, leaving 100.
        Assert.Contains("can't be pressed now", game.Do("ShopManager.BuyExtraStory"));
        PlayerPrefs.SetInt("EXTRA_STORIES_PLAYABLE_", 2);
        game.Do("MapManager.OnExtraStoryBuyCloseClick", "MapLocation[mapStory2].OnPlayStoryClick", "ShopManager.BuyExtraStory");
        Assert.Equal(2, PlayerPrefs.GetInt("EXTRA_STORY_2_UNLOCKED"));
        Assert.Equal(100, PlayerPrefs.GetInt("GEMS"));
        // Continuing plays story 2 with no wait box and sets PLAYED_STORY to "2", and picking the
        // main story from the map sets it back to "1".
        Assert.Contains("Speech: Hello? Is this the right number?", game.Do("MapManager.OnContinueClick", "wait 3"));
        Assert.False(GM.gm.tm.waitBox.activeSelf);
        Assert.Equal("2", PlayerPrefs.GetString("PLAYED_STORY"));
        game.Do("SettingsController.OnMapClick", "MapLocation[mapStory1].OnMainStoryClick");
        Assert.Equal("1", PlayerPrefs.GetString("PLAYED_STORY"));
        Launch.NoErrors();
    }

    [Fact]
    public void ExtraStoryBoughtWithMoneyOnlyWhenPaidAndOnceTheMainStoryEnds()
    {
        Launch game = new Launch();
        game.Do("wait 0.1", "SettingsController.OnMapClick", "MapLocation[mapStory3].OnPlayStoryClick");
        // The payment is armed before the blocked press, and the later press pays without arming
        // again, so the blocked press left it pending.
        Store.PayNextPurchase();
        Assert.Contains("can't be pressed now", game.Do("Purchaser.BuyNonConsumableExtraStory3"));
        PlayerPrefs.SetInt("EXTRA_STORIES_PLAYABLE_", 2);
        game.Do("MapManager.OnExtraStoryBuyCloseClick", "MapLocation[mapStory3].OnPlayStoryClick", "Purchaser.BuyNonConsumableExtraStory3", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("EXTRA_STORY_3_UNLOCKED"));
        Assert.True(GM.gm.sm.panelExtraStoriesStart.activeSelf);
    }

    [Fact]
    public void HalloweenStoryOpensAtItsSkillTotalAndRestarts()
    {
        Launch locked = Launch.Saved("SAVED_LINE_6=5");
        locked.Do("SettingsController.OnMapClick", "MapLocation[mapStory6].OnPlayStoryClick");
        // Without skill levels, story 6 shows a required total of 10.
        Assert.Contains("Required Total skill lvl: 10", GM.gm.mm.completeMainStoryText.text);

        Launch game = Launch.Saved("CURRENT_LEVEL_GAME2=6", "SAVED_LINE_6=5", "NOTIFICATION_MAP_HALLOWEEN_STORY=2");
        game.Do("SettingsController.OnMapClick", "MapLocation[mapStory6].OnPlayStoryClick");
        // With game 2 at level 6 the story opens with its restart button and moves the Halloween
        // map notification from 2 to 1.
        Assert.True(GM.gm.sm.panelExtraStoriesStart.activeSelf);
        Assert.True(GM.gm.mm.mapStoryRestartButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("NOTIFICATION_MAP_HALLOWEEN_STORY"));
        Assert.Contains("Speech: The pumpkins in the square are glowing.", game.Do("MapManager.OnRestartClick", "wait 2"));
        Launch.NoErrors();
    }
}
