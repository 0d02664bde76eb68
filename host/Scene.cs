using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene "Sceene1" in code, as the editor's scene file would: one object per scene script,
/// and the Inspector's references filled. A null field of a Unity type gets a blank object of that
/// type, named after the field; a field of a manager's type gets the scene's manager; the objects
/// the code looks up by name, tag or child get that name, tag or child; prefabs get the parts the
/// code reads from their copies; tuning values and data are set plainly below.
/// </summary>
static class Scene
{
    // Scene scripts, each on its own object, in the order they wake. GM comes first: the others
    // reach each other through GM.gm from their Awake on.
    static readonly Type[] Managers =
    {
        typeof(GM), typeof(LocalisationManager), typeof(CurrencyManager), typeof(TextBoxManager), typeof(SettingsController),
        typeof(MiniGameManager), typeof(TutorialManager), typeof(MapManager), typeof(ShopManager), typeof(AvatarManager),
        typeof(ItemManager), typeof(Sharing), typeof(InGameNotificationManager), typeof(TextInput), typeof(InputTouch),
        typeof(LevelManager), typeof(AndroidLocalNotifications), typeof(iOSLocalNotifications),
    };

    // Objects the scripts read a component from: the field's blank object gets these parts.
    static readonly Dictionary<string, Type[]> Parts = new Dictionary<string, Type[]>
    {
        ["gameMusic"] = new[] { typeof(AudioSource) },
        ["headerStatusText"] = new[] { typeof(Text) },
        ["blinking"] = new[] { typeof(Image), typeof(Animator) },
        ["buttonClickMap"] = new[] { typeof(Animator) },
        ["buttonLeft"] = new[] { typeof(Image), typeof(OptionButtonClick) },
        ["buttonRight"] = new[] { typeof(Image), typeof(OptionButtonClick) },
        ["buttonOneOption"] = new[] { typeof(OneOptionButton) },
        ["mapExtraStoryUnlockButton"] = new[] { typeof(Button) },
        ["mapExtraStoryBuyButton"] = new[] { typeof(Button) },
        ["buttonShopNoAdsTop"] = new[] { typeof(Button) },
        ["buttonShopNoAdsBottom"] = new[] { typeof(Button) },
        ["mapExtraStoryGem"] = new[] { typeof(Image) },
        ["mapExtraStoryButtonBackground"] = new[] { typeof(Image) },
        ["buttonPreviousDodge"] = new[] { typeof(Image), typeof(Button) },
        ["buttonNextDodge"] = new[] { typeof(Image), typeof(Button) },
        ["puzzleGamePanel"] = new[] { typeof(Animator) },
        ["dodgeGamePanel"] = new[] { typeof(Animator) },
        ["jumpGamePanel"] = new[] { typeof(Animator) },
        ["dexterityGamePanel"] = new[] { typeof(Animator) },
        ["CameraDodge"] = new[] { typeof(Camera) },
    };

    // Objects that start hidden in the scene, besides every panel.
    static readonly HashSet<string> Hidden = new HashSet<string>
    {
        "buttonLeft", "buttonRight", "buttonOneOption", "waitBox", "_rewardLayer", "doubleRewardSection", "backgroundOverlay",
        "_lockPickGame", "_daggerGame", "_dexterityGame", "_puzzleGame", "_jumpGame", "_dodgeGame",
        "CameraDagger", "CameraDexterity", "CameraPuzzle", "CameraJump", "CameraDodge",
        "buttonNoAdsStory", "buttonInstantLock", "buttonInstantSpell", "buttonInstantDex", "buttonInstantPuzz", "buttonInstantJump", "buttonInstantDodge", "tut1", "tut2", "tut3", "tutOptions", "imageDarken", "previousMessagesContainerEN", "previousMessagesContainerDE", "previousMessagesContainerHU",
    };

