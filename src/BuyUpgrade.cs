/*
 * Lets the player buy a level upgrade for one of six mini games with gems. A button click plays a
 * sound and refreshes maxLvl and the cost labels. If the level is below 100, it copies the level
 * and game number into shared fields on GM.gm and runs the gem purchase. The purchase works from
 * those shared fields, not this instance's. It checks the gem balance and either opens the
 * not-enough shop with the shortfall, or deducts the cost, stores the next level in PlayerPrefs
 * and updates that game's level and cost labels.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Each instance serves one upgrade button, and buttonUpgradesMiniGame chooses which mini game it
/// acts on.
/// </summary>
public class BuyUpgrade : MonoBehaviour
{
    /// <summary>
    /// Game number that the branches below handle from 1 to 6; in UpgradeCostCheck, any other value
    /// sets no label.
    /// </summary>
    public int buttonUpgradesMiniGame;


    /// <summary>
    /// Level read by the last UpgradeHighestSkillLevelCheck call, also used as the index into
    /// requiredGems.
    /// </summary>
    int maxLvl;
    /// <summary>
    /// Cost read during the most recent purchase attempt.
    /// </summary>
    int upgradeCost;
    /// <summary>
    /// Refreshes the highest levels on the mini game manager first so the fields read below are
    /// current. Games 1 to 4 take those fields, and any other number reads PlayerPrefs with a
    /// default of 1.
    /// </summary>
    public void UpgradeHighestSkillLevelCheck()
    {
        GM.gm.mgm.HighestSkillLevelCheck();


        if (buttonUpgradesMiniGame == 1)
        {
            maxLvl = GM.gm.mgm.highestG1;
        }
        else if (buttonUpgradesMiniGame == 2)
        {
            maxLvl = GM.gm.mgm.highestG2;
        }
        else if (buttonUpgradesMiniGame == 3)
        {
            maxLvl = GM.gm.mgm.highestG3;
        }
        else if (buttonUpgradesMiniGame == 4)
        {
            maxLvl = GM.gm.mgm.highestG4;
        }
        else
        {
            // For example, game 5 reads the key CURRENT_LEVEL_GAME5 and yields 1 if that key was
            // never saved.
            maxLvl = PlayerPrefs.GetInt("CURRENT_LEVEL_GAME" + buttonUpgradesMiniGame.ToString(), 1);
        }

    }
    /// <summary>
    /// Sets this game's cost label to MAX at level 100 or above, or else to requiredGems[maxLvl],
    /// the price of the next level. The shared upgrade label is written only below the cap.
    /// </summary>
    public void UpgradeCostCheck()
    {
        UpgradeHighestSkillLevelCheck();


        if (buttonUpgradesMiniGame == 1)
        {
            if (maxLvl >= 100)
            {
                GM.gm.mgm.textReqGemGame1.text = "MAX";
            }
            else
            {
                // requiredGems is indexed by the current level, so it needs an entry at every
                // index below 100; level 99 reads index 99.
                GM.gm.mgm.textReqGemGame1.text = GM.gm.cm.requiredGems[maxLvl].ToString();
                GM.gm.mgm.textReqGemGameUpgrade.text = GM.gm.cm.requiredGems[maxLvl].ToString();


            }
        }
        else if (buttonUpgradesMiniGame == 2)
        {
            if (maxLvl >= 100)
            {
                GM.gm.mgm.textReqGemGame2.text = "MAX";
            }
            else
            {
                GM.gm.mgm.textReqGemGame2.text = GM.gm.cm.requiredGems[maxLvl].ToString();
                GM.gm.mgm.textReqGemGameUpgrade.text = GM.gm.cm.requiredGems[maxLvl].ToString();


            }
        }
        else if (buttonUpgradesMiniGame == 3)
        {
            if (maxLvl >= 100)
            {
                GM.gm.mgm.textReqGemGame3.text = "MAX";
            }
            else
            {
                GM.gm.mgm.textReqGemGame3.text = GM.gm.cm.requiredGems[maxLvl].ToString();
                GM.gm.mgm.textReqGemGameUpgrade.text = GM.gm.cm.requiredGems[maxLvl].ToString();


            }
        }
        else if (buttonUpgradesMiniGame == 4)
        {
            if (maxLvl >= 100)
            {
                GM.gm.mgm.textReqGemGame4.text = "MAX";
            }
            else
            {
                GM.gm.mgm.textReqGemGame4.text = GM.gm.cm.requiredGems[maxLvl].ToString();
                GM.gm.mgm.textReqGemGameUpgrade.text = GM.gm.cm.requiredGems[maxLvl].ToString();


            }
        }
        else if (buttonUpgradesMiniGame == 5)
        {
            if (maxLvl >= 100)
            {
                GM.gm.mgm.textReqGemGame5.text = "MAX";
            }
            else
            {
                GM.gm.mgm.textReqGemGame5.text = GM.gm.cm.requiredGems[maxLvl].ToString();
                GM.gm.mgm.textReqGemGameUpgrade.text = GM.gm.cm.requiredGems[maxLvl].ToString();


            }
        }
        else if (buttonUpgradesMiniGame == 6)
        {
            if (maxLvl >= 100)
            {
                GM.gm.mgm.textReqGemGame6.text = "MAX";
            }
            else
            {
                GM.gm.mgm.textReqGemGame6.text = GM.gm.cm.requiredGems[maxLvl].ToString();
                GM.gm.mgm.textReqGemGameUpgrade.text = GM.gm.cm.requiredGems[maxLvl].ToString();


            }
        }
    }


    /// <summary>
    /// Click handler for the buy button; UpgradeCostCheck runs first so maxLvl is fresh before the
    /// cap test.
    /// </summary>
    public void OnBuyUpgradeButtonClick()
    {

        GM.gm.sm.PlayClickSoundOnClick();
        UpgradeCostCheck();

        // At 100 nothing more happens, so the shared GM fields keep whatever values they held
        // before.
        if (maxLvl >= 100)
        {
            return;
        }

        // OnUpgradeGemButtonClick reads these shared fields, so they must be filled before the
        // call below.
        GM.gm.maxLvlMapped = maxLvl;
        GM.gm.buttonUpgradesMiniGameMapped = buttonUpgradesMiniGame;
        GM.gm.mgm.miniGameNumber = buttonUpgradesMiniGame.ToString();
        OnUpgradeGemButtonClick();
    }

    public void OnUpgradeVideoButtonClick()
    {

    }

    /// <summary>
    /// Buys the upgrade using GM.gm.maxLvlMapped and GM.gm.buttonUpgradesMiniGameMapped.
    /// CheckCurrentGems is called before the comparison so _currentGems is read after that refresh.
    /// </summary>
    public void OnUpgradeGemButtonClick()
    {
        GM.gm.cm.CheckCurrentGems();
        upgradeCost = GM.gm.cm.requiredGems[GM.gm.maxLvlMapped];

        if (GM.gm.cm._currentGems < upgradeCost)
        {
            // The shop receives the shortfall: a cost of 50 with 30 gems gives a delta of 20.
            GM.gm.shopm.delta = upgradeCost - GM.gm.cm._currentGems;
            GM.gm.shopm.OpenNotEnoughShop();
        }
        else
        {
            GM.gm.mgm.miniGameFromStory = false;
            // The cost goes into _addGems as a negative amount before AddGems, and the gem display
            // on all panels is then refreshed.
            GM.gm.cm._addGems = -upgradeCost;
            GM.gm.cm.AddGems();
            GM.gm.sm.SetGemsOnAllPanels();

            // Saves the new level under the game's PlayerPrefs key and advances the mapped level
            // in step. Game 1 writes MAX_LEVEL_GAME1, and games 2 to 6 write their
            // CURRENT_LEVEL_GAME keys. For example, level 7 in game 3 stores 8, and maxLvlMapped
            // becomes 8.
            if (GM.gm.buttonUpgradesMiniGameMapped == 1)
            {
                PlayerPrefs.SetInt("MAX_LEVEL_GAME1", GM.gm.maxLvlMapped + 1);
                GM.gm.maxLvlMapped = GM.gm.maxLvlMapped + 1;
            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 2)
            {
                PlayerPrefs.SetInt("CURRENT_LEVEL_GAME2", GM.gm.maxLvlMapped + 1);
                GM.gm.maxLvlMapped = GM.gm.maxLvlMapped + 1;
            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 3)
            {
                PlayerPrefs.SetInt("CURRENT_LEVEL_GAME3", GM.gm.maxLvlMapped + 1);
                GM.gm.maxLvlMapped = GM.gm.maxLvlMapped + 1;
            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 4)
            {
                PlayerPrefs.SetInt("CURRENT_LEVEL_GAME4", GM.gm.maxLvlMapped + 1);
                GM.gm.maxLvlMapped = GM.gm.maxLvlMapped + 1;
            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 5)
            {
                PlayerPrefs.SetInt("CURRENT_LEVEL_GAME5", GM.gm.maxLvlMapped + 1);
                GM.gm.maxLvlMapped = GM.gm.maxLvlMapped + 1;
            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 6)
            {
                PlayerPrefs.SetInt("CURRENT_LEVEL_GAME6", GM.gm.maxLvlMapped + 1);
                GM.gm.maxLvlMapped = GM.gm.maxLvlMapped + 1;
            }

            // The level string is set after the increment, so ShowLevelUpReward runs with the
            // raised level already in miniGameLevel.
            GM.gm.mgm.miniGameLevel = GM.gm.maxLvlMapped.ToString();
            GM.gm.cm.ShowLevelUpReward();


            // Refreshes only the bought game's labels. Reaching 100 shows MAX, and any lower level
            // shows the price of the following upgrade, e.g. requiredGems[8] after buying level 8.
            if (GM.gm.buttonUpgradesMiniGameMapped == 1)
            {
                GM.gm.mgm.textGame1Level.text = "Level:" + GM.gm.maxLvlMapped.ToString() + "/100";
                if (GM.gm.maxLvlMapped >= 100)
                {
                    GM.gm.mgm.textReqGemGame1.text = "MAX";
                }
                else
                {
                    GM.gm.mgm.textReqGemGame1.text = GM.gm.cm.requiredGems[GM.gm.maxLvlMapped].ToString();
                }

            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 2)
            {
                GM.gm.mgm.textGame2Level.text = "Level:" + GM.gm.maxLvlMapped.ToString() + "/100";
                if (GM.gm.maxLvlMapped >= 100)
                {
                    GM.gm.mgm.textReqGemGame2.text = "MAX";
                }
                else
                {
                    GM.gm.mgm.textReqGemGame2.text = GM.gm.cm.requiredGems[GM.gm.maxLvlMapped].ToString();
                }

            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 3)
            {
                GM.gm.mgm.textGame3Level.text = "Level:" + GM.gm.maxLvlMapped.ToString() + "/100";
                if (GM.gm.maxLvlMapped >= 100)
                {
                    GM.gm.mgm.textReqGemGame3.text = "MAX";
                }
                else
                {
                    GM.gm.mgm.textReqGemGame3.text = GM.gm.cm.requiredGems[GM.gm.maxLvlMapped].ToString();
                }

            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 4)
            {
                GM.gm.mgm.textGame4Level.text = "Level:" + GM.gm.maxLvlMapped.ToString() + "/100";
                if (GM.gm.maxLvlMapped >= 100)
                {
                    GM.gm.mgm.textReqGemGame4.text = "MAX";
                }
                else
                {
                    GM.gm.mgm.textReqGemGame4.text = GM.gm.cm.requiredGems[GM.gm.maxLvlMapped].ToString();
                }

            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 5)
            {
                GM.gm.mgm.textGame5Level.text = "Level:" + GM.gm.maxLvlMapped.ToString() + "/100";
                if (GM.gm.maxLvlMapped >= 100)
                {
                    GM.gm.mgm.textReqGemGame5.text = "MAX";
                }
                else
                {
                    GM.gm.mgm.textReqGemGame5.text = GM.gm.cm.requiredGems[GM.gm.maxLvlMapped].ToString();
                }

            }
            else if (GM.gm.buttonUpgradesMiniGameMapped == 6)
            {
                GM.gm.mgm.textGame6Level.text = "Level:" + GM.gm.maxLvlMapped.ToString() + "/100";
                if (GM.gm.maxLvlMapped >= 100)
                {
                    GM.gm.mgm.textReqGemGame6.text = "MAX";
                }
                else
                {
                    GM.gm.mgm.textReqGemGame6.text = GM.gm.cm.requiredGems[GM.gm.maxLvlMapped].ToString();
                }

            }
        }

    }




}
