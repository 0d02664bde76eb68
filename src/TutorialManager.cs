using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public GameObject tut1;
    public GameObject tut2;
    public GameObject tut3;
    public GameObject tutOptions;

    public bool tutorialOn;

    public GameObject imageDarken;
    public int tutorialEndLine = 950;

    public void CheckTutorialLine()
    {
        // In other stories this returns before anything changes, so tutorialOn keeps its last
        // value.
        if (GM.gm.storyID != "1")
            return;
        
        switch (GM.gm.tm.currentLine)
        {
            case 6:
                tutorialOn = true;
                // tutorialOn is set even when the hint is not shown because gameView is false.
                if(GM.gm.tm.gameView)
                tut1.SetActive(true);
                break;
            case 20:
                tutorialOn = true;
                if(GM.gm.tm.gameView)
                {
                    tutOptions.SetActive(true);
                    imageDarken.SetActive(true);
                }
                    break;
            case 39:
                tutorialOn = true;
                if(GM.gm.tm.gameView)
                {
                    tut2.SetActive(true);
                    imageDarken.SetActive(true);
                }
                break;
            case 42:
                tutorialOn = true;
                if(GM.gm.tm.gameView)
                {
                    tut3.SetActive(true);
                    imageDarken.SetActive(true);
                }
                break;
                
            // This case leaves tutorialOn and any visible hint as they were.
            case 942:
                GM.gm.sm.LikeTheGame();
                break;

            default:
                tutorialOn = false;
                HideTutorialFingers();
                break;
        }
    }

    public void HideTutorialFingers()
    {
        tut1.SetActive(false);
        tut2.SetActive(false);
        tut3.SetActive(false);
        tutOptions.SetActive(false);
        imageDarken.SetActive(false);
    }


}