    // Labels that sit inside a panel rather than on their script's object: field name, panel field of
    // SettingsController (or of TextBoxManager, after a '.').
    static readonly Dictionary<string, string> LabelPanels = new Dictionary<string, string>
    {
        ["_restartText"] = "panelRestart", ["_restartYes"] = "panelRestart", ["_restartNo"] = "panelRestart",
        ["_quitText"] = "panelQuit", ["_quitYes"] = "panelQuit", ["_quitNo"] = "panelQuit",
        ["_jumpBackText"] = "panelJumpBackInStory", ["_jumpBackYes"] = "panelJumpBackInStory", ["_jumpBackNo"] = "panelJumpBackInStory",
        ["_fastModeText"] = "panelFastMode", ["_fastModeYes"] = "panelFastMode", ["_fastModeNo"] = "panelFastMode",
        ["_languageText"] = "panelLanguage", ["_english"] = "panelLanguage", ["_german"] = "panelLanguage", ["_hungarian"] = "panelLanguage", ["_closeLanguage"] = "panelLanguage",
        ["_creditsText"] = "panelCredits", ["_closeCredits"] = "panelCredits",
        ["_gameOverText"] = "panelGameOver", ["_gameOverRestart"] = "panelGameOver", ["_closeGameOver"] = "panelGameOver",
        ["_endOfStory"] = "panelEndOfStory", ["_closeEndOfStory"] = "panelEndOfStory",
        ["_closeImage"] = "panelBigImage",
        ["_musicOn"] = "sm.toggleMusic", ["_musicOff"] = "sm.toggleMusic", ["_soundFXOn"] = "sm.toggleSoundFX", ["_soundFXOff"] = "sm.toggleSoundFX",
        ["_fastModeOn"] = "sm.toggleFastMode", ["_fastModeOff"] = "sm.toggleFastMode", ["_notificationOn"] = "sm.toggleNotifications", ["_notificationOff"] = "sm.toggleNotifications",
        ["toggleMusic"] = "panelSettings", ["toggleSoundFX"] = "panelSettings", ["toggleFastMode"] = "panelSettings", ["toggleNotifications"] = "panelSettings",
        ["textOverlayTitle"] = "panelFailedToComplete", ["textOverlaySubTitle"] = "panelFailedToComplete", ["mapStoryRestartButton"] = "panelExtraStoriesStart",
        ["_language"] = "panelSettings", ["_rateTheApp"] = "panelSettings", ["_credits"] = "panelSettings", ["_quit"] = "panelSettings",
        ["_jumpBackTutorial1"] = "panelJumpBackInStory", ["_jumpBackTutorial2"] = "panelJumpBackInStory",
        ["textGemsSettings"] = "panelSettings", ["textHearthsSettings"] = "panelSettings",
        ["textGemsMap"] = "panelMap", ["textHearthsMap"] = "panelMap",
        ["textGemsSkills"] = "panelPractice", ["textHearthsSkills"] = "panelPractice",
        ["text_skill1_bonus_item"] = "panelProfile", ["text_skill2_bonus_item"] = "panelProfile", ["text_skill3_bonus_item"] = "panelProfile",
        ["text_skill4_bonus_item"] = "panelProfile", ["text_skill5_bonus_item"] = "panelProfile", ["text_skill6_bonus_item"] = "panelProfile",
        ["text_skillTotal_bonus_skill"] = "panelProfile", ["text_skill1_bonus_skill"] = "panelProfile", ["text_skill2_bonus_skill"] = "panelProfile",
        ["text_skill3_bonus_skill"] = "panelProfile", ["text_skill4_bonus_skill"] = "panelProfile", ["text_skill5_bonus_skill"] = "panelProfile",
        ["text_skill6_bonus_skill"] = "panelProfile", ["_jumpBack"] = "panelJumpBackInStory",
        ["textGemsShopGem"] = "shopm._panelShopGem", ["textHearthsShopGem"] = "shopm._panelShopGem",
        ["textGemsShopHearth"] = "shopm._panelShopHearth", ["textHearthsShopHearth"] = "shopm._panelShopHearth",
        ["textGemsOutofPot"] = "shopm._panelShopOutOfPotions", ["textHearthsOutofPot"] = "shopm._panelShopOutOfPotions",
        ["textGemsShopGemBottomNav"] = "shopm._panelShopGemBottom", ["textHearthsShopGemBottomNav"] = "shopm._panelShopGemBottom",
        ["textGemsSpinShop"] = "shopm._panelShopSpin", ["textSpinSpinShop"] = "shopm._panelShopSpin",
        ["textGemsAvatarShop"] = "am.panelAvatarShop", ["textHearthsAvatarShop"] = "am.panelAvatarShop",
        ["textGemsStarterPackShop"] = "panelStarterPack", ["textHearthsStarterPackShop"] = "panelStarterPack",
        ["textGemsSellItem"] = "panelSellItem", ["textHearthsSellItem"] = "panelSellItem",
        ["textFastModeSetting"] = "panelSettings", ["textNotificationSetting"] = "panelSettings",
        ["questionText"] = "panelQuestion", ["nameInputField"] = "panelName", ["nameInputButton"] = "panelName",
        ["questionInputField"] = "panelQuestion", ["questionInputButton"] = "panelQuestion",
        ["IAPText_GemShop_pack_2"] = "shopm._panelShopGem", ["IAPText_GemShop_pack_3"] = "shopm._panelShopGem", ["IAPText_GemShop_pack_4"] = "shopm._panelShopGem",
        ["IAPText_GemShop_pack_5"] = "shopm._panelShopGem", ["IAPText_GemShop_pack_6"] = "shopm._panelShopGem", ["IAPText_NoAdsGemShop"] = "shopm._panelShopGem",
        ["IAPText_GemShop_pack_2_bottom"] = "shopm._panelShopGemBottom", ["IAPText_GemShop_pack_3_bottom"] = "shopm._panelShopGemBottom",
        ["IAPText_GemShop_pack_4_bottom"] = "shopm._panelShopGemBottom", ["IAPText_GemShop_pack_5_bottom"] = "shopm._panelShopGemBottom",
        ["IAPText_GemShop_pack_6_bottom"] = "shopm._panelShopGemBottom", ["IAPText_NoAdsGemShop_bottom"] = "shopm._panelShopGemBottom",
        ["IAPText_NotEnoughShop_pack_2"] = "shopm._panelShopNotEnough", ["IAPText_NotEnoughShop_pack_3"] = "shopm._panelShopNotEnough",
        ["IAPText_NotEnoughShop_pack_4"] = "shopm._panelShopNotEnough", ["IAPText_NotEnoughShop_pack_5"] = "shopm._panelShopNotEnough",
        ["IAPText_NotEnoughShop_pack_6"] = "shopm._panelShopNotEnough", ["IAPText_NotEnoughShop_pack_6_Best"] = "shopm._panelShopNotEnough",
        ["IAPText_NoAds"] = "shopm.buttonNoAdsStory", ["IAPText_StarterPack"] = "panelStarterPack", ["IAPText_BuyStory"] = "panelExtraStoriesBuy",
        ["_rewardTextValue"] = "cm._rewardLayer", ["rewardSkillUpgradePanel"] = "cm._rewardLayer", ["doubleRewardSection"] = "cm._rewardLayer", ["rewardLayerSkillUpgradeText"] = "cm.rewardSkillUpgradePanel",
        ["textMapLocationTitle"] = "mm.panelMapLocation", ["textMapLocationDescription"] = "mm.panelMapLocation",
        ["storyOverlayTitleText"] = "panelExtraStoriesBuy", ["completeMainStoryText"] = "panelExtraStoriesBuy",
        ["mapExtraStoryBuyButtonTextBuy"] = "panelExtraStoriesBuy", ["mapExtraStoryBuyButtonTextPrice"] = "panelExtraStoriesBuy",
        ["mapExtraStoryUnlockButtonText"] = "panelExtraStoriesBuy", ["storyOverlayStartTitleText"] = "panelExtraStoriesStart",
        ["mapExtraStoryBuyButton"] = "panelExtraStoriesBuy", ["mapExtraStoryUnlockButton"] = "panelExtraStoriesBuy",
        ["startStoryExtraBodyText"] = "panelExtraStoriesStart",
        ["_busy"] = "tm.waitBox", ["_loadPrevious"] = "tm.loadPreviousMessagesButton",
    };

    // The Skills panel's level and price labels, one a game.
    static readonly string[] SkillsLabels = Enumerable.Range(1, 6).SelectMany(n => new[] { "textGame" + n + "Level", "textReqGemGame" + n }).Concat(new[] { "textReqGemGameUpgrade" }).ToArray();

    /// <summary>
    /// The buttons some presses go through, as their onClick wiring has it: a press is refused while
    /// none of them is showing (and interactable, for a Button).
    /// </summary>
    public static readonly Dictionary<string, Func<Component, Component[]>> Buttons = new Dictionary<string, Func<Component, Component[]>>
    {
        ["TextInput.OnNameInputDoneClick"] = c => new Component[] { ((TextInput)c).nameInputButton },
        ["TextInput.OnQuestionInputDoneClick"] = c => new Component[] { ((TextInput)c).questionInputButton },
        ["MiniGameManager.OnGiveUpButtonClick"] = c => new Component[] { GM.gm.mgm.buttonGiveUpLock, GM.gm.mgm.buttonGiveUpSpell, GM.gm.mgm.buttonGiveUpDexterity, GM.gm.mgm.buttonGiveUpPuzzle, GM.gm.mgm.buttonGiveUpJump, GM.gm.mgm.buttonGiveUpDodge },
        ["MiniGameManager.OnMiniGameCompleteStoryModeClick"] = c => new Component[] { GM.gm.sm.panelLevelCleared.transform },
        ["JumpGameManager.RestartGame"] = c => new Component[] { ((TalroDor.Boing.JumpGameManager)c).buttonStart.transform },
        ["CanvasManager.OnLastLevelClick"] = c => new Component[] { ((CanvasManager)c).buttonLastLevel },
        ["CanvasManager.OnNextLevelClick"] = c => new Component[] { ((CanvasManager)c).buttonNextLevel },
        ["ManaFocusGameManager.PreviousLevelClick"] = c => new Component[] { GM.gm.buttonPreviousDodge.GetComponent<Button>() },
        ["ManaFocusGameManager.NextLevelClick"] = c => new Component[] { GM.gm.buttonNextDodge.GetComponent<Button>() },
        ["MiniGameManager.OnPuzzlePreviousLevelClick"] = c => new Component[] { GM.gm.mgm._puzzlePreviousLevel.transform },
        ["MiniGameManager.OnPuzzleNextLevelClick"] = c => new Component[] { GM.gm.mgm._puzzleNextLevel.transform },
        ["MiniGameManager.RestartMiniGame"] = c => new Component[] { GM.gm.sm.panelFailedToComplete.transform },
        ["MiniGameManager.FailedToCompleteOverlayFadeOut"] = c => new Component[] { GM.gm.sm.panelFailedToComplete.transform },
        ["UIManager.OnPlayButtonClick"] = c => new Component[] { Get<GameObject>(c, "titlecard").transform },
        ["SpinUIManager.OnSpinButtonClick"] = c => new Component[] { Get<Button>(c, "spinButton") },
        ["ItemAttributes.OnSellItemButtonClick"] = c => new Component[] { ((ItemAttributes)c).buttonSell.GetComponent<Button>() },
        ["ShopManager.BuyExtraStory"] = c => new Component[] { GM.gm.mm.mapExtraStoryBuyButton.GetComponent<Button>() },
        ["ShopManager.BuyNoAds"] = c => new Component[] { ((ShopManager)c).buttonShopNoAdsTop.GetComponent<Button>(), ((ShopManager)c).buttonShopNoAdsBottom.GetComponent<Button>(), ((ShopManager)c).buttonNoAdsStory.transform },
        ["UnityAds.ShowRewardedAdVideoGem"] = c => new Component[] { GM.gm.shopm._panelShopGem.transform, GM.gm.shopm._panelShopGemBottom.transform },
        ["UnityAds.ShowRewardedAdVideoPotion"] = c => new Component[] { GM.gm.shopm._panelShopHearth.transform, GM.gm.shopm._panelShopOutOfPotions.transform },
        ["UnityAds.ShowVideoAsDoubleReward"] = c => new Component[] { GM.gm.cm.doubleRewardSection.transform },
        ["CurrencyManager.OnDoubleRewardNoClick"] = c => new Component[] { GM.gm.cm.doubleRewardSection.transform },
        ["CurrencyManager.OnRewardLayerClick"] = c => new Component[] { GM.gm.cm._rewardLayer.transform },
        ["ShopManager.CloseSuccessShop"] = c => new Component[] { GM.gm.shopm._panelShopSuccess.transform },
        ["ItemManager.OnSellItemYesClick"] = c => new Component[] { GM.gm.im.sell_buttonYes.transform },
        ["GM.RespawnButtonClick"] = c => new Component[] { GM.gm.sm.panelGameOver.transform },
        ["UIManager.OnReplayButtonClick"] = c => new Component[] { GM.gm.dodgeGameManager.buttonReplay.transform },
    };

