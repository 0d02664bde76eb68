/*
 * Gives every other script one shared access point, through the static GM.gm, to the managers, UI
 * objects and tuning values that are assigned on this component. It also handles respawning after
 * a game over. The respawn button clears the message grid and writes the respawn line into this
 * story's save keys. It then hides the game-over panel and starts RespawnScene. After a short
 * delay, that coroutine rewinds the text manager to respawnChapterLine and resumes it from there.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using TalroDor.StopTheLock;
using Stores;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using ObraNor;
using TalroDor.Boing;
using TalroDor.BallX;
using TalroDor.SpringPong;
using TalroDor.UI;


public class GM : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so any read of GM.gm before this object wakes returns null. If a scene holds
    /// two GM objects, the one that wakes last is the one everyone sees.
    /// </summary>
    public static GM gm;

    //Manager scripts
    public TextBoxManager tm;
    public SettingsController sm;
    public MiniGameManager mgm;
    public TutorialManager tut;
    public MapManager mm;
    public CurrencyManager cm;
    public ShopManager shopm;
    public AvatarManager am;
    public ProfileManager pm;
    public ItemManager im;
    public Sharing shar;
    public InGameNotificationManager not;

    //Short cuts
    public int minTotalSkillStory6 = 10;
    public int minTotalSkillStory7 = 25;
    public int videoShownAfterFix;
    public int videoShownAfter;
    public string storyID;
    public string browsedStoryID;
    public GameObject messagesGrid;
    public GameObject avatarStory1;
    public GameObject avatarStory2;
    public GameObject avatarStory3;
    public GameObject avatarStory4;
    public GameObject avatarStory5;
    public GameObject avatarStory6;
    public GameObject avatarStory7;
    public Transform[] messageHolder;
    public GameObject starterPackButton;
    public GameObject dailyRewardButton;

    public int _rewardPercStoryModeMiniGame = 100;
    /// <summary>
    /// The gem, free-spin and potion defaults add up to 100 (40 + 30 + 30). Changing one without
    /// the others breaks that total.
    /// </summary>
    public int _rewardPercGem = 40;
    public int _rewardPercFreeSpin = 30;
    public int _rewardPercPotion = 30;

    //Reward variables
    public bool dailyReward;
    public bool doubleRewardCollected;

    //Respawn variables
    public string respawnChapter;
    public int respawnChapterLine;

    //Startpotion and possibility to receive multiple startpackage potions
    public int _startPotions;

    //Strings for panels
    public string nameInputString = "What's your name?";
    public string questionString = "Answer question!";
    public string videoString = "Continue after video!";
    public string miniGameOneString = "UNLOCK IT!";
    public string miniGameTwoString = "START BATTLE!";
    public string miniGameThreeString = "PLAY CHALLENGE!";
    public string miniGameFourString = "SOLVE IT!";
    public string startChapterTwoString = "Start Chapter 2!";
    public string endOfStoryOtherStories = "Other stories!";
    public string newLocation = "Jump to this location?";
    public string currentLocation = "You are here!\nJump back to the entrance of this location?";

    //Buttons en textfields active mini-game
    public OneOptionButton buttonOneOption;
    public Text buttonGameTextLeft;
    public Text buttonGameTextRight;
    public Text buttonTextSkillLevel;
    public Text buttonTextItemSkillLevel;
    public Text textMiniGameDifficulty;
    public int activeItemSkillBonus;

    //Variables for one-option-button
    public string buttonRewardText;
    public string rewardCurrency;
    public string rewardValue;

    //Different images for panels
    public GameObject imgLock;
    public GameObject imgSpell;
    public GameObject imgDex;
    public GameObject imgPuzzle;
    public GameObject imgJump;
    public GameObject imgMana;

    //Question text
    public string questionQuestion;
    public string questionAnswer1;
    public string questionAnswer2;
    public string questionAnswer3;
    public string questionAnswer4;
    public string questionAnswer5;
    public Text questionText;

    //Dodge minigame
    public TalroDor.BallX.ManaFocusGameManager dodgeGameManager;
    public GameObject dodgeGamePanel;
    public GameObject buttonPreviousDodge;
    public GameObject buttonNextDodge;

    //Jump minigame
    public TalroDor.Boing.JumpGameManager jumpGameManager;
    public GameObject jumpGamePanel;
    public GameObject buttonPreviousJump;
    public GameObject buttonNextJump;

    //Lock minigame
    public TalroDor.StopTheLock.LockGameManager lockGameManager;
    public TalroDor.StopTheLock.Player lockGamePlayer;

    //Dagger minigame
    public CanvasManager daggerGameCanvas;
    public DaggerGameManager daggerGameManager;
    public LevelManager levelManager;
    public GameObject buttonPreviousDagger;
    public GameObject buttonNextDagger;

    //Dexterity minigame
    public TalroDor.SpringPong.DexterityGameManager dexterityGameManager;
    public TalroDor.UI.UIController dexterityGameUIController;
    public GameObject dexterityGamePanel;
    public GameObject buttonPreviousDexterity;
    public GameObject buttonNextDexterity;
    public GameObject buttonStartDexGame; //Button to start mini-game

    //Puzzle minigame
    public ST_PuzzleDisplay puzzleGameManager;
    public GameObject puzzleGamePanel;

    public int maxLvlMapped;

    //UpgradesMiniGame
    public int buttonUpgradesMiniGameMapped;

    //Chapter list
    public RectTransform _scroller;

    //Animator trigger for red blink background
    public Animator backgroundBlinkAnim;

    //Panel for low skill player and animator
    public Animator animatorLowSkill;

    //Text read speed in tutorial
    public float readShortest;
    public float readShort;
    public float readMedium;
    public float readLong;
    public float readLongest;

    public float readShortestFastMode;
    public float readShortFastMode;
    public float readMediumFastMode;
    public float readLongFastMode;
    public float readLongestFastMode;

    //AudioSource reward sound
    public AudioSource audioSuccess;

    public int spinCost;

    //SpinWheel script
    public SpinWheel _SpinWheel;
    public SpinUIManager _SpinUIManager;

    //Respawn activity level 4 after fail
    public bool respawn;

    /// <summary>
    /// Awake on an active object runs before Start on any object loaded with it. Scripts that reach
    /// GM.gm from their own Start can therefore rely on it being set.
    /// </summary>
    private void Awake()
    {
        gm = this;
    }

    //Respawn button in GameOverPanel
    public void RespawnButtonClick()
    {
        // Goes through the static gm rather than this. Both point at the same object once Awake
        // has run.
        gm.sm.PlayClickSoundOnClick();

        //Delete all messages
        foreach (Transform child in gm.messagesGrid.transform)
        {
            // Children tagged DontDestroy stay in the grid and every other message is removed.
            // Destroy only takes effect at the end of the frame, so removing children inside this
            // loop does not disturb the iteration. The objects are gone well before RespawnScene
            // resumes.
            if (child.gameObject.tag != "DontDestroy")
            {
                Destroy(child.gameObject);
            }
        }

        // Both keys are suffixed with storyID, so each story keeps its own save. An empty storyID
        // would make every story share one key.
        PlayerPrefs.SetInt("SAVED_LINE_" + gm.storyID, respawnChapterLine + 1);
        PlayerPrefs.SetInt("SAVED_CHAPTER_" + gm.storyID, respawnChapterLine);

        gm.sm.panelGameOver.SetActive(false);

        // Run as a coroutine so the click sound and closing panel play before the text restarts.
        StartCoroutine(RespawnScene());
    }

    public IEnumerator RespawnScene()
    {
        // WaitForSeconds uses scaled time. If Time.timeScale is 0 at this point, the coroutine
        // does not resume.
        yield return new WaitForSeconds(0.5f);

        // Cancels whatever the text manager was still typing or waiting on. Without this, an old
        // coroutine could keep advancing lines alongside the restart below.
        gm.tm.StopAllCoroutines();
        // NextTextLine carries on from currentLine, so the line must be set before the call.
        gm.tm.currentLine = respawnChapterLine;
        gm.tm.NextTextLine();
    }
}
