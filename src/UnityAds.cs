/*
 * Shows Unity Ads videos at several points in the game and turns each result into game effects
 * through the shared GM singleton. Every show call first checks that its placement is ready and
 * passes a callback. The matching handler runs later with the show result and then advances the
 * story, resets the skill-mode countdown, stages a doubled daily reward, or grants gems or
 * potions. Only the story and skill-mode paths check the NO_ADS preference.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class UnityAds : MonoBehaviour
{
    
    /// <summary>
    /// Initializes only if no earlier Awake has done so. The second argument turns on test mode.
    /// </summary>
    public void Awake() {
        if(Advertisement.isInitialized == false)
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true);
    }

    public void ShowVideoInStoryMode()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        // PlayerPrefs.GetInt returns 0 for a missing key, so the ad plays unless NO_ADS was set to
        // exactly 2.
        if(Advertisement.IsReady("rewardedVideo") && PlayerPrefs.GetInt("NO_ADS") != 2)
        {
            ShowOptions options = new ShowOptions {resultCallback = HandleShowVideoInStoryMode};
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {   
            // With no ad shown, the story moves on at once, so a missing ad does not hold up the
            // text.
            GM.gm.tm.NextTextLine();
        }
    }
    void HandleShowVideoInStoryMode (ShowResult result) {
        switch (result)
        {
            case ShowResult.Finished:
                GM.gm.tm.NextTextLine();
                break;
            // A skipped ad does not advance the text; only a finished or failed ad does.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                GM.gm.tm.NextTextLine();
                break;
        }
    }

    public void ShowVideoInSkillMode()
    {
        if(Advertisement.IsReady("video") && PlayerPrefs.GetInt("NO_ADS") != 2)
        {
            ShowOptions options = new ShowOptions {resultCallback = HandleShowVideoInSkillMode};
            Advertisement.Show("video", options);
        }
        else
        {
            // Returning without a show leaves videoShownAfter at or below zero, so each following
            // CountVideoInSkillMode call tries the ad again.
            return;
        }
    }

    /// <summary>
    /// A practice level won: the ad countdown shared through GM drops, and the video is shown once
    /// it reaches zero or below.
    /// </summary>
    public void CountVideoInSkillMode()
    {
        // With the countdown at 3, the third call brings it to 0 and triggers the show. Until a
        // handler resets it, further calls keep pushing it below zero.
        GM.gm.videoShownAfter--;
        if (GM.gm.videoShownAfter <= 0)
        {
            ShowVideoInSkillMode();
        }
    }

	/// <summary>
	/// Every result, skipped and failed included, restores the countdown to videoShownAfterFix, so
	/// the next ad comes after that many more calls.
	/// </summary>
	void HandleShowVideoInSkillMode (ShowResult result) {
		switch (result)
        {
            case ShowResult.Finished:
                GM.gm.videoShownAfter = GM.gm.videoShownAfterFix;
                break;
            case ShowResult.Skipped:
                GM.gm.videoShownAfter = GM.gm.videoShownAfterFix;
                break;
            case ShowResult.Failed:
                GM.gm.videoShownAfter = GM.gm.videoShownAfterFix;
                break;
        }
	}

    //Show double reward video.
    public void ShowVideoAsDoubleReward()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        if(Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions {resultCallback = HandleShowVideoAsDoubleReward};
            Advertisement.Show("rewardedVideo", options);

            // Both flags are set as soon as Show is requested, before any result arrives, so they
            // stay set even when the ad is skipped or fails.
            GM.gm.dailyReward = true;
            GM.gm.doubleRewardCollected = true;
        }
        else
        {
            return;
        }
    }
    void HandleShowVideoAsDoubleReward (ShowResult result) {
        switch (result)
        {
            case ShowResult.Finished:
                if(GM.gm.rewardCurrency == "1")
                {
                    GM.gm.cm.showRewardGem = true;
                    GM.gm.cm.showRewardPotion = false;
                    GM.gm.cm.showRewardItem = false;
                    GM.gm.cm.showRewardSpin = false;
                    // Example with rewardValue "5": AddGems runs with -5, and _addGems is then
                    // left holding 10. int.Parse throws if rewardValue is not an integer.
                    GM.gm.cm._addGems = -int.Parse(GM.gm.rewardValue);
                    GM.gm.cm.AddGems();
                    GM.gm.cm._addGems = 2*int.Parse(GM.gm.rewardValue);
                }
                else if(GM.gm.rewardCurrency == "2")
                {
                    GM.gm.cm.showRewardPotion = true;
                    GM.gm.cm.showRewardGem = false;
                    GM.gm.cm.showRewardItem = false;
                    GM.gm.cm.showRewardSpin = false;
                    GM.gm.cm._addHearths = -int.Parse(GM.gm.rewardValue);
                    GM.gm.cm.AddHearths();
                    GM.gm.cm._addHearths = 2*int.Parse(GM.gm.rewardValue);
                }
                else
                {
                    GM.gm.cm.showRewardPotion = false;
                    GM.gm.cm.showRewardGem = false;
                    GM.gm.cm.showRewardItem = false;
                    GM.gm.cm.showRewardSpin = true;
                    GM.gm.cm._addSpins = -int.Parse(GM.gm.rewardValue);
                    GM.gm.cm.AddSpins();
                    GM.gm.cm._addSpins = 2*int.Parse(GM.gm.rewardValue);
                }
                //Add daily rewards.
                GM.gm.cm.doubleRewardSection.SetActive(false);
                // Runs only when the ad finished; skipped and failed results just hide the
                // section.
                GM.gm.cm.AddStaticRewards();
                break;
            case ShowResult.Skipped:
                //Hide double reward section.
                GM.gm.cm.doubleRewardSection.SetActive(false);
                
                break;
            case ShowResult.Failed:
                //Hide double reward section.
                GM.gm.cm.doubleRewardSection.SetActive(false);
                break;
        }
    }

    public void ShowRewardedAdVideoGem()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions {resultCallback = HandleShowResultVideoGem};
            Advertisement.Show ("rewardedVideo", options);
        }
    }
    /// <summary>
    /// Only a finished ad grants the gem pack; skipping or failing gives nothing.
    /// </summary>
    void HandleShowResultVideoGem (ShowResult result) {
        switch (result)
        {
            case ShowResult.Finished:
                GM.gm.shopm.SuccessBuyGemPack1();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    public void ShowRewardedAdVideoPotion()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions {resultCallback = HandleShowResultVideoPotion};
            Advertisement.Show ("rewardedVideo", options);
        }
    }
    void HandleShowResultVideoPotion (ShowResult result) {
        switch (result)
        {
            case ShowResult.Finished:
                GM.gm.shopm.SuccessBuyPotionPackVideo();
                // Runs after the potions are granted, and closes the out-of-potions panel only if
                // it is currently active in the hierarchy.
                if (GM.gm.shopm._panelShopOutOfPotions.activeInHierarchy)
                {
                    GM.gm.shopm._panelShopOutOfPotions.SetActive(false);
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