    // The panels or buttons that show other handlers' buttons ("sm.panelX" names a field of GM's
    // sm), then the handlers, as "Type.Method".
    static readonly string[][] ShownBy =
    {
        new[] { "sm.panelSettings", "SettingsController.OnMusicSettingsClick SettingsController.OnSoundFXSettingsClick SettingsController.OnFastModeSettingsClick SettingsController.OnNotificationSettingsClick SettingsController.OnLanguageClick SettingsController.OnRateAppButtonClick SettingsController.OnCreditsSettingsClick SettingsController.OnQuitButtonClick SettingsController.OnRestartButtonClick SettingsController.OnMoreGamesButtonClick SettingsController.OnDownloadMagicStory SettingsController.OnFacebookLikeClick Sharing.OnShareClick Sharing.OnToplistClick" },
        new[] { "sm.panelSettings sm.panelPractice sm.panelMap sm.panelSpin", "SettingsController.OnOverlayCancelClick" },
        new[] { "sm.panelMap", "SettingsController.OnMapCloseClick" },
        new[] { "sm.panelRestart", "SettingsController.OnGameRestartClickYes SettingsController.OnGameRestartClickNo" },
        new[] { "sm.panelQuit", "SettingsController.OnGameQuitClickYes SettingsController.OnGameQuitClickNo" },
        new[] { "sm.panelFastMode", "SettingsController.OnFastModeYesClick SettingsController.OnFastModeNoClick" },
        new[] { "sm.panelLanguage", "SettingsController.OnLanguageCloseClick LocalisationManager.SwitchToEN LocalisationManager.SwitchToDE LocalisationManager.SwitchToHU" },
        new[] { "sm.panelCredits", "SettingsController.OnCreditsCloseClick" },
        new[] { "sm.panelRateUs", "SettingsController.OnRateAppCloseButtonClick" },
        new[] { "sm.panelLikeTheGame", "SettingsController.OnLikeTheGameYesClick SettingsController.OnLikeTheGameNoClick" },
        new[] { "sm.panelBigImage", "SettingsController.OnBigImageCloseClick" },
        new[] { "sm.panelEndOfStory", "SettingsController.OnEndOfStoryCancelClick SettingsController.OnEndOfStoryOtherStoriesClick" },
        new[] { "gm.starterPackButton", "SettingsController.OnStarterPackOpenClick" },
        new[] { "sm.panelStarterPack", "SettingsController.OnStarterPackCloseClick ShopManager.BuyStarterPack" },
        new[] { "sm.panelSellItem", "SettingsController.OnSellItemCloseClick" },
        new[] { "sm.panelProfile", "ProfileManager.OnChangeNameClick ProfileManager.OnProfileCloseClick ItemManager.OnItemAOpenClick ItemManager.OnItemBOpenClick ItemManager.OnItemCOpenClick" },
        new[] { "sm.panelItemA", "ItemManager.OnItemACloseClick" },
        new[] { "sm.panelItemB", "ItemManager.OnItemBCloseClick" },
        new[] { "sm.panelItemC", "ItemManager.OnItemCCloseClick" },
        new[] { "sm.panelUpgrade", "ShopManager.OnUpgradeCloseButtonClick BuyUpgrade.OnUpgradeVideoButtonClick" },
        new[] { "tm.loadPreviousMessagesButton", "TextBoxManager.LoadPreviousMessages" },
        new[] { "shopm._panelShopOutOfPotions", "ShopManager.CloseOutOfPotionsButtonClick" },
        new[] { "shopm._panelShopGem shopm._panelShopGemBottom shopm._panelShopNotEnough", "ShopManager.BuyGemPack2 ShopManager.BuyGemPack3 ShopManager.BuyGemPack4 ShopManager.BuyGemPack5 ShopManager.BuyGemPack6" },
        new[] { "shopm._panelShopGem", "ShopManager.OnShopGemCloseClick" },
        new[] { "shopm._panelShopGemBottom", "ShopManager.OnShopGemCloseBottomNavClick" },
        new[] { "shopm._panelShopHearth shopm._panelShopOutOfPotions", "ShopManager.OnPotionPack1Click ShopManager.OnPotionPack2Click ShopManager.OnPotionPack3Click" },
        new[] { "shopm._panelShopHearth", "ShopManager.OnShopHearthCloseClick" },
        new[] { "shopm._panelShopSpin", "ShopManager.OnShopSpinCloseClick ShopManager.OnSpinPack1Click ShopManager.OnSpinPack2Click ShopManager.OnSpinPack3Click" },
        new[] { "shopm._panelShopNotEnough", "ShopManager.OnShopNotEnoughCloseClick" },
        new[] { "am.panelAvatarShop", "AvatarManager.OnAvatarShopCloseClick" },
        new[] { "am.avatarTutorial", "AvatarManager.OnAvatarTutorialClick" },
        new[] { "mm.mapStoryRestartButton", "MapManager.OnRestartClick" },
        new[] { "sm.panelExtraStoriesBuy", "MapManager.OnExtraStoryBuyCloseClick" },
        new[] { "sm.panelExtraStoriesStart", "MapManager.OnContinueClick MapManager.OnExtraStoryStartCloseClick" },
        new[] { "mm.panelMapLocation", "MapManager.OnMapJumpLocationYesClick MapManager.OnMapMainStoryLocationCloseClick" },
    };

