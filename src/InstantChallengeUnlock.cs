/*
 * Lets the player skip the current mini-game by paying its gem price. It reloads the gem count and
 * compares it with mgm.roundedCost. If the player is short, it records the shortfall and opens the
 * shop without spending anything. Otherwise it deducts the cost, refreshes every gem display and
 * then forces a win. The game to win is chosen by the string mgm.miniGameNumber. For most games,
 * tm.gameView decides between a plain level-cleared panel with the overlay hidden and the game's
 * own success path.
 */
using TalroDor.BallX;
using TalroDor.Boing;
using TalroDor.SpringPong;
using TalroDor.StopTheLock;
using UnityEngine;

public class InstantChallengeUnlock : MonoBehaviour
{
    public void OnIstantUnlockButtonClick()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        // Reloads _currentGems first so the comparison below uses the current balance.
        GM.gm.cm.CheckCurrentGems();
        // Having exactly enough passes. For example, cost 15 with 9 gems sets delta to 6 and
        // spends nothing, while cost 15 with 15 gems buys and leaves 0.
        if (GM.gm.cm._currentGems < GM.gm.mgm.roundedCost)
        {
            GM.gm.shopm.delta = GM.gm.mgm.roundedCost - GM.gm.cm._currentGems;
            GM.gm.shopm.OpenNotEnoughShop();
        }
        else
        {
            // AddGems adds _addGems, so a negative value subtracts. For example, 40 gems at cost
            // 15 leaves 25.
            GM.gm.cm._addGems = -GM.gm.mgm.roundedCost;
            GM.gm.cm.AddGems();
            GM.gm.sm.SetGemsOnAllPanels();

            // Only "1" to "6" lead anywhere. Any other value falls to default and changes nothing
            // in the game after the gems are taken.
            switch (GM.gm.mgm.miniGameNumber)
            {
                case "1":
                    // The lock game clears the same way in both views; gameView only decides
                    // whether the overlay is hidden.
                    GM.gm.lockGameManager.gameIsStarted = false;
                    GM.gm.lockGameManager.LevelCleared();
                    if (GM.gm.tm.gameView == true)
                    {
                        GM.gm.mgm.backgroundOverlay.SetActive(false);
                    }
                    break;
                case "2":
                    if (GM.gm.tm.gameView == true)
                    {
                        GM.gm.mgm.ShowLevelCleared();
                        GM.gm.mgm.backgroundOverlay.SetActive(false);
                    }
                    else
                    {
                        GM.gm.daggerGameManager.success = true;
                        GM.gm.daggerGameManager.PlaySoundSuccess();
                        GM.gm.daggerGameManager.isGameOver = true;
                        CanvasManager.Instance.AnimationCameraSuccess();
                    }
                    break;
                case "3":
                    if (GM.gm.tm.gameView == true)
                    {
                        GM.gm.mgm.ShowLevelCleared();
                        // point is zeroed before DOGameOver in both dexterity branches.
                        GM.gm.dexterityGameManager.point = 0;
                        GM.gm.dexterityGameManager.DOGameOver();
                        GM.gm.mgm.backgroundOverlay.SetActive(false);
                    }
                    else
                    {
                        GM.gm.dexterityGameManager.textScore.text = "COMPLETED";
                        if (GM.gm.tm.soundFXOn == true)
                        {
                            GM.gm.audioSuccess.Play();
                        }
                        GM.gm.dexterityGameManager.point = 0;
                        GM.gm.dexterityGameManager.DOGameOver();
                        GM.gm.dexterityGameManager.LevelUp();
                    }
                    break;
                case "4":
                    if (GM.gm.tm.gameView == true)
                    {
                        GM.gm.sm.panelLevelCleared.SetActive(true);
                        GM.gm.sm.canvasOverlayAnimator.SetTrigger("LevelCleared");
                        GM.gm.sm.SuccessSoundPlay();
                        GM.gm.mgm.backgroundOverlay.SetActive(false);
                    }
                    else
                    {
                        // StopCoroutine with a name only stops a coroutine that was started by
                        // that name. The restart below runs on this component, so it stops if this
                        // object is disabled or destroyed.
                        GM.gm.puzzleGameManager.StopCoroutine("CheckForComplete");
                        // Complete is set first, so the restarted check sees the puzzle as solved.
                        GM.gm.puzzleGameManager.Complete = true;
                        StartCoroutine(GM.gm.puzzleGameManager.CheckForComplete());
                    }
                    break;
                case "5":
                    if (GM.gm.tm.gameView == true)
                    {
                        GM.gm.mgm.ShowLevelCleared();
                        GM.gm.mgm.backgroundOverlay.SetActive(false);
                    }
                    else
                    {
                        if (GM.gm.tm.soundFXOn == true)
                        {
                            GM.gm.audioSuccess.Play();
                        }
                        // Levels up first, then restarts, so the restarted run uses the new level.
                        GM.gm.jumpGameManager.LevelUp();
                        GM.gm.jumpGameManager.RestartGame();
                    }
                    break;
                case "6":
                    if (GM.gm.tm.gameView == true)
                    {
                        GM.gm.mgm.ShowLevelCleared();
                        GM.gm.mgm.backgroundOverlay.SetActive(false);
                    }
                    else
                    {
                        if (GM.gm.tm.soundFXOn == true)
                        {
                            GM.gm.audioSuccess.Play();
                        }
                        GM.gm.dodgeGameManager.LevelCleared();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