    // Each mini-game's labels and buttons sit on its game's root: the game's names in the fields,
    // then its root in MiniGameManager.
    static readonly string[][] GameRoots =
    {
        new[] { "_lockPickGame", "textGemsLockGame", "textHearthsLockGame", "buttonInstantLock", "buttonGiveUpLock", "textPotionsGame1" },
        new[] { "_daggerGame", "textGemsDaggerGame", "textHearthsDaggerGame", "buttonInstantSpell", "buttonGiveUpSpell", "textPotionsGame2", "buttonPreviousDagger", "buttonNextDagger" },
        new[] { "_dexterityGame", "textGemsDexterityGame", "textHearthsDexterityGame", "buttonInstantDex", "buttonGiveUpDexterity", "textPotionsGame3", "dexterityGamePanel", "buttonPreviousDexterity", "buttonNextDexterity" },
        new[] { "_puzzleGame", "textGemsPuzzleGame", "textHearthsPuzzleGame", "buttonInstantPuzz", "buttonGiveUpPuzzle", "textPotionsGame4", "puzzleGamePanel", "puzzleLevelInGame", "_puzzleNextLevel", "_puzzlePreviousLevel" },
        new[] { "_jumpGame", "textGemsJumpGame", "textHearthsJumpGame", "buttonInstantJump", "buttonGiveUpJump", "textPotionsGame5", "jumpGamePanel", "buttonPreviousJump", "buttonNextJump" },
        new[] { "_dodgeGame", "textGemsDodgeGame", "textHearthsDodgeGame", "buttonInstantDodge", "buttonGiveUpDodge", "textPotionsGame6", "dodgeGamePanel", "buttonPreviousDodge", "buttonNextDodge" },
    };

    /// <summary>
    /// The scene's buttons call handlers named On…Click; these are the other methods a button
    /// calls. Nothing else can be pressed: not the store's answers nor the game's inner steps.
    /// </summary>
    public static readonly HashSet<string> OtherButtons = new HashSet<string>
    {
        "BuyExtraStory", "BuyNonConsumableExtraStory2", "BuyNonConsumableExtraStory3", "BuyNonConsumableExtraStory4", "BuyGemPack2", "BuyGemPack3", "BuyGemPack4", "BuyGemPack5", "BuyGemPack6", "BuyNoAds", "BuyStarterPack",
        "CloseSuccessShop", "FailedToCompleteOverlayFadeOut", "LoadPreviousMessages", "OnDownloadMagicStory", "RestartGame", "RestartMiniGame", "RestorePurchases",
        "ShowRewardedAdVideoGem", "ShowRewardedAdVideoPotion", "ShowVideoAsDoubleReward", "SwitchToDE", "SwitchToEN", "SwitchToHU",
    };

    /// <summary>
    /// Handlers no button of this scene is wired to: the developer's wipe, the map's direct story
    /// switches (the map plays a story through OnPlayStoryClick, which checks it is unlocked), and
    /// the steps the game's own code takes: the location jump's, the story's single button's (it
    /// opens the games and moves the story on), the jump-back panel's, the upgrade's and the sounds.
    /// </summary>
    public static readonly HashSet<string> NotWired = new HashSet<string>
    {
        "OnDeleteClick", "OnExtraStory2Click", "OnExtraStory3Click", "OnExtraStory4Click", "OnExtraStory6Click", "OnExtraStory7Click",
        "OnMapMainStoryLocationYesClick", "OnMapMainStoryLocationClick", "CallWaitGifNextFromButtonClick", "ButtonClickChapters",
        "OnMiniGameOpenClick", "OnMiniGameCloseClick", "OnPuzzleGameCloseClickPart2", "OnLockGameOpenClick", "OnDaggerGameOpenClick",
        "OnDexterityGameOpenClick", "OnPuzzleGameOpenClick", "OnJumpGameOpenClick", "OnDodgeGameOpenClick",
        "OnClickJumpBackInStoryYes", "OnClickJumpBackInStoryNo", "OnUpgradeGemButtonClick", "PlayClickSoundOnClick", "ChainOpenSoundOnClick",
    };

    /// <summary>Scene buttons whose click the editor wires straight to an object, with no script.</summary>
    public static readonly Dictionary<Button, Action> OnClick = new Dictionary<Button, Action>();

    static Scene()
    {
        // The Skills panel's cards open the games in practice; each game's X closes it.
        foreach (string open in new[] { "OnLockGameOpenFromSkillsClick", "OnDaggerGameOpenFromSkillClick", "OnDexterityGameOpenFromSkillsClick", "OnPuzzleGameOpenFromSkillsClick", "OnJumpGameOpenFromSkillsClick", "OnDodgeGameOpenFromSkillsClick" })
            Buttons["MiniGameManager." + open] = c => new Component[] { GM.gm.sm.panelPractice.transform };
        foreach (var close in new[] { ("Lock", "_lockPickGame"), ("Dagger", "_daggerGame"), ("Dexterity", "_dexterityGame"), ("Jump", "_jumpGame"), ("Dodge", "_dodgeGame") })
            Buttons["MiniGameManager.On" + close.Item1 + "GameCloseClick"] = c => new Component[] { Get<GameObject>(c, close.Item2).transform };
        // The extra stories sell for money on the same buy button as for gems.
        for (int n = 2; n <= 4; n++)
            Buttons["Purchaser.BuyNonConsumableExtraStory" + n] = Buttons["ShopManager.BuyExtraStory"];
        Buttons["MiniGameManager.OnPuzzleGameCloseClickPart1"] = c => new Component[] { GM.gm.mgm._puzzleGame.transform };
        foreach (string[] rule in ShownBy)
            foreach (string handler in rule[1].Split(' '))
                Buttons[handler] = c => rule[0].Split(' ').Select(path => Part(GM.gm, path).transform).ToArray();
        // A picture in the chat opens its big view.
        Buttons["SettingsController.OnSmallImageClick"] = c => Engine.AllSceneObjects().Where(go => go.name.StartsWith("prefabImage")).Select(go => go.transform).ToArray();
        // Each avatar's buy and select buttons; a select button shows only for an owned avatar.
        for (int n = 1; n <= 8; n++)
        {
            string avatar = "A" + n;
            Buttons["AvatarManager.OnSelectAvatar" + n + "Click"] = c => new Component[] { Get<GameObject>(c, "selectButton" + avatar).transform };
            if (n > 1) Buttons["AvatarManager.OnBuyAvatar" + n + "Click"] = c => new Component[] { Get<GameObject>(c, "buyButton" + avatar).transform };
        }
    }

    static readonly List<Component> filled = new List<Component>();

    // What the scene's animation clips show and hide: an animator, its trigger, and the effect.
    static readonly Dictionary<(Animator, string), Action> Clips = new Dictionary<(Animator, string), Action>();

    /// <summary>Plays a clip: the part it animates shows or hides.</summary>
    public static void Play(Animator animator, string trigger)
    {
        if (Clips.TryGetValue((animator, trigger), out Action clip)) clip();
    }

    /// <summary>The story files shipped with the game, by number.</summary>
    public static string Story(int n)
    {
        using (Stream s = typeof(GM).Assembly.GetManifestResourceStream("Stories/story" + n + ".txt"))
        using (StreamReader r = new StreamReader(s))
            return r.ReadToEnd();
    }

    public static void Build()
    {
        filled.Clear();
        Clips.Clear();
        OnClick.Clear();
        Dictionary<Type, Component> managers = new Dictionary<Type, Component>();
        foreach (Type t in Managers) managers[t] = Engine.AddComponent(new GameObject(t.Name), t);
        GM gm = (GM)managers[typeof(GM)];
        TextBoxManager tm = (TextBoxManager)managers[typeof(TextBoxManager)];
        SettingsController sm = (SettingsController)managers[typeof(SettingsController)];
        MiniGameManager mgm = (MiniGameManager)managers[typeof(MiniGameManager)];
        ShopManager shopm = (ShopManager)managers[typeof(ShopManager)];
        sm.gameObject.AddComponent<AudioSource>();
        shopm.gameObject.AddComponent<UnityAds>();
        shopm.gameObject.AddComponent<Purchaser>();

        // The chat: the grid the bubbles go in is both tm.grid and GM's messagesGrid. It stays up
        // while a mini-game covers the story canvases, as the story goes on typing meanwhile.
        GameObject chat = new GameObject("Chat");
        gm.messagesGrid = tm.grid = Child(chat, "messagesGrid");
        GameObject scroll = Child(chat, "scrollRect");
        tm.scrollRect = scroll;
        tm.scrollBar = Child(scroll, "scrollBar");
        scroll.AddComponent<ScrollRect>().verticalScrollbar = tm.scrollBar.AddComponent<Scrollbar>();
        tm.textfileStory1 = new TextAsset("story1", Story(1));
        tm.textfileStory2 = new TextAsset("story2", Story(2));
        tm.textfileStory3 = new TextAsset("story3", Story(3));
        tm.textfileStory4 = new TextAsset("story4", Story(4));
        tm.textfileStory5 = new TextAsset("story5", Story(5));
        tm.textfileStory6 = new TextAsset("story6", Story(6));
        tm.textfileStory7 = new TextAsset("story7", Story(7));
        tm.startStoryFromLine = 1;

        foreach (Component c in managers.Values.Concat(new Component[] { shopm.GetComponent<Purchaser>() }))
            Fill(c, c == tm || c is TutorialManager || c is InGameNotificationManager ? chat : c.gameObject);

        // One music object plays the story's music and answers the music switch.
        sm.gameMusic = tm.gameMusic;
        CurrencyManager cm = (CurrencyManager)managers[typeof(CurrencyManager)];
        cm._currentGemsText.transform.SetParent(chat.transform, false);

        // Art the host has no picture for is shown by name: the tutorial's pointing fingers, and the
        // older messages the previous-messages panels hold.
        TutorialManager tut = (TutorialManager)managers[typeof(TutorialManager)];
        foreach (GameObject hint in new[] { tut.tut1, tut.tut2, tut.tut3, tut.tutOptions })
            hint.AddComponent<Image>().sprite = Art("Art/TutorialFinger");
        tm.previousMessagesContainerEN.AddComponent<Image>().sprite = Art("Art/PreviousMessagesEN");
        tm.previousMessagesContainerDE.AddComponent<Image>().sprite = Art("Art/PreviousMessagesDE");
        tm.previousMessagesContainerHU.AddComponent<Image>().sprite = Art("Art/PreviousMessagesHU");

        // The language panels hold their language's previous messages, kept through a respawn.
        foreach (GameObject box in new[] { tm.previousMessagesContainerEN, tm.previousMessagesContainerDE, tm.previousMessagesContainerHU })
        {
            box.transform.SetParent(gm.messagesGrid.transform, false);
            box.tag = "DontDestroy";
        }

        // Children of the background named as the stories' +BackgroundImage lines.
        for (int n = 1; n <= 7; n++)
            foreach (string line in Story(n).Split('\n'))
                if (line.StartsWith("+BackgroundImage:") && tm.backgroundImage.Find(line.Substring(17)) == null)
                    Child(tm.backgroundImage.gameObject, line.Substring(17));

        // Each mini-game's scripts sit on its game's root; the wheel's on the spin panel.
        Attach(mgm._lockPickGame, typeof(TalroDor.StopTheLock.LockGameManager), typeof(TalroDor.StopTheLock.Player));
        Component[] battle = Attach(mgm._daggerGame, typeof(CanvasManager), typeof(DaggerGameManager));
        var canvas = (CanvasManager)battle[0];
        var dagger = (DaggerGameManager)battle[1];
        var dex = (TalroDor.SpringPong.DexterityGameManager)Attach(mgm._dexterityGame, typeof(TalroDor.SpringPong.DexterityGameManager), typeof(TalroDor.UI.UIController))[0];
        var puzzle = (ST_PuzzleDisplay)Attach(mgm._puzzleGame, typeof(ST_PuzzleDisplay))[0];
        var jump = (TalroDor.Boing.JumpGameManager)Attach(mgm._jumpGame, typeof(TalroDor.Boing.JumpGameManager))[0];
        Component[] dodgeParts = Attach(mgm._dodgeGame, typeof(TalroDor.BallX.ManaFocusGameManager), typeof(TalroDor.BallX.UIManager), typeof(TalroDor.BallX.Player));
        var dodge = (TalroDor.BallX.ManaFocusGameManager)dodgeParts[0];
        var screens = (TalroDor.BallX.UIManager)dodgeParts[1];
        Component[] spin = Attach(sm.panelSpin, typeof(ObraNor.SpinWheel), typeof(ObraNor.SpinUIManager));

        // The spell battle: a hundred levels, each with its ward a little faster and a spell more
        // every 15 levels, so that all fit round the ward; the practice arrows; the burst of a won
        // battle (also the dexterity game's).
        ((LevelManager)managers[typeof(LevelManager)]).levels = Enumerable.Range(1, 100).Select(n => new Level { spellCount = 3 + n / 15, rotationSpeed = 60f + 3f * n }).ToList();
        GameObject burst = Engine.CreateAsset("Explosion");
        burst.AddComponent<ParticleEmitter>();
        burst.AddComponent<ParticleExplosionLogic>().particleAnimator = burst.AddComponent<ParticleAnimator>();
        Set(dagger, "explosion", burst.GetComponent<ParticleExplosionLogic>());
        Set(dex, "explosion", burst.GetComponent<ParticleExplosionLogic>());

        // The puzzle's tiles: a prefab with its script, a renderer and a label; the display holds
        // only the tiles, as it clears all its children.
        GameObject tile = Engine.CreateAsset("Tile");
        tile.AddComponent<MeshRenderer>();
        tile.AddComponent<ST_PuzzleTile>();
        Child(tile, "Tile").AddComponent<Text>();
        puzzle.Tile = tile;
        puzzle.tilesParent = puzzle.gameObject;

        // The dodge game: its camera, walls (the bottom one is the floor), bricks and pickups.
        mgm.CameraDodge.tag = "DodgeCamera";
        GameObject brick = Engine.CreateAsset("Cell");
        brick.layer = 9;
        Set(brick.AddComponent<TalroDor.BallX.Cell>(), "label", Child(brick, "Cell").AddComponent<Text>());
        GameObject addBall = Engine.CreateAsset("AddBall");
        addBall.layer = 10;
        addBall.tag = TalroDor.Utils.Constants.PICKABLE_TAG;
        Child(addBall, "AddBall").AddComponent<Text>().text = "+1 ball";
        GameObject addCoin = Engine.CreateAsset("AddCoin");
        addCoin.layer = 10;
        addCoin.tag = TalroDor.Utils.Constants.PICKABLE_GEM;
        Child(addCoin, "AddCoin").AddComponent<Text>().text = "gem";
        Set(dodge, "brickPrefabs", new[] { brick.GetComponent<TalroDor.BallX.Cell>() });
        Set(dodge, "brickProbabilities", new[] { 1f });
        Set(dodge, "cellColors", new[] { new Color(1, 0.8f, 0.2f), new Color(1, 0.4f, 0.2f), new Color(0.8f, 0.1f, 0.3f) });
        Set(dodge, "addBallPrefab", addBall.AddComponent<TalroDor.BallX.AddBall>());
        Set(dodge, "addCoinPrefab", addCoin.AddComponent<TalroDor.BallX.AddCoin>());

        canvas.buttonLastLevel = gm.buttonPreviousDagger.AddComponent<Button>();
        canvas.buttonNextLevel = gm.buttonNextDagger.AddComponent<Button>();
        foreach (GameObject arrow in new[] { gm.buttonPreviousDagger, gm.buttonPreviousDodge, gm.buttonNextDagger, gm.buttonNextDodge })
            Child(arrow, arrow.name + "Text").AddComponent<Text>().text = arrow.name.Contains("Next") ? "NEXT LEVEL" : "PREVIOUS LEVEL";

        foreach (Component game in battle.Concat(dodgeParts).Concat(new Component[] { dex, puzzle, jump }))
            Fill(game, game.transform.parent.gameObject);
        foreach (Component part in new[] { mgm._lockPickGame, mgm._dexterityGame, sm.panelSpin }.SelectMany(root => root.transform.Cast<Transform>().SelectMany(t => Engine.Components(t.gameObject))))
            if (IsGameType(part.GetType()) && !filled.Contains(part)) Fill(part, part.transform.parent.gameObject);
        Get<BoxCollider2D>(dodge, "bottomWall").gameObject.tag = TalroDor.Utils.Constants.FLOOR_TAG;
        // The dodge game's screens: the HUD holds the gem count, the game-over screen the replay.
        GameObject hud = Get<GameObject>(screens, "hud");
        GameObject over = Get<GameObject>(screens, "gameOverScreen");
        GameObject title = Get<GameObject>(screens, "titlecard");
        screens.hudCurrentScore.transform.SetParent(hud.transform, false);
        dodge.buttonReplay.transform.SetParent(over.transform, false);
        Child(title, "titlecardText").AddComponent<Text>().text = "PLAY";
        Child(over, "gameOverText").AddComponent<Text>().text = "GAME OVER";
        Child(dodge.buttonReplay, "buttonReplayText").AddComponent<Text>().text = "REPLAY";

        // The map: ten locations of the main story, each with its script, and one entry a story. The
        // paged menus page with ScrollSnapRect.
        MapManager mm = (MapManager)managers[typeof(MapManager)];
        for (int n = 1; n <= 10; n++)
        {
            GameObject spot = (GameObject)typeof(MapManager).GetField("mapLocation" + n).GetValue(mm);
            spot.transform.SetParent(sm.panelMap.transform, false);
            spot.AddComponent<Animator>();
            MapLocation location = spot.AddComponent<MapLocation>();
            location.mapLocationID = n;
            location.mapLocationTitle = "Location " + n;
            location.storyID = "1";
            Fill(location, spot);
        }
        // Story 1 reaches location 2 in its first chapter.
        mm.mapLocation2.GetComponent<MapLocation>().mapLocationChapterInt1 = 2;
        foreach (string story in new[] { "1", "2", "3", "4", "6", "7" })
            Child(sm.panelMap, "mapStory" + story).AddComponent<MapLocation>().storyID = story;
        Child(sm.panelMap, "mapPages").AddComponent<ScrollSnapRect>();
        Child(sm.panelPractice, "practicePages").AddComponent<ScrollSnapRect>();

        // The start buttons of the jump and dexterity games, and the dexterity one is GM's too.
        Child(dex.buttonStart, "buttonStartText").AddComponent<Text>().text = "TAP TO START";
        gm.buttonStartDexGame = dex.buttonStart;
        Child(jump.buttonStart, "buttonStartText").AddComponent<Text>().text = "RESTART";
        foreach (Button giveUp in new[] { mgm.buttonGiveUpLock, mgm.buttonGiveUpSpell, mgm.buttonGiveUpDexterity, mgm.buttonGiveUpPuzzle, mgm.buttonGiveUpJump, mgm.buttonGiveUpDodge })
            Child(giveUp.gameObject, "giveUpText").AddComponent<Text>().text = "GIVE UP";
        // The instant-clear buttons carry the script that charges the gems.
        foreach (GameObject instant in new[] { mgm.buttonInstantLock, mgm.buttonInstantSpell, mgm.buttonInstantDex, mgm.buttonInstantPuzz, mgm.buttonInstantJump, mgm.buttonInstantDodge })
            instant.AddComponent<InstantChallengeUnlock>();
        // The Skills panel's six upgrade buttons, one a game.
        for (int n = 1; n <= 6; n++)
        {
            BuyUpgrade upgrade = Child(sm.panelPractice, "buttonBuyUpg" + n).AddComponent<BuyUpgrade>();
            upgrade.buttonUpgradesMiniGame = n;
            typeof(MiniGameManager).GetField("buttonBuyUpg" + n).SetValue(mgm, upgrade);
        }

        Child(sm.panelLevelCleared, "levelClearedText").AddComponent<Text>().text = "LEVEL CLEARED!";

        // Panels that carry their own script.
        sm.panelJumpBackInStory.AddComponent<JumpBackInStoryPanel>();
        sm.panelRateUs.name = "PanelRateUs";
        Fill(new GameObject("ProfileManager").AddComponent<ProfileManager>(), sm.panelProfile);

        // Labels the shop's panels show for each pack, and the avatars the player chooses from: the
        // story's panel avatar and the avatar of the main character's bubbles are the player's.
        foreach (FieldInfo f in typeof(ShopManager).GetFields())
            if ((f.Name.StartsWith("justEnoughPack") || f.Name.StartsWith("success")) && f.FieldType == typeof(GameObject))
                Child((GameObject)f.GetValue(shopm), f.Name + "Text").AddComponent<Text>().text = f.Name;
        Avatar(gm.avatarStory1, true);
        foreach (Transform bubble in new[] { tm.prefabTextSpeechWithAvatar, tm.prefabTextSpeechWithAvatarOnly })
            Avatar(Child(bubble.gameObject, "Avatar"), false);

        // An item card: its script, texts and buttons, as ItemManager fills them.
        ItemManager im = (ItemManager)managers[typeof(ItemManager)];
        im.itemPanel = Engine.CreateAsset("itemPanel");
        ItemAttributes card = im.itemPanel.AddComponent<ItemAttributes>();
        Fill(card, im.itemPanel);
        card.buttonSell.AddComponent<Button>();
        card.noOfItems.transform.SetParent(card.badgeNoOfItems.transform, false);
        card.textSellPrice.transform.SetParent(card.buttonSell.transform, false);
        card.buttonSellText.transform.SetParent(card.buttonSell.transform, false);
        foreach (GameObject answer in new[] { im.sell_buttonYes, im.sell_buttonNo, im.sell_buttonDone })
            Child(answer, answer.name + "Text").AddComponent<Text>().text = answer.name.Substring(11).ToUpper();

        // The lucky wheel: eight segments with a pin each round its centre, the pointer at the top,
        // and each segment's prize.
        var wheel = (ObraNor.SpinWheel)spin[0];
        ObraNor.PointCollider[] pins = new ObraNor.PointCollider[8];
        for (int n = 0; n < 8; n++)
        {
            GameObject pin = Child(wheel.gameObject, "segment" + (n + 1));
            pin.AddComponent<SpriteRenderer>();
            pin.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
            pins[n] = pin.AddComponent<ObraNor.PointCollider>();
        }
        GameObject pointer = Child(wheel.gameObject, "pointer");
        pointer.transform.localPosition = new Vector3(0, 2.3f, 0);
        pointer.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        Set(wheel, "pins", pins);
        Set(wheel, "prizeCurrencies", new[] { "1", "2", "4", "1", "3", "2", "1", "3" });
        Set(wheel, "prizeValues", new[] { 10, 1, 1, 25, 101, 3, 50, 201 });
        Child(Get<Button>(spin[1], "spinButton").gameObject, "spinButtonText").AddComponent<Text>().text = "SPIN";

        // Tuning values the Inspector sets.
        gm._startPotions = 3;
        gm.videoShownAfterFix = gm.videoShownAfter = 3;
        gm.spinCost = 30;
        gm.readShortest = 1.5f; gm.readShort = 2f; gm.readMedium = 2.5f; gm.readLong = 3.5f; gm.readLongest = 4.5f;
        gm.readShortestFastMode = 1.5f; gm.readShortFastMode = 1.5f; gm.readMediumFastMode = 1.5f; gm.readLongFastMode = 2f; gm.readLongestFastMode = 2.5f;

        // The reward's gems cover half a level's price, given on 40 % of first clears.
        CurrencyManager money = (CurrencyManager)managers[typeof(CurrencyManager)];
        money.coverCostRewTier1 = money.coverCostRewTier2 = money.coverCostRewTier3 = money.coverCostRewTier4 = money.coverCostRewTier5 = 0.5f;
        money.showRewardTier1 = money.showRewardTier2 = money.showRewardTier3 = money.showRewardTier4 = money.showRewardTier5 = 0.4f;
        // The shop's packs, in gems, and the avatars' and extra stories' prices.
        shopm.potionPack1Cost = 10; shopm.potionPack2Cost = 25; shopm.potionPack3Cost = 60;
        shopm.potionPack1Give = 3; shopm.potionPack2Give = 10; shopm.potionPack3Give = 30; shopm.potionPackVideoGive = 2;
        shopm.spinPack1Cost = 30; shopm.spinPack2Cost = 75; shopm.spinPack3Cost = 150;
        shopm.spinPack1Give = 1; shopm.spinPack2Give = 3; shopm.spinPack3Give = 7;
        shopm.gemPack1Give = 5; shopm.gemPack2Give = 100; shopm.gemPack3Give = 300; shopm.gemPack4Give = 700; shopm.gemPack5Give = 1500; shopm.gemPack6Give = 4000;
        shopm.storyGemCost = 500;
        AvatarManager am = (AvatarManager)managers[typeof(AvatarManager)];
        am.avatar2Cost = 100; am.avatar3Cost = 150; am.avatar4Cost = 200; am.avatar5Cost = 250; am.avatar6Cost = 300; am.avatar7Cost = 400; am.avatar8Cost = 500;

        // Every remaining reference to a game script points at the scene's object of that type.
        foreach (Component c in filled.ToArray()) Link(c);
        gm.buttonOneOption = tm.buttonOneOption.GetComponent<OneOptionButton>();
        PlaceLabels(gm);

        // The story's mini-game button rises from the Skills bar (ShowMiniGame / HideMiniGame); the
        // single button's label fades in for its own lines and out for the mini-game's. FadeOut hides
        // both faces and the choice buttons' labels, FadeIn brings those labels back, and a button is
        // pressed through the face or label that shows.
        GameObject miniGameButton = Child(chat, "miniGameButton");
        miniGameButton.SetActive(false);
        foreach (Component label in new Component[] { gm.buttonGameTextLeft, gm.buttonGameTextRight, gm.buttonTextSkillLevel, gm.buttonTextItemSkillLevel, gm.textMiniGameDifficulty, mgm.textNoOfPotions })
            label.transform.SetParent(miniGameButton.transform, false);
        Clips[(sm.practiceExpandAnimator, "ShowMiniGame")] = () => miniGameButton.SetActive(true);
        Clips[(sm.practiceExpandAnimator, "HideMiniGame")] = () => miniGameButton.SetActive(false);
        GameObject oneOptionLabel = tm.buttonOneOption.GetComponent<OneOptionButton>().textOneOption.gameObject;
        oneOptionLabel.SetActive(false);
        Clips[(tm.animatorButtons, "FadeInOneOption")] = () => oneOptionLabel.SetActive(true);
        Clips[(tm.animatorButtons, "FadeInMiniGame")] = () => oneOptionLabel.SetActive(false);
        Text[] choiceLabels = { tm.buttonLeft.transform.Find("buttonLeftText").GetComponent<Text>(), tm.buttonRight.transform.Find("buttonRightText").GetComponent<Text>() };
        Clips[(tm.animatorButtons, "FadeIn")] = () => { foreach (Text label in choiceLabels) label.enabled = true; };
        Clips[(tm.animatorButtons, "FadeOut")] = () => { oneOptionLabel.SetActive(false); miniGameButton.SetActive(false); foreach (Text label in choiceLabels) label.enabled = false; };
        Buttons["OneOptionButton.OnOneOptionButtonClick"] = c => new Component[] { oneOptionLabel.transform, miniGameButton.transform };
        Buttons["OptionButtonClick.OnOptionButtonClick"] = c => new Component[] { c.GetComponentInChildren<Text>() };

        // Each settings switch shows its state: its On or Off clip shows that label only.
        LocalisationManager lm = (LocalisationManager)managers[typeof(LocalisationManager)];
        foreach (var (toggle, on, off) in new[] { (sm.toggleMusic, lm._musicOn, lm._musicOff), (sm.toggleSoundFX, lm._soundFXOn, lm._soundFXOff), (sm.toggleFastMode, lm._fastModeOn, lm._fastModeOff), (sm.toggleNotifications, lm._notificationOn, lm._notificationOff) })
        {
            Clips[(toggle.GetComponent<Animator>(), "On")] = () => { on.gameObject.SetActive(true); off.gameObject.SetActive(false); };
            Clips[(toggle.GetComponent<Animator>(), "Off")] = () => { on.gameObject.SetActive(false); off.gameObject.SetActive(true); };
        }

        // Panels with no text or picture of their own are shown by their name.
        foreach (GameObject panel in new[] { sm.panelLikeTheGame, sm.panelBigImage })
            panel.AddComponent<Text>().text = "[" + panel.name + "]";

        // The wait box's button opens the fast-mode offer.
        Button waitFastMode = Child(tm.waitBox, "buttonFastMode").AddComponent<Button>();
        Child(waitFastMode.gameObject, "buttonFastModeText").AddComponent<Text>().text = "FAST MODE";
        OnClick[waitFastMode] = () => sm.panelFastMode.SetActive(true);
    }

    /// <summary>Puts each script on an object of its own under the root.</summary>
    static Component[] Attach(GameObject root, params Type[] scripts)
    {
        return scripts.Select(t => Engine.AddComponent(Child(root, t.Name), t)).ToArray();
    }

    /// <summary>Reads a field the Inspector shows, private ones too.</summary>
    static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
    }

    /// <summary>Sets a field the Inspector shows, private ones too.</summary>
    static void Set(object owner, string field, object value)
    {
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
    }

    /// <summary>An "Avatar"-tagged holder of the eight avatars; the first shows until one is chosen.</summary>
    static void Avatar(GameObject holder, bool art)
    {
        holder.tag = "Avatar";
        AvatarObjectInstantiate avatar = holder.AddComponent<AvatarObjectInstantiate>();
        for (int n = 1; n <= 8; n++)
        {
            GameObject variant = Child(holder, "A" + n);
            variant.SetActive(n == 1);
            if (art) variant.AddComponent<Image>().sprite = Art("Art/Avatar" + n);
            typeof(AvatarObjectInstantiate).GetField("A" + n).SetValue(avatar, variant);
        }
    }

    static Sprite Art(string name)
    {
        Sprite art = (Sprite)Activator.CreateInstance(typeof(Sprite), true);
        art.name = name;
        return art;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static IEnumerable<FieldInfo> InspectorFields(Type type)
    {
        for (Type t = type; t != null && t.Assembly == typeof(GM).Assembly && t.Namespace != "UnityEngine"; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(HideInInspector)) && !f.IsInitOnly)
                    yield return f;
    }

    static bool IsGameType(Type t) { return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Namespace != "UnityEngine" && t != typeof(ScrollSnapRect); }

    /// <summary>Gives each empty field of a Unity type a blank object, under the given parent.</summary>
    static void Fill(Component c, GameObject parent)
    {
        filled.Add(c);
        foreach (FieldInfo f in InspectorFields(c.GetType()))
        {
            Type t = f.FieldType;
            if (f.GetValue(c) != null || IsGameType(t)) continue;
            if (t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Texture) || t == typeof(Shader))
            {
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
                asset.name = f.Name;
                f.SetValue(c, asset);
                continue;
            }
            if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) continue;
            bool prefab = (t == typeof(Transform) || t == typeof(GameObject)) && (f.Name.StartsWith("prefab") || f.Name == "Panel_Speech");
            GameObject go = prefab ? Prefab(f.Name) : Child(parent, f.Name);
            if (!prefab && (Hidden.Contains(f.Name) || f.Name.ToLowerInvariant().Contains("panel"))) go.SetActive(false);
            if (Parts.TryGetValue(f.Name, out Type[] parts))
                foreach (Type p in parts) Engine.AddComponent(go, p);
            if (t == typeof(Toggle)) go.AddComponent<Animator>();
            if (f.Name.StartsWith("_reward") && (f.Name.EndsWith("White") || f.Name.EndsWith("Full"))) go.AddComponent<Image>();
            if (f.Name.StartsWith("buttonInstant") || f.Name == "buttonLeft" || f.Name == "buttonRight") Child(go, f.Name + "Text").AddComponent<Text>();
            object value = t == typeof(GameObject) ? go : t == typeof(Transform) || t == typeof(RectTransform) ? go.transform : (object)(Engine.GetComponent(go, t) ?? Engine.AddComponent(go, t));
            f.SetValue(c, value);
            foreach (Component part in Engine.Components(go)) if (IsGameType(part.GetType()) && !filled.Contains(part)) Fill(part, go);
        }
    }

    /// <summary>Moves the labels that sit inside a panel under that panel ("sm.panelX" or "panelX" are
    /// fields of GM's managers).</summary>
    // Parts of a panel named by how their fields start: prefix, owner, panel.
    static readonly string[][] PanelParts =
    {
        new[] { "justEnoughPack", "shopm", "_panelShopNotEnough" }, new[] { "success", "shopm", "_panelShopSuccess" },
        new[] { "textNow", "shopm", "_panelShopSuccess" }, new[] { "imageSuccessSmall", "shopm", "_panelShopSuccess" },
        new[] { "noAdsBadgeGemTop", "shopm", "_panelShopGem" }, new[] { "buttonShopNoAdsTop", "shopm", "_panelShopGem" },
        new[] { "noAdsBadgeGemBottom", "shopm", "_panelShopGemBottom" }, new[] { "buttonShopNoAdsBottom", "shopm", "_panelShopGemBottom" },
        new[] { "purchasedCheckA", "am", "panelAvatarShop" }, new[] { "buyButtonA", "am", "panelAvatarShop" },
        new[] { "selectButtonA", "am", "panelAvatarShop" }, new[] { "selectCheckmarkA", "am", "panelAvatarShop" },
        new[] { "sell_", "im", "panelSellItem" }, new[] { "gridItemA", "im", "panelItemA" }, new[] { "gridItemB", "im", "panelItemB" },
        new[] { "gridItemC", "im", "panelItemC" }, new[] { "image", "im", "panelProfile" }, new[] { "_", "pm", "panelProfile" },
    };

    static void PlaceLabels(GM gm)
    {
        foreach (string[] rule in PanelParts)
        {
            object owner = typeof(GM).GetField(rule[1]).GetValue(gm);
            foreach (FieldInfo f in InspectorFields(owner.GetType()))
                if (f.Name.StartsWith(rule[0]) && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)) && !LabelPanels.ContainsKey(f.Name))
                    LabelPanels[f.Name] = (rule[2] == "panelSellItem" || rule[2] == "panelProfile" || rule[2].StartsWith("panelItem") ? "sm." : rule[1] + ".") + rule[2];
        }
        // A cost or choice label sits on its avatar's button.
        for (int n = 1; n <= 8; n++)
        {
            LabelPanels["buyCostA" + n] = "am.buyButtonA" + n;
            LabelPanels["selectTextA" + n] = "am.selectButtonA" + n;
        }
        foreach (string[] game in GameRoots)
            foreach (string part in game.Skip(1)) LabelPanels[part] = "mgm." + game[0];
        foreach (string label in SkillsLabels) LabelPanels[label] = "panelPractice";
        foreach (Component c in filled)
            foreach (FieldInfo f in InspectorFields(c.GetType()))
            {
                if (!LabelPanels.TryGetValue(f.Name, out string panel)) continue;
                GameObject label = f.GetValue(c) is Component part ? part.gameObject : f.GetValue(c) as GameObject;
                label.transform.SetParent(Part(gm, panel.Contains(".") ? panel : "sm." + panel).transform, false);
            }
    }

    /// <summary>A part of the scene by its field: "sm.panelX" is the field panelX of GM's sm.</summary>
    static GameObject Part(GM gm, string path)
    {
        string[] names = path.Split('.');
        object holder = typeof(GM).GetField(names[0]).GetValue(gm);
        object part = holder.GetType().GetField(names[1]).GetValue(holder);
        return part as GameObject ?? ((Component)part).gameObject;
    }

    /// <summary>Points each empty field of a game script's type at the scene's object of that type.</summary>
    static void Link(Component c)
    {
        foreach (FieldInfo f in InspectorFields(c.GetType()))
        {
            if (f.GetValue(c) != null || !IsGameType(f.FieldType)) continue;
            foreach (GameObject go in Engine.AllSceneObjects())
            {
                Component found = Engine.GetComponent(go, f.FieldType);
                if (found != null) { f.SetValue(c, found); break; }
            }
        }
    }

    /// <summary>A chat prefab: a root with a sound and a child Text named after the bubble's speaker, and
    /// the parts the code reads from its copies.</summary>
    static GameObject Prefab(string name)
    {
        GameObject root = Engine.CreateAsset(name);
        root.AddComponent<AudioSource>();
        switch (name)
        {
            case "prefabImage":
                Child(Child(root, "Panel_ImageHolder"), "Image").AddComponent<Image>();
                break;
            case "prefabAudio":
                root.AddComponent<Image>();
                Child(root, "AudioMessage").AddComponent<Text>().text = "Play Audio Message";
                AudioMessage audio = root.AddComponent<AudioMessage>();
                audio._audioText = root.transform.Find("AudioMessage").GetComponent<Text>();
                Fill(audio, root);
                break;
            case "prefabSpeechMe":
                Child(root, "You").AddComponent<Text>();
                root.AddComponent<JumpBackInStory>();
                break;
            case "prefabSpeechMiniGame":
                Child(root, "MiniGameDone").AddComponent<Text>();
                Fill(root.AddComponent<InstantiateMiniGameMessage>(), root);
                break;
            default:
                string speaker = name.StartsWith("prefabChar") ? name.Replace("prefab", "").Replace("WithAvatar", "") : name == "prefabWaitFastModeOn" ? "Away" : "Speech";
                Child(root, speaker).AddComponent<Text>();
                break;
        }
        return root;
    }
}
