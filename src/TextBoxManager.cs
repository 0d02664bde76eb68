using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TextBoxManager : MonoBehaviour
{
   /// <summary>
   /// The scrollBar
   /// </summary>
   public GameObject scrollRect, scrollBar;

   /// <summary>
   /// The textBox on the game scene where the text 
   /// is instantiated
   /// </summary>
   public Transform textBox;

   /// <summary>
   /// The text that is written on the textBox.
   /// </summary>
   public Text theText;

   /// <summary>
   /// The textWaitingForFriend on the gamescene.
   /// </summary>
   public GameObject headerStatusText;

   /// <summary>
   /// The messageTimeText.
   /// </summary>
   public Text messageTimeText;

   /// <summary>
   /// The regular changeable text file.
   /// </summary>
   public TextAsset textfileStory1, textfileStory2, textfileStory3, textfileStory4, textfileStory5,textfileStory6,textfileStory7;

   /// <summary>
   /// The textLines in an array made out of the textfile.
   /// </summary>
   public string[] textLines;

   /// <summary>
   /// The textNumberOfLines.
   /// </summary>
   public int textNumberOfLines;

   /// <summary>
   /// The textLine.
   /// </summary>
   public string textLine;

   /// <summary>
   /// The startStoryFromLine: from which line we start the story.
   /// </summary>
   public int startStoryFromLine;

   /// <summary>
   /// The currentLine: every line's number in the story.
   /// </summary>
   public int currentLine;

   /// <summary>
   /// The savedLine: the line the player has saved.
   /// </summary>
   public int savedLine;

   /// <summary>
   /// The current chapter line.
   /// </summary>
   public int currentChapter;

   /// <summary>
   /// The savedChapter.
   /// </summary>
   public int savedChapter;

   /// <summary>
   /// The typeOfLine.
   /// </summary>
   public string typeOfLine;

   /// <summary>
   /// The type of line after.
   /// </summary>
   public string typeOfLineAfter;

   /// <summary>
   /// The Panel_Speech, which is speech from the character without avatar (just bubble, comes after the character has spoken already).
   /// </summary>
   public Transform Panel_Speech;

   /// <summary>
   /// The prefab text speech that a character has written.
   /// </summary>
   public Transform prefabTextSpeechWithAvatar;

   public Transform prefabTextSpeechWithAvatarOnly;

   /// <summary>
   /// The prefab text speech  last.
   /// </summary>
   public Transform prefabTextSpeechLast;

   /// <summary>
   /// The prefab text description for a phone.
   /// </summary>
   public Transform prefabTextDescription;

   /// <summary>
   /// The prefab options holder.
   /// </summary>
   public GameObject prefabOptionsHolder;

   /// <summary>
   /// The prefab speech for me.
   /// </summary>
   public Transform prefabSpeechMe, prefabSpeechMiniGame;

   /// <summary>
   /// The prefab image that is used in the story.
   /// </summary>
   public Transform prefabImage;

   /// <summary>
   /// The background image.
   /// </summary>
   public Transform backgroundImage;

   /// <summary>
   /// The background image that appears when the image is clicked.
   /// </summary>
   public GameObject _bigImage;

   /// <summary>
   /// The prefab audio that is used in the story.
   /// </summary>
   public Transform prefabAudio;

   /// <summary>
   /// The prefab wait with fast mode on.
   /// </summary>
   public Transform prefabWaitFastModeOn;

   /// <summary>
   /// The typingGif on the screen that appears in every scene while the main character is writing.
   /// </summary>
   public GameObject typingGif;
   
   [HideInInspector]
   public bool activeTypingGif, activatedTypingGif;

   /// <summary>
   /// The gameView is used for not playing animations in animator while we are in the shop or profile scene. 
   /// </summary>
   public bool gameView;
   
   /// <summary>
   /// The grid on the screen where all the messages are instantiated.
   /// </summary>
   public GameObject grid;

   /// <summary>
   /// The waitBox for waiting, when the player has to wait when he is choosing the wait option.
   /// </summary>
   public GameObject waitBox;

   /// <summary>
   /// The buttonLeft in the story to make the story branch.
   /// </summary>
   public GameObject buttonLeft, buttonRight, buttonOneOption;

   /// <summary>
   /// The button left and right strings.
   /// </summary>
   public string buttonLeftString, buttonRightString,buttonLeftShortString,buttonLeftLongString,buttonRightShortString,buttonRightLongString;

   /// <summary>
   /// The load previous messages button.
   /// </summary>
   public GameObject loadPreviousMessagesButton;

   /// <summary>
   /// The previous messages container which simulates the phone screen on bigger devices.
   /// </summary>
   public GameObject previousMessagesContainerEN;
   public GameObject previousMessagesContainerDE;
   public GameObject previousMessagesContainerHU;

   /// <summary>
   /// The blinking.
   /// </summary>
   public GameObject blinking;

   /// <summary>
   /// The game music which is being played during the story.
   /// </summary>
   public GameObject gameMusic;

   /// <summary>
   /// The map image that is changed while the player is in the story.
   /// </summary>
   public Image mapImage;

   /* ANIMATIONS */

   /// <summary>
   /// The animatorButtons.
   /// </summary>
   public Animator animatorButtons, animatorTypingGif;

   /// <summary>
   /// The leftButtonChapter.
   /// </summary>
   public string leftButtonChapter;

   /// <summary>
   /// The rightButtonChapter.
   /// </summary>
   public string rightButtonChapter;

   /// <summary>
   /// The goToChapter.
   /// </summary>
   public string goToChapter;

   /// <summary>
   /// The imageName.
   /// </summary>
   public string imageName;

   /// <summary>
   /// The background imageName.
   /// </summary>
   public string backgroundImageName;

   /// <summary>
   /// The audioFileName.
   /// </summary>
   public string audioName;


   /// <summary>
   /// The mapFileName.
   /// </summary>
   public string mapName;

   /// <summary>
   /// The gameWaitSecs.
   /// </summary>
   public int gameWaitSecs;

   /// <summary>
   /// The differenceIn seconds between the time we set the WAIT button and the time now.
   /// </summary>
   public int differenceInSecs;

   /// <summary>
   /// The isWaiting for checking if the player is waiting or not in the story.
   /// </summary>
   public bool isWaiting;

   /// <summary>
   /// The wait before next line.
   /// </summary>
   public float waitSecForNextLine=1.5f;

   /// <summary>
   /// The readTimeShortest.
   /// </summary>
   public float readTimeShortest;

   /// <summary>
   /// The readTimeShort.
   /// </summary>
   public float readTimeShort;

   /// <summary>
   /// The readTimeMedium.
   /// </summary>
   public float readTimeMedium;

   /// <summary>
   /// The readTimeLong.
   /// </summary>
   public float readTimeLong;

   /// <summary>
   /// The readTimeLongest.
   /// </summary>
   public float readTimeLongest;

   /// <summary>
   /// The notification message.
   /// </summary>
   public string notificationMessage;

   /// <summary>
   /// The local notification.
   /// </summary>
   public AndroidLocalNotifications androidLocalNotifications;

   /// <summary>
   /// The ios local notifications.
   /// </summary>
   public iOSLocalNotifications iosLocalNotifications;

   /// <summary>
   /// The lineToSend and lineSent field to send one notification only to the player if he/she quits the game.
   /// </summary>
   private string lineToSend = string.Empty;
   private string lineSent = string.Empty;

   /// <summary>
   /// The musicOn.
   /// </summary>
   public bool musicOn;

   /// <summary>
   /// The soundFXOn.
   /// </summary>
   public bool soundFXOn;

   /// <summary>
   /// The with avatar.
   /// </summary>
   public bool withAvatar,withOtherAvatar;


   /// <summary>
   /// The prefab character and withAvatar.
   /// </summary>
   public Transform prefabChar0WithAvatar,prefabChar0,prefabChar1WithAvatar,prefabChar1,prefabChar2WithAvatar, prefabChar2,prefabChar3WithAvatar, prefabChar3,
   prefabChar4WithAvatar,prefabChar4,prefabChar5WithAvatar, prefabChar5,prefabChar6WithAvatar, prefabChar6,prefabChar7WithAvatar, prefabChar7,prefabChar8WithAvatar,prefabChar8,
   prefabChar9WithAvatar,prefabChar9,prefabChar10WithAvatar,prefabChar10,prefabChar11WithAvatar, prefabChar11,prefabChar12WithAvatar, prefabChar12,prefabChar13WithAvatar,prefabChar13,
   prefabChar14WithAvatar, prefabChar14, prefabChar15WithAvatar, prefabChar15, prefabChar16WithAvatar, prefabChar16, prefabChar17WithAvatar, prefabChar17,
   prefabChar18WithAvatar, prefabChar18, prefabChar19WithAvatar, prefabChar19, prefabChar20WithAvatar, prefabChar20, prefabChar21WithAvatar, prefabChar21,prefabChar22WithAvatar, prefabChar22,
   prefabChar23WithAvatar, prefabChar23, prefabChar24WithAvatar, prefabChar24, prefabChar25WithAvatar, prefabChar25, prefabChar26WithAvatar, prefabChar26, prefabChar27WithAvatar, prefabChar27,
   prefabChar28WithAvatar, prefabChar28,prefabChar29WithAvatar, prefabChar29, prefabChar30WithAvatar, prefabChar30, prefabChar31WithAvatar, prefabChar31,prefabChar32WithAvatar, prefabChar32,
   prefabChar33WithAvatar, prefabChar33;

   /// <summary>
   /// The localisationManager.
   /// </summary>
   public LocalisationManager localisationManager;

   /// <summary>
   /// The saved button.
   /// </summary>
   private int savedButton;

   /// <summary>
   /// The current location from where the character continues, after the maxmessage* has been deleted.
   /// </summary>
   public Transform currentLocation;

   /// <summary>
   /// The scrollIfInstStg.
   /// </summary>
   public bool scrollIfInstStg;

   /// <summary>
   /// The currentMessages.
   /// </summary>
   public int currentMessages;

   /// <summary>
   /// The newTextDescription.
   /// </summary>
   private Transform newTextDescription;

   /// <summary>
   /// The maxMessages, after this amount, the dialogue line are deleted.
   /// </summary>
   public int maxMessages=50;
   
   /// <summary>
   /// The previousCharacter compared with the actual one to decide to spawn an avatar or not.
   /// </summary>
   private string previousCharacter = string.Empty;
   private string character = string.Empty;

   /// <summary>
   /// The load field which defines if the Tomo is loading the story for bypassing the background image stuff.
   /// </summary>
   public bool load;

   /// <summary>
   /// The protectedButtonsList: contains the line number of the buttons after which the player has already answered (used at Load only!).
   /// </summary>
   public List<string> protectedButtonsList = new List<string>();

   /// <summary>
   /// Awake this instance.
   /// </summary>
   private void Awake()
   {
      gameView = true;

      GM.gm.cm._addHearths = GM.gm._startPotions;
      GM.gm.cm.AddHearths();

      GM.gm.cm._addGems = 0;
      GM.gm.cm.AddGems();
   }

   /// <summary>
   /// At start the game loads in the textfile and all the variables are being set.
   /// </summary>
   public void Start()
   {
      Application.targetFrameRate=35;

      // Missing or unknown story ids fall back to story 1.
      string savedStoryID = PlayerPrefs.GetString("PLAYED_STORY", "1");
      switch (savedStoryID) {
         case "1":
            if (textfileStory1!=null) {
               textLines = (textfileStory1.text.Split('\n'));
               textNumberOfLines = textLines.Length;
               GM.gm.storyID = "1";
            }
            break;

         case "2":
            if (textfileStory2!=null) {
               textLines = (textfileStory2.text.Split('\n'));
               textNumberOfLines = textLines.Length;
               GM.gm.storyID = "2";
            }
            break;

         case "3":
            if (textfileStory3 != null)
            {
               textLines = (textfileStory3.text.Split('\n'));
               textNumberOfLines = textLines.Length;
               GM.gm.storyID = "3";
            }
            break;

         case "4":
            if (textfileStory4 != null)
            {
               textLines = (textfileStory4.text.Split('\n'));
               textNumberOfLines = textLines.Length;
               GM.gm.storyID = "4";
            }
            break;

         case "5":
            if (textfileStory5 != null)
            {
               textLines = (textfileStory5.text.Split('\n'));
               textNumberOfLines = textLines.Length;
               GM.gm.storyID = "5";
            }
            break;

         case "6":
            if (textfileStory6 != null)
            {
               textLines = (textfileStory6.text.Split('\n'));
               textNumberOfLines = textLines.Length;
               GM.gm.storyID = "6";
            }
            break;

         case "7":
            if (textfileStory7 != null)
            {
               textLines = (textfileStory7.text.Split('\n'));
               textNumberOfLines = textLines.Length;
               GM.gm.storyID = "7";
            }
            break;

         default:
            if (textfileStory1 != null)
            {
               textLines = (textfileStory1.text.Split('\n'));
               textNumberOfLines = textLines.Length;
               GM.gm.storyID = "1";
            }
            break;
      }

      /* SET THE AVATAR ON THE CHARACTER PANEL STORIES */
      switch (savedStoryID) {
         case "1":
            GM.gm.avatarStory1.SetActive(true);
            GM.gm.avatarStory2.SetActive(false);
            GM.gm.avatarStory3.SetActive(false);
            GM.gm.avatarStory4.SetActive(false);
            GM.gm.avatarStory5.SetActive(false);
            GM.gm.avatarStory6.SetActive(false);
            GM.gm.avatarStory7.SetActive(false);
            break;
         
         case "2":
            GM.gm.avatarStory1.SetActive(false);
            GM.gm.avatarStory2.SetActive(true);
            GM.gm.avatarStory3.SetActive(false);
            GM.gm.avatarStory4.SetActive(false);
            GM.gm.avatarStory5.SetActive(false);
            GM.gm.avatarStory6.SetActive(false);
            GM.gm.avatarStory7.SetActive(false);
            break;
         
         case "3":
            GM.gm.avatarStory1.SetActive(false);
            GM.gm.avatarStory2.SetActive(false);
            GM.gm.avatarStory3.SetActive(true);
            GM.gm.avatarStory4.SetActive(false);
            GM.gm.avatarStory5.SetActive(false);
            GM.gm.avatarStory6.SetActive(false);
            GM.gm.avatarStory7.SetActive(false);
            break;

         case "4":
            GM.gm.avatarStory1.SetActive(false);
            GM.gm.avatarStory2.SetActive(false);
            GM.gm.avatarStory3.SetActive(false);
            GM.gm.avatarStory4.SetActive(true);
            GM.gm.avatarStory5.SetActive(false);
            GM.gm.avatarStory6.SetActive(false);
            GM.gm.avatarStory7.SetActive(false);
            break;

         case "5":
            GM.gm.avatarStory1.SetActive(true);
            GM.gm.avatarStory2.SetActive(false);
            GM.gm.avatarStory3.SetActive(false);
            GM.gm.avatarStory4.SetActive(false);
            GM.gm.avatarStory5.SetActive(false);
            GM.gm.avatarStory6.SetActive(false);
            GM.gm.avatarStory7.SetActive(false);
            break;

         case "6":
            GM.gm.avatarStory1.SetActive(true);
            GM.gm.avatarStory2.SetActive(false);
            GM.gm.avatarStory3.SetActive(false);
            GM.gm.avatarStory4.SetActive(false);
            GM.gm.avatarStory5.SetActive(false);
            GM.gm.avatarStory6.SetActive(false);
            GM.gm.avatarStory7.SetActive(false);
            break;

         case "7":
            GM.gm.avatarStory1.SetActive(true);
            GM.gm.avatarStory2.SetActive(false);
            GM.gm.avatarStory3.SetActive(false);
            GM.gm.avatarStory4.SetActive(false);
            GM.gm.avatarStory5.SetActive(false);
            GM.gm.avatarStory6.SetActive(false);
            GM.gm.avatarStory7.SetActive(false);
            break;

         default:
            GM.gm.avatarStory1.SetActive(true);
            GM.gm.avatarStory2.SetActive(false);
            GM.gm.avatarStory3.SetActive(false);
            GM.gm.avatarStory4.SetActive(false);
            GM.gm.avatarStory5.SetActive(false);
            GM.gm.avatarStory6.SetActive(false);
            GM.gm.avatarStory7.SetActive(false);
            break;
      }

      // A saved line of 0 means a fresh start from startStoryFromLine. Anything above 0 sends play
      // through LoadGame.
      savedLine = PlayerPrefs.GetInt("SAVED_LINE_" + GM.gm.storyID, 0);
      
      savedChapter = PlayerPrefs.GetInt("SAVED_CHAPTER_" + GM.gm.storyID);

      if (savedLine == 0) {
         withAvatar = true;
         withOtherAvatar = true;
         currentLine = startStoryFromLine;
         StartCoroutine("WaitLoadGifAndNextLine");

      } else if (savedLine > 0) {
      
         // On respawn the protected list is cleared so LoadGame rebuilds it from the replayed path
         // only.
         if (GM.gm.respawn)
         {
            protectedButtonsList.Clear();
         }

         currentChapter = 1;
         load = true;
         LoadGame();

         //NOTIFICATIONS
         if (PlayerPrefs.GetInt("NOTIFICATION_BOTTOM_STORY", 3) == 3)
         {
            GM.gm.not.SwitchOnBottomStoryNotification();
            GM.gm.not.SwitchOnMapHalloweenStoryNotification();
            GM.gm.not.SwitchOnMapSantaStoryNotification();
         }
      }

      /*THIS MEANS THAT WE ARE IN A NEW STORY AND WE ARE JUST STARTING IT*/
      if (PlayerPrefs.GetString("START_TIME_" + GM.gm.storyID) == string.Empty)
      {
         messageTimeText.text = System.DateTime.Today.DayOfWeek.ToString().ToUpper() + ", " + System.DateTime.Now.ToString("HH:mm");
         PlayerPrefs.SetString("START_TIME_" + GM.gm.storyID, messageTimeText.text);
      }
      /*ELSE THAT THE START DATE WAS SAVED*/
      else
      {
         messageTimeText.text = PlayerPrefs.GetString("START_TIME_" + GM.gm.storyID);
      }

      /* FAST MODE ON, NO WAITING */
      if (PlayerPrefs.GetInt("FASTMODE") == 2)
      {
         PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);
         isWaiting = false;
         waitBox.SetActive(false);
         buttonLeft.GetComponent<Image>().enabled = true;
         buttonRight.GetComponent<Image>().enabled = true;
         GM.gm.sm.SetReadTimeFastMode();
      }
      /* FAST MODE IS OFF */
      else
      {
         GM.gm.sm.SetReadTimeNormal();
      }

      /* TIME BETWEEN TWO MESSAGES, etc */
      if (PlayerPrefs.GetInt("IS_WAITING_" + GM.gm.storyID, 0) == 1)
      {
         isWaiting = true;
         headerStatusText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
         headerStatusText.SetActive(false);
         InvokeRepeating("CheckTimeDifference", 2f, 2f);
      }

      /* THE BUTTON CAN BE LOADED (means that the player has the opportunity to open the previous messages) ? */
      if (PlayerPrefs.GetInt("LOADPREVIOUSMESSAGESBUTTON_SHOW_" + GM.gm.storyID,0) == 1)
      {
         loadPreviousMessagesButton.SetActive(true);
      }
      else
      {
         loadPreviousMessagesButton.SetActive(false);
      }
   }

   /// <summary>
   /// Handles the Tomo's animations between WritingGif being on and off.
   /// </summary>
   private void Update()
   {
      // The fade triggers fire only when the state changes. Outside the game view FadeOut is set
      // again on every frame.
      if (gameView)
      {
         if (activeTypingGif)
         {
            if (!activatedTypingGif)
            {
               if (animatorTypingGif != null)
                  animatorTypingGif.SetTrigger("FadeIn");
               activatedTypingGif = true;
            }
         }
         else if (!activeTypingGif)
         {
            if (activatedTypingGif)
            {
               if (animatorTypingGif != null)
                  animatorTypingGif.SetTrigger("FadeOut");
               activatedTypingGif = false;
            }
         }
      }
      else
      {
         if (animatorTypingGif != null)
            animatorTypingGif.SetTrigger("FadeOut");
         activatedTypingGif = false;
      }
   }

   /// <summary>
   /// activatedTypingGif is set to the opposite value so that Update fires the fade trigger once on
   /// the next frame.
   /// </summary>
   public void SwitchOnTypingGif()
   {
      activatedTypingGif = false;
      activeTypingGif = true;
   }

   public void SwitchOffTypingGif()
   {
      activatedTypingGif = true;
      activeTypingGif = false;
   }

   /// <summary>
   /// When the player leaves the application.
   /// </summary>
   public void OnApplicationPause(bool pause)
   {
      PlayerPrefs.Save();
      /* WHILE THE PLAYER IS OUT */
      if (pause)
      {
         if (GM.gm.sm.notificationEnabled)
         {
            int time = 5;
            if (typeOfLineAfter=="Speech") {
               currentLine++;
               lineToSend = (textLines[currentLine]);

               //IF IT IS NOT THE SAME LINE AS THE PREVIOUS NOTIFICATION, SEND NOTIFICATION
               if (lineToSend!=lineSent) {
                  androidLocalNotifications._notificationMessage = (textLines[currentLine]).Replace("+Name+", PlayerPrefs.GetString("USER_NAME", "friend"));
                  lineSent = lineToSend;
                  androidLocalNotifications._notificationDelayTimeSec = time;
                  androidLocalNotifications.SimpleNotification();
               }

               currentLine--;
            }
         }
      }
      /* ON RETURN */
      else
      {
         if (GM.gm.sm.notificationEnabled)
         {
         }

         /* FAST MODE ON, NO WAITING */
         if (PlayerPrefs.GetInt("FASTMODE") == 2)
         {
            PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);
            isWaiting = false;
            waitBox.SetActive(false);
         }

         /* TIME BETWEEN TWO MESSAGES, etc */
         if (PlayerPrefs.GetInt("IS_WAITING_" + GM.gm.storyID, 0) == 1)
         {
            isWaiting = true;
            InvokeRepeating("CheckTimeDifference", 2f, 2f);
         }
         StartCoroutine(ScrollToBottom());
      }
   }

   /// <summary>
   /// Checks the number of messages and if there are more than 50,
   /// the dialogues are being deleted.
   /// </summary>
   public void CheckNumberOfMessages()
   {
      currentMessages = GM.gm.messagesGrid.GetComponent<RectTransform>().childCount;

      // When there are more than maxMessages (50) children, the child at count − 48 is hidden on each
      // call. For example, with 51 children index 3 is hidden, so the first few items stay in place.
      // Hidden items are still counted in childCount.
      if (currentMessages > maxMessages) {
         GM.gm.messagesGrid.transform.GetChild(currentMessages - 48).gameObject.SetActive(false);
      }
   }


   /// <summary>
   /// Function for going to the next text line and deciding which type of line we need.
   /// </summary>
   public void NextTextLine()
   {
      /* WHEN THE LINE IS NOT THE LAST IN THE SCRIPT */
      if (currentLine < textNumberOfLines-1) {
         // Advances before anything else. Every branch below reads textLines[currentLine], so the
         // line it reads is the new one.
         currentLine++;

         // The tutorial is checked only while the story is within its first tutorialEndLine lines.
         if (GM.gm.tut.tutorialEndLine>=currentLine)
         {
            GM.gm.tut.CheckTutorialLine();
         }

         DecideTypeOfTextLine();

         TypeOfLineAfter();

         scrollIfInstStg = false;

         switch (typeOfLine) {
            /* BUTTONS */
            case "Buttons":
               // The progress key is written before the buttons are shown, so reopening the game
               // comes back to this choice.
               PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, currentLine);
               InstantiateButtons();
               ButtonClickChapters();
               SwitchOffTypingGif();
               break;
            /* DESCRIPTION */
            case "Description":
               InstantiateTextDescription();
               scrollIfInstStg = true;
               break;
            /* CHAPTER */
            case "Chapter":
               // A chapter line records its own index as the chapter, which is what LoadGame
               // replays up to. NextTextLine is then called right away because a header shows
               // nothing.
               currentChapter = currentLine;
               PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, currentLine);
               // Zero-delay lines like this one call NextTextLine again directly. A long run of
               // them is handled through nested calls within the same frame.
               NextTextLine();
               break;
            /* GO TO CHAPTER LINE */
            case "Go to Chapter":
               GoToChapter();
               break;
            /* WAIT */
            case "Wait":
               /* FAST MODE ON: NO WAITING TIME */
               if (PlayerPrefs.GetInt("FASTMODE") == 2)
               {
                  WaitFastModeOn();
                  StartCoroutine("WaitLoadGifAndNextLine");
                  // return skips the scroll and the message-count check for this frame. The
                  // coroutine's next line runs them.
                  return;
               }
               /* NORMAL WAIT TIME */
               else
               {
                  PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, currentLine);
                  Wait();
               }
               break;
            /* IMAGE NEXT IN THE STORY */
            case "Image":
               PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, currentLine);
               InstantiateImage();
               scrollIfInstStg = true;
               break;
            /* BACKGROUND IMAGE */
            case "BackgroundImage":
               GM.gm.sm.WoodOpenSoundPlay();
               GM.gm.backgroundBlinkAnim.SetTrigger("BackgroundBlink");
               StartCoroutine(BlinkAndChangeBackground());
               NextTextLine();
               break;
            /* MAP */
            case "Map":
               PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, currentLine);
               UpdateMap();

               //BUTTON ANIM ON NEW NOTIFICATION
               if (textLines[currentLine] != "+Map:1")
               {
                  GM.gm.sm.buttonClickMap.GetComponent<Animator>().SetTrigger("ButtonNewInfo");

                  if (soundFXOn)
                  {
                     GM.gm.sm.mapNotificationSound.Play();
                  }
               }

               NextTextLine();
               break;
            /* AUDIO */
            case "Audio":
               PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, currentLine);
               InstantiateAudio();
               scrollIfInstStg = true;
               break;
            /* CHANGE GAME MUSIC */
            case "GameMusic":
               ChangeGameMusic();
               NextTextLine();
               break;
            /* LOAD PREVIOUS MESSAGES BUTTON APPEARS IN THIS SCENE */
            case "Load previous messages button enabler":
               EnablePreviousMessagesButton();
               NextTextLine();
               scrollIfInstStg = true;
               break;
            /* GAMEOVER */
            case "GameOver":
               GM.gm.sm.GameOverSoundPlay();
               GM.gm.sm.panelGameOver.SetActive(true);
               SwitchOffTypingGif();
               HandleGameOver();
               PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, currentLine);
               break;

            /* END OF STORY */
            case "EndOfStory":
               /* TANI CASE */
               if (GM.gm.storyID == "1")
               {
                  buttonOneOption.SetActive(true);
                  buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.startChapterTwoString;
                  if (animatorButtons != null && gameView)
                     animatorButtons.SetTrigger("FadeInOneOption");
                  withAvatar = true;
                  withOtherAvatar = true;
               } 
               /* EACH OTHER STORY CASE */
               else
               {
                  buttonOneOption.SetActive(true);
                  buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.endOfStoryOtherStories;
                  if (animatorButtons != null && gameView)
                     animatorButtons.SetTrigger("FadeInOneOption");

                  GM.gm.sm.panelEndOfStory.SetActive(true);
                  SwitchOffTypingGif();
                  PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, currentLine);

                  if (GM.gm.storyID == "5")
                  {
                     // Finishing story 5 unlocks the extra stories.
                     PlayerPrefs.SetInt("EXTRA_STORIES_PLAYABLE_", 2);
                  }

                  break;
               }
               break;
            case "BlinkingOn":
               StartCoroutine(BlinkingAnimation());
               NextTextLine();
               break;
            /* GIVE ME MY NAME BUTTON, jump to name input panel, etc */
            case "GiveMyName":
               buttonOneOption.SetActive(true);
               buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.nameInputString;
               if (animatorButtons != null && gameView)
                  animatorButtons.SetTrigger("FadeInOneOption");
               withAvatar = true;
               withOtherAvatar = true;
               break;

            /* REWARD */
            case "Reward":
               buttonOneOption.SetActive(true);
               HandleReward();
               buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.buttonRewardText;
               if (animatorButtons != null && gameView)
                  animatorButtons.SetTrigger("FadeInOneOption");
               withAvatar = true;
               withOtherAvatar = true;
               break;

            /* MINIGAME */
            case "MiniGame":
               buttonOneOption.SetActive(true);
               GM.gm.mgm.DecideWhichMiniGame();
               GM.gm.mgm.NameTheMiniGameButton();
               GM.gm.im.InitActiveItemsOnProfile();
               if (animatorButtons != null && gameView) {
                  animatorButtons.SetTrigger("FadeInMiniGame");
                  StartCoroutine(GM.gm.mgm.ShowMiniGameAnim());
                  // Raises the bottom of the scroller by 100 so the minigame button does not cover
                  // the last messages.
                  GM.gm._scroller.offsetMin = new Vector2(GM.gm._scroller.offsetMin.x, 100);
               }
               SwitchOffTypingGif();

               withAvatar = true;
               withOtherAvatar = true;
               scrollIfInstStg = true;
            break;

            /* ANSWER A QUESTION */
            case "Question":
               buttonOneOption.SetActive(true);
               HandleQuestion();
               buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.questionString;
               if (animatorButtons != null && gameView)
                  animatorButtons.SetTrigger("FadeInOneOption");
               withAvatar = true;
               withOtherAvatar = true;
               break;

            /* WATCH VIDEO */
            case "Video":
               withAvatar = true;
               withOtherAvatar = true;

               // NO_ADS == 2 marks the ad-free purchase. In that case the video step is skipped
               // and the story moves on.
               if (PlayerPrefs.GetInt("NO_ADS") != 2)
               {
                  GM.gm.shopm.buttonNoAdsStory.SetActive(true);
                  buttonOneOption.SetActive(true);
                  buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.videoString;
                  if (animatorButtons != null && gameView)
                     animatorButtons.SetTrigger("FadeInOneOption");
               }
               else
               {
                  GM.gm.shopm.buttonNoAdsStory.SetActive(false);
                  NextTextLine();
               }
               break;

            /* EMPTY LINE JUST TO GO TO THE NEXT ONE */
            case "Enter":
               NextTextLine();
               break;

            /* INSTANTIATE SENTENCE */
            case "Speech":
            default:
               PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, currentLine);
               InstantiateTextSpeech();
               scrollIfInstStg = true;
               break;
         }

         // Only lines that added a visible item scroll the chat down. Lines that only jump to
         // another line leave this flag false.
         if (scrollIfInstStg)
            StartCoroutine(GM.gm.tm.ScrollToBottom());

         /* CHECK HOW MANY MESSAGES WE HAVE, IF MORE THAN 50, WE HIDE AN OLDER ONE */
         CheckNumberOfMessages();
      }
   }

   /// <summary>
   /// Scroll to the bottom.
   /// </summary>
   public IEnumerator ScrollToBottom()
   {
      yield return new WaitForSeconds(0.05f);
      Canvas.ForceUpdateCanvases();
      // It only scrolls when the content is taller than the view, which is when the scrollbar
      // handle is under 98% of the track. The short delay gives the new item time to be laid out
      // first.
      if ( scrollRect.GetComponentInChildren<Scrollbar>().size < 0.98f)
      {
         scrollRect.GetComponent<ScrollRect>().velocity = new Vector2(0, 1000);
      }
      Canvas.ForceUpdateCanvases();
   }

   /// <summary>
   /// Scroll to the bottom.
   /// </summary>
   public IEnumerator ScrollToBottomOnLoad()
   {
      // When loading, the whole rebuilt chat is placed at once, so the scrollbar is forced to the
      // bottom. A push is applied again after 0.1 s in case layout finished late.
      yield return new WaitForSeconds(0.05f);
      scrollBar.gameObject.GetComponent<Scrollbar>().value = 0;
      Canvas.ForceUpdateCanvases();
      scrollRect.GetComponent<ScrollRect>().verticalScrollbar.value = 0;
      scrollRect.GetComponent<ScrollRect>().velocity = new Vector2(0, 1000);
      Canvas.ForceUpdateCanvases();
      yield return new WaitForSeconds(0.1f);
      scrollRect.GetComponent<ScrollRect>().velocity = new Vector2(0, 1000);
   }

   /// <summary>
   /// After every NextTextLine() we decide which typeOfLine has the line.
   /// </summary>
   public void DecideTypeOfTextLine()
   {
      /* BUTTONS LINE */
      if (textLines[currentLine].StartsWith("&")) {
         typeOfLine = "Buttons";

      }
      /* DESCRIPTION LINE */
      else if (textLines[currentLine].StartsWith("*")) {
         typeOfLine = "Description";

      }
      /* CHAPTER LINE */
      else if (textLines[currentLine].StartsWith("%")) {
         typeOfLine = "Chapter";

      }
      /* MOVE TO CHAPTER LINE */
      else if (textLines[currentLine].StartsWith("->")) {
         typeOfLine = "Go to Chapter";

      }
      /* WAITING LINE */
      else if (textLines[currentLine].StartsWith("+Wait:")) {
         typeOfLine = "Wait";

      }
      /* IMAGE LINE */
      else if (textLines[currentLine].StartsWith("+Image:")) {
         typeOfLine = "Image";
      }
      /* BACKGROUND IMAGE LINE */
      else if (textLines[currentLine].StartsWith("+BackgroundImage:")) {
         typeOfLine = "BackgroundImage";
      }

      /* MAP LINE */
      else if (textLines[currentLine].StartsWith("+Map:")) {
         typeOfLine = "Map";

      }
      /* AUDIO LINE */
      else if (textLines[currentLine].StartsWith("+Audio:")) {
         typeOfLine = "Audio";

      }
      /* CHANGE GAME MUSIC LINE */
      else if (textLines[currentLine].StartsWith("+GameMusic:")) {
         typeOfLine = "GameMusic";

      }
      /* LOAD PREVIOUS MESSAGES BUTTON ENABLE LINE */
      else if (textLines[currentLine].StartsWith("+LoadPrevious+")) {
         typeOfLine = "Load previous messages button enabler";

      }
      /* BLINKING FIELD STUFF*/
      else if (textLines[currentLine].StartsWith("+BlinkingOn+"))
      {
         typeOfLine = "BlinkingOn";
      }
      /* GIVE ME MY NAME BUTTON STUFF*/
      else if (textLines[currentLine].StartsWith("+GiveMyName+"))
      {
         typeOfLine = "GiveMyName";
      }
      /* MINIGAME BUTTON STUFF*/
      else if (textLines[currentLine].StartsWith("+MiniGame+"))
      {
         typeOfLine = "MiniGame";
      }

      /* REWARD BUTTON STUFF*/
      else if (textLines[currentLine].StartsWith("+Reward+"))
      {
         typeOfLine = "Reward";
      }

      /* QUESTION BUTTON */
      else if (textLines[currentLine].StartsWith("+Question$"))
      {
         typeOfLine = "Question";
      }
      /* VIDEO BUTTON */
      else if (textLines[currentLine].StartsWith("+Video+"))
      {
         typeOfLine = "Video";
      }
      /* GAMEOVER BUTTON */
      else if (textLines[currentLine].StartsWith("+GameOver+"))
      {
         typeOfLine = "GameOver";
      }

      /* END OF STORY SETTER LINE */
      else if (textLines[currentLine].StartsWith("+EndOfStory+"))
      {
         typeOfLine = "EndOfStory";
      }

      /* EMPTY LINE */
      else if (string.IsNullOrEmpty(textLines[currentLine]))
      {
         typeOfLine = "Enter";

      }
      /* SPEECH LINE */
      else {
         typeOfLine = "Speech";
      }
   }

   /// <summary>
   /// Classifies the line after currentLine into typeOfLineAfter, using the same prefix order as
   /// DecideTypeOfTextLine, and puts currentLine back before returning. On the last script line the
   /// index runs past the end, so typeOfLineAfter keeps the value from the previous call.
   /// </summary>
   public void TypeOfLineAfter()
   {
      /* DECIDING THE TYPE OF THE NEXT LINE */
      currentLine++;
      if (currentLine < textNumberOfLines)
      {
         /* BUTTONS LINE */
         if (textLines[currentLine].StartsWith("&")) {
            typeOfLineAfter = "Buttons";
         }
         /* DESCRIPTION LINE */
         else if (textLines[currentLine].StartsWith("*")) {
            typeOfLineAfter = "Description";
         }
         /* CHAPTER LINE */
         else if (textLines[currentLine].StartsWith("%")) {
            typeOfLineAfter = "Chapter";
         }
         /* MOVE TO CHAPTER LINE */
         else if (textLines[currentLine].StartsWith("->")) {
            typeOfLineAfter = "Go to Chapter";
         }
         /* WAITING LINE */
         else if (textLines[currentLine].StartsWith("+Wait:")) {
            typeOfLineAfter = "Wait";
         }
         /* IMAGE LINE */
         else if (textLines[currentLine].StartsWith("+Image:")) {
            typeOfLineAfter = "Image";
         }
         /* BACKGROUND IMAGE LINE */
         else if (textLines[currentLine].StartsWith("+BackgroundImage:")) {
            typeOfLineAfter = "BackgroundImage";
         }
         /* MAP LINE */
         else if (textLines[currentLine].StartsWith("+Map:")) {
            typeOfLineAfter = "Map";
         }
         /* AUDIO LINE */
         else if (textLines[currentLine].StartsWith("+Audio:")) {
            typeOfLineAfter = "Audio";
         }
         /* CHANGE GAME MUSIC LINE */
         else if (textLines[currentLine].StartsWith("+GameMusic:")) {
            typeOfLineAfter = "GameMusic";
         }
         /* LOAD PREVIOUS MESSAGES BUTTON ENABLE LINE */
         else if (textLines[currentLine].StartsWith("+LoadPrevious+")) {
            typeOfLineAfter = "Load previous messages button enabler";
         }

         /*BLINKING FIELD STUFF*/
         else if (textLines[currentLine].StartsWith("+BlinkingOn+"))
         {
            typeOfLineAfter = "BlinkingOn";
         }
         /* GIVE ME MY NAME BUTTON STUFF*/
         else if (textLines[currentLine].StartsWith("+GiveMyName+"))
         {
            typeOfLineAfter = "GiveMyName";
         }

         /* REWARD BUTTON STUFF*/
         else if (textLines[currentLine].StartsWith("+Reward+"))
         {
            typeOfLineAfter = "Reward";
         }

         /* MINIGAME BUTTON STUFF*/
         else if (textLines[currentLine].StartsWith("+MiniGame+"))
         {
            typeOfLineAfter = "MiniGame";
         }
         /* QUESTION BUTTON */
         else if (textLines[currentLine].StartsWith("+Question$"))
         {
            typeOfLineAfter = "Question";
         }
         /* VIDEO BUTTON */
         else if (textLines[currentLine].StartsWith("+Video+"))
         {
            typeOfLineAfter = "Video";
         }
         /* GAMEOVER BUTTON */
         else if (textLines[currentLine].StartsWith("+GameOver+"))
         {
            typeOfLineAfter = "GameOver";
         }
         /* END OF STORY SETTER LINE */
         else if (textLines[currentLine].StartsWith("+EndOfStory+"))
         {
            typeOfLineAfter = "EndOfStory";
         }
         /* EMPTY LINE */
         else if (string.IsNullOrEmpty(textLines[currentLine]))
         {
            typeOfLineAfter = "Enter";
         }
         /* SPEECH LINE */
         else
         {
            typeOfLineAfter = "Speech";
         }
      }
      // Undoes the look-ahead increment. Callers depend on currentLine being unchanged after this
      // call.
      currentLine--;
   }

   /// <summary>
   /// Instantiates the text of one speaking line.
   /// </summary>
   public void InstantiateTextSpeech()
   {
      Transform newTextSpeech = null;
      // The speech bubble style depends on where the line falls in a run of speech lines. The
      // first line of a run gets the avatar, using the avatar-only prefab when the run is a single
      // line. Middle lines use the plain bubble, and the last line uses the closing prefab.
      if (withAvatar)
      {
         /* IF THE TYPE OF THE FOLLOWING LINE IS NOT SPEECH */
         if (typeOfLineAfter != "Speech")
         {
            newTextSpeech = EZ_Pooling.EZ_PoolManager.Spawn(prefabTextSpeechWithAvatarOnly, transform.position, transform.rotation);
            
         }
         else
         {
            newTextSpeech = EZ_Pooling.EZ_PoolManager.Spawn(prefabTextSpeechWithAvatar, transform.position, transform.rotation);
         }
         withAvatar = false;
      }
      else if (typeOfLineAfter=="Speech")
      {
         newTextSpeech = EZ_Pooling.EZ_PoolManager.Spawn(Panel_Speech, transform.position, transform.rotation);
      }

      else
      {
         newTextSpeech = EZ_Pooling.EZ_PoolManager.Spawn(prefabTextSpeechLast, transform.position, transform.rotation);
      }
      newTextSpeech.transform.SetParent(grid.transform, false);
      textBox = newTextSpeech;
      theText = newTextSpeech.gameObject.GetComponentInChildren<UnityEngine.UI.Text>();

      CheckNameInTextLine();
      theText.text = textLine;

      //GRAB THE AUDIOSOURCE OF THIS PEFAB AND PLAY A NOTIFICATION SOUND
      if (soundFXOn)
      {
         newTextSpeech.gameObject.GetComponent<AudioSource>().volume = 0.15f;
         newTextSpeech.gameObject.GetComponent<AudioSource>().Play();
      }
      withOtherAvatar = true;
      StartCoroutine("WaitLoadGifAndNextLine");
   }

   /// <summary>
   /// Instantiates the text with character avatar.
   /// </summary>
   public void TextDescriptionWithAvatar()
   {
      previousCharacter = character;

      switch (character)
      {
         case "00":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar0WithAvatar, transform.position, transform.rotation);
            break;
         case "01":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar1WithAvatar, transform.position, transform.rotation);
            break;
         case "02":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar2WithAvatar, transform.position, transform.rotation);
            break;
         case "03":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar3WithAvatar, transform.position, transform.rotation);
            break;
         case "04":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar4WithAvatar, transform.position, transform.rotation);
            break;
         case "05":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar5WithAvatar, transform.position, transform.rotation);
            break;
         case "06":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar6WithAvatar, transform.position, transform.rotation);
            break;
         case "07":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar7WithAvatar, transform.position, transform.rotation);
            break;
         case "08":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar8WithAvatar, transform.position, transform.rotation);
            break;
         case "09":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar9WithAvatar, transform.position, transform.rotation);
            break;
         case "10":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar10WithAvatar, transform.position, transform.rotation);
            break;

         case "11":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar11WithAvatar, transform.position, transform.rotation);
            break;
         case "12":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar12WithAvatar, transform.position, transform.rotation);
            break;
         case "13":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar13WithAvatar, transform.position, transform.rotation);
            break;
         case "14":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar14WithAvatar, transform.position, transform.rotation);
            break;
         case "15":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar15WithAvatar, transform.position, transform.rotation);
            break;
         case "16":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar16WithAvatar, transform.position, transform.rotation);
            break;
         case "17":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar17WithAvatar, transform.position, transform.rotation);
            break;
         case "18":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar18WithAvatar, transform.position, transform.rotation);
            break;
         case "19":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar19WithAvatar, transform.position, transform.rotation);
            break;
         case "20":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar20WithAvatar, transform.position, transform.rotation);
            break;

         case "21":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar21WithAvatar, transform.position, transform.rotation);
            break;
         case "22":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar22WithAvatar, transform.position, transform.rotation);
            break;
         case "23":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar23WithAvatar, transform.position, transform.rotation);
            break;
         case "24":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar24WithAvatar, transform.position, transform.rotation);
            break;
         case "25":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar25WithAvatar, transform.position, transform.rotation);
            break;
         case "26":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar26WithAvatar, transform.position, transform.rotation);
            break;
         case "27":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar27WithAvatar, transform.position, transform.rotation);
            break;
         case "28":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar28WithAvatar, transform.position, transform.rotation);
            break;
         case "29":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar29WithAvatar, transform.position, transform.rotation);
            break;
         case "30":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar30WithAvatar, transform.position, transform.rotation);
            break;
         case "31":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar31WithAvatar, transform.position, transform.rotation);
            break;
         case "32":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar32WithAvatar, transform.position, transform.rotation);
            break;
         case "33":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar33WithAvatar, transform.position, transform.rotation);
            break;
         // An id that is not in the table falls back to character 01's prefab instead of leaving
         // the spawn null.
         default:
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar1WithAvatar, transform.position, transform.rotation);
            break;
      }
   }

   /// <summary>
   /// Instantiates the text without character avatar.
   /// </summary>
   public void TextDescriptionWithoutAvatar()
   {
      switch (character)
      {
         case "00":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar0, transform.position, transform.rotation);
            break;
         case "01":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar1, transform.position, transform.rotation);
            break;
         case "02":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar2, transform.position, transform.rotation);
            break;
         case "03":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar3, transform.position, transform.rotation);
            break;
         case "04":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar4, transform.position, transform.rotation);
            break;
         case "05":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar5, transform.position, transform.rotation);
            break;
         case "06":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar6, transform.position, transform.rotation);
            break;
         case "07":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar7, transform.position, transform.rotation);
            break;
         case "08":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar8, transform.position, transform.rotation);
            break;
         case "09":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar9, transform.position, transform.rotation);
            break;
         case "10":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar10, transform.position, transform.rotation);
            break;

         case "11":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar11, transform.position, transform.rotation);
            break;
         case "12":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar12, transform.position, transform.rotation);
            break;
         case "13":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar13, transform.position, transform.rotation);
            break;
         case "14":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar14, transform.position, transform.rotation);
            break;
         case "15":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar15, transform.position, transform.rotation);
            break;
         case "16":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar16, transform.position, transform.rotation);
            break;
         case "17":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar17, transform.position, transform.rotation);
            break;
         case "18":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar18, transform.position, transform.rotation);
            break;
         case "19":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar19, transform.position, transform.rotation);
            break;
         case "20":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar20, transform.position, transform.rotation);
            break;

         case "21":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar21, transform.position, transform.rotation);
            break;
         case "22":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar22, transform.position, transform.rotation);
            break;
         case "23":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar23, transform.position, transform.rotation);
            break;
         case "24":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar24, transform.position, transform.rotation);
            break;
         case "25":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar25, transform.position, transform.rotation);
            break;
         case "26":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar26, transform.position, transform.rotation);
            break;
         case "27":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar27, transform.position, transform.rotation);
            break;
         case "28":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar28, transform.position, transform.rotation);
            break;
         case "29":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar29, transform.position, transform.rotation);
            break;
         case "30":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar30, transform.position, transform.rotation);
            break;
         case "31":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar31, transform.position, transform.rotation);
            break;
         case "32":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar32, transform.position, transform.rotation);
            break;
         case "33":
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar33, transform.position, transform.rotation);
            break;
         default:
            newTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar1, transform.position, transform.rotation);
            break;
      }
   }

   public void CheckNameInTextLine() {
      //+NAME PIECES
      textLine = textLines[currentLine].Replace("+Name+", PlayerPrefs.GetString("USER_NAME", "friend"));
   }
   
   
   /// <summary>
   /// Function used for instantiating the text with the right avatar.
   /// </summary>
   public void InstantiateTextDescription()
   {
      newTextDescription = null;

      //******* CHECK WHICH CHARACTER IT IS
      string text = textLines[currentLine];
      // Characters 1 and 2 of a description line are the two-digit character id, for example
      // "*05..." gives "05". The text shown is taken from index 3 onward, so the line needs at
      // least three characters.
      character = text[1].ToString() + text[2].ToString();

      //******* IF THE CHARACTER ONLY BUBBLE MUST BE SPAWNED
      if (!withOtherAvatar)
      {
         //SAME AS PREVIOUS SPEAKER: NO AVATAR
         if (previousCharacter == character)
         {
            withOtherAvatar = false;
            TextDescriptionWithoutAvatar();
         }
         //FIRST TIME SPEAKING.
         else if (previousCharacter == string.Empty)
         {
            previousCharacter = character;
            withOtherAvatar = true;
            TextDescriptionWithAvatar();
         }
         //OTHER CHARACTER
         else
         {
            previousCharacter = character;
            withOtherAvatar = true;
            TextDescriptionWithAvatar();
         }
      }
      else
      {
         TextDescriptionWithAvatar();
      }
      

      // Cleared after each description so the next description from the same speaker can skip the
      // avatar. Speech, button and one-option lines set it to true again.
      withOtherAvatar = false;

      newTextDescription.transform.SetParent(grid.transform, false);
      textBox = newTextDescription;
      theText = newTextDescription.gameObject.GetComponentInChildren<UnityEngine.UI.Text>();

      //SHOW LINE AND CHECK AVATAR
      CheckNameInTextLine();
      theText.text = textLine.Substring(3);

      //GRAB THE AUDIOSOURCE OF THIS PEFAB AND PLAY A NOTIFICATION SOUND
      if (soundFXOn)
      {
         newTextDescription.gameObject.GetComponent<AudioSource>().volume = 0.15f;
         newTextDescription.gameObject.GetComponent<AudioSource>().Play();
      }

      withAvatar = true;
      StartCoroutine("WaitLoadGifAndNextLine");
   }

   /// <summary>
   /// Checks the length of the button text (is it a simple answer or a long one).
   /// </summary>
   public void CheckShortLongAnswer()
   {
      //GRAB THE RIGHT BUTTON STRING
      
      //IF IT CONTAINS $ SIGN, THERE IS A LONGER VERSION
      if (buttonLeftString.Contains("$"))
      {
         // A label written as "short$long" shows the short form on the button. The long form is
         // what ends up in the chat, as seen in LoadButtons. If the label has no '$', both fields
         // are cleared so values from an earlier choice are not reused.
         string[] buttonStrings = (buttonLeftString).Split('$');
         buttonLeftShortString = buttonStrings[0];
         buttonLeftLongString = buttonStrings[1];

         buttonLeftString = buttonLeftShortString;
      }
      else
      {
         buttonLeftShortString = string.Empty;
         buttonLeftLongString = string.Empty;
      }

      //IF IT CONTAINS $ SIGN, THERE IS A LONGER VERSION
      if (buttonRightString.Contains("$"))
      {
         string[] buttonStrings = (buttonRightString).Split('$');
         buttonRightShortString = buttonStrings[0];
         buttonRightLongString = buttonStrings[1];

         buttonRightString = buttonRightShortString;
      }
      else
      {
         buttonRightShortString = string.Empty;
         buttonRightLongString = string.Empty;
      }
   }
   
   /// <summary>
   /// Function used for instantiating the buttons at the end of a regular chapter.
   /// </summary>
   public void InstantiateButtons()
   {
      buttonLeft.SetActive(true);
      buttonRight.SetActive(true);

      /* TYPING GIF DELETED */
      if (animatorTypingGif != null)
      {
         if (typingGif.activeInHierarchy && gameView)
         {
            SwitchOffTypingGif();
         }
      }


      /* IMPORTANT! WE ARE NOT IN THE GAME, WE CANNOT SWITCH THIS BOOL ON */
      if (animatorButtons != null && gameView)
      {
         animatorButtons.SetTrigger("FadeIn");
      }
      /* IN CASE WE ARE NOT IN THE GAME, WE JUST SWITCH THIS GIF OFF AND DO NOT ANIMATE THE BUTTONS */
      else if (!gameView)
      {
         SwitchOffTypingGif();
      }
      

      //GRAB THE RIGHT BUTTON STRING
      CheckNameInTextLine();
      string originalLine = textLine;

      //GRAB THE NEXT BUTTON STRING
      currentLine += 2;
      CheckNameInTextLine();
      string originalLineUp = textLine;

      //SPLIT THE #-S TO GET THE BUTTONS' TEXT
      string[] parts = originalLine.Split('#');
      string[] partsUp = originalLineUp.Split('#');

      // Any line missing a '#' makes the [1] index throw, so the script has to follow this layout.
      buttonLeftString = parts[1];
      buttonRightString = partsUp[1];

      CheckShortLongAnswer();

      buttonLeft.GetComponentInChildren<Text>().text = buttonLeftString;
      buttonRight.GetComponentInChildren<Text>().text = buttonRightString;

      withAvatar = true;
      withOtherAvatar = true;

      if (GM.gm.tut.tutorialEndLine >= currentLine)
      {
         //THIS WAY THE ARROW MOVES TO THE OTHER OPTION
         GM.gm.tut.CheckTutorialLine();
      }
   }

   /// <summary>
   /// Buttons the answer function. Finds the chapter that the button click has to start from.
   /// </summary>
   public void ButtonClickChapters()
   {
      // A button line sits between two target lines: the line above holds "->chapter" for the left
      // button and the line two below holds it for the right one. InstantiateButtons has already
      // advanced currentLine by 2, so stepping back 1 reaches the left target and adding 2 reaches
      // the right target. currentLine finishes 3 past the first button line.
      currentLine--;
      string originalLineCh = textLines[currentLine];

      currentLine += 2;
      string originalLineChUp = textLines[currentLine];

      //SPLIT THE ->-S TO GET THE BUTTONS' TEXT
      string[] partsCh = originalLineCh.Split('>');
      string[] partsChUp = originalLineChUp.Split('>');

      leftButtonChapter = partsCh[1];
      rightButtonChapter = partsChUp[1];
   }

   /// <summary>
   /// Goes to chapter, playing the next line after the current line.
   /// </summary>
   public void GoToChapter()
   {
      string originalLineGoToChapter = textLines[currentLine];
      string[] partsGoToChapter = originalLineGoToChapter.Split('>');
      goToChapter = partsGoToChapter[1];

      string title = "%" + goToChapter;
      // IndexOf matches the whole line, so the chapter header must read exactly "%" plus the name.
      // It must have no trailing '\r' or spaces, because the script is split on '\n' only. If no
      // header matches, IndexOf returns -1, and NextTextLine then starts again from line 0.
      currentLine = System.Array.IndexOf(textLines, title);
      currentChapter = currentLine;
      PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, currentLine);

      /*jump*/
      NextTextLine();
   }


   /// <summary>
   /// Instantiates the image.
   /// </summary>
   public void InstantiateImage()
   {
      Transform newImage = EZ_Pooling.EZ_PoolManager.Spawn(prefabImage, transform.position, transform.rotation);
      newImage.transform.SetParent(grid.transform, false);
      string originalLineImage = textLines[currentLine];
      string[] partsImage = originalLineImage.Split(':');
      imageName = partsImage[1];

      /* CHILD IS NEEDED FOR THIS TO FIND THE RIGHT REACTIVE IMAGE */
      Transform child = newImage.transform.Find("Panel_ImageHolder");
      child.GetChild(0).GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>("Images/" + imageName);


      if (soundFXOn)
      {
         newImage.gameObject.GetComponent<AudioSource>().Play();
      }
      StartCoroutine("WaitLoadGifAndNextLine");
   }

   private IEnumerator BlinkAndChangeBackground() {
      string backgroundImageTextLine = textLines[currentLine];
      string[] backgroundImageParts = backgroundImageTextLine.Split(':');
      backgroundImageName = backgroundImageParts[1];

      yield return new WaitForSeconds(0.4f);
      // The 0.4 s pause lines the swap up with the blink animation started by the caller.
      foreach (Transform child in backgroundImage)
      {
         // This compares the manager's own name, not child.name. As a result every child is hidden
         // unless this object happens to share the background's name.
         if (gameObject.name != backgroundImageName){
            child.gameObject.SetActive (false);
         }
      }

      // Find returns null when no child has that name, and the call then throws.
      backgroundImage.Find (backgroundImageName).gameObject.SetActive (true);
   }

   public void ChangeBackgroundImage()
   {
      string backgroundImageTextLine = textLines[currentLine];
      string[] backgroundImageParts = backgroundImageTextLine.Split(':');
      backgroundImageName = backgroundImageParts[1];

      foreach (Transform child in backgroundImage)
      {
         child.gameObject.SetActive(false);
      }

      backgroundImage.Find(backgroundImageName).gameObject.SetActive(true);
   }

   /// <summary>
   /// Updates the map.
   /// </summary>
   public void UpdateMap()
   {
      // The number after "+Map:" is parsed as an int, so a value that is not a number throws here.
      // The same number forms the per-location keys, for example "MAP_LOCATION3_OPEN".
      string mapName = textLines[currentLine];
      string[] mapNameParts = mapName.Split(':');
      string mapNameNumberString = mapNameParts[1];
      
      /*SET WHICH MAP LOCATION IS OPEN AND THE CHARACTER IS AT FROM CSV*/
      PlayerPrefs.SetInt("PLAYER_AT_LOCATION", int.Parse(mapNameNumberString));
      
      /*SET A SPECIFIC LOCATION AS AVAILABLE TO VISIT*/
      PlayerPrefs.SetInt("MAP_LOCATION" + mapNameNumberString + "_OPEN", 2);

      // The line and chapter are stored with each location, apparently so visiting it can lead
      // back to this point of the story.
      PlayerPrefs.SetInt("MAP_LOCATION" + mapNameNumberString + "_AT_LINE", currentLine);
      PlayerPrefs.SetInt("MAP_LOCATION" + mapNameNumberString + "_AT_CHAPTER", currentChapter);
   }

   /// <summary>
   /// Instantiates the audio.
   /// </summary>
   public void InstantiateAudio()
   {
      Transform newAudio = EZ_Pooling.EZ_PoolManager.Spawn(prefabAudio, transform.position, transform.rotation);
      newAudio.transform.SetParent(grid.transform, false);
      string originalLineAudio = textLines[currentLine];
      string[] partsAudio = originalLineAudio.Split(':');
      audioName = partsAudio[1];

      newAudio.gameObject.GetComponentInChildren<AudioMessage>().audioFileName = audioName;

      if (soundFXOn)
      {
         GM.gm.sm.PlayClickSoundOnClick();
      }

      StartCoroutine("WaitLoadGifAndNextLine");
   }

   /// <summary>
   /// Changes the background music from its default losing sound...
   /// </summary>
   public void ChangeGameMusic()
   {
      string gameMusicTextLine = textLines[currentLine];
      string[] gameMusicParts = gameMusicTextLine.Split(':');
      string gameMusicName = gameMusicParts[1];

      gameMusic.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/" + gameMusicName);
      gameMusic.GetComponent<AudioSource>().Play();
   }

   public void HandleGameOver()
   {
      /* finding chapter for respawn button */
      
      string respawnChaptersYes = textLines[currentLine];
      // The respawn chapter is the third '+' field, as in "+GameOver+chapter". Its header line is
      // looked up by exact match, and it is -1 when no header matches.
      string[] respawnChapterParts = respawnChaptersYes.Split('+');
      GM.gm.respawnChapter = respawnChapterParts[2];

      /* searching for the line that we need */
      string title = "%" + GM.gm.respawnChapter;
      GM.gm.respawnChapterLine = System.Array.IndexOf(textLines, title);
   }

   /// <summary>
   /// The wait button, lets the player choose to stop until reopening the game.
   /// </summary>
   public void Wait()
   {
      // "+Wait:N" gives N in seconds. If N does not parse, TryParse leaves gameWaitSecs at 0, so
      // the wait ends at the first check.
      string waitLine = textLines[currentLine];
      string[] waitParts = waitLine.Split(':');
      
      int.TryParse(waitParts[1], out gameWaitSecs);
      waitBox.SetActive(true);
      buttonLeft.GetComponent<Image>().enabled = false;
      buttonRight.GetComponent<Image>().enabled = false;

      PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 1);
      isWaiting = true;
      headerStatusText.GetComponent<UnityEngine.UI.Text>().text =string.Empty;
      headerStatusText.SetActive(false);

      // The wait end time and the moment the wait started are both stored as DateTime binary
      // strings. This lets the wait survive the app being closed, and CheckTimeDifference reads
      // them back.
      PlayerPrefs.SetString("NOTIFICATION_SET_TIME_" + GM.gm.storyID, System.DateTime.Now.AddSeconds(gameWaitSecs).ToBinary().ToString());
      PlayerPrefs.SetString("NOTIFICATION_SET_LASTACTIVE_TIME_" + GM.gm.storyID, System.DateTime.Now.ToBinary().ToString());

      // Polls every 2 s instead of running a timer, so time spent away from the app still counts.
      InvokeRepeating("CheckTimeDifference", 2f, 2f);

      SwitchOffTypingGif();
   }

   /// <summary>
   /// Checks the time difference so we can let the player go on, after waiting for the right amount of time
   /// and makes the hour he was away from the game be displayed on the top of the chat.
   /// </summary>
   public void CheckTimeDifference()
   {
      /* IN CASE THE PLAYER TURNED ON THE FAST MODE */
      if (!isWaiting)
      {
         WaitFastModeOn();
         StartCoroutine("WaitLoadGifAndNextLine");
         CancelInvoke("CheckTimeDifference");
         SwitchOnTypingGif();
         return;
      }

      System.DateTime currentTime = System.DateTime.Now;
      long notificationWaitBin = System.Convert.ToInt64(PlayerPrefs.GetString("NOTIFICATION_SET_TIME_" + GM.gm.storyID));
      long notificationLastActiveBin = System.Convert.ToInt64(PlayerPrefs.GetString("NOTIFICATION_SET_LASTACTIVE_TIME_" + GM.gm.storyID));

      System.DateTime notificationWaitTime = System.DateTime.FromBinary(notificationWaitBin);
      System.DateTime notificationLastActiveTime = System.DateTime.FromBinary(notificationLastActiveBin);

      System.TimeSpan timeRemainingUntilMessage = notificationWaitTime.Subtract(currentTime);
      System.TimeSpan lastActive = currentTime.Subtract(notificationLastActiveTime);

      // Seconds left until the wait ends; it turns negative once the end time has passed.
      differenceInSecs = (int)timeRemainingUntilMessage.TotalSeconds;

      int lastActiveInSecs = (int)lastActive.TotalSeconds;
      int lastActiveInMinutes = (int)lastActive.TotalMinutes;
      int lastActiveInHours = (int)lastActive.TotalHours;
      
      /* LESS THAN AN HOUR */
      if (lastActiveInHours < 1)
      {
         /* ONE MINUTE */
         if (lastActiveInSecs >= 60 &&lastActiveInSecs<120)
         {
            headerStatusText.SetActive(true);
            headerStatusText.GetComponent<UnityEngine.UI.Text>().text = "[ " + Lang.Get.Active + " " + lastActiveInMinutes + " " + Lang.Get.SmallMinute +" "+Lang.Get.Ago+" ]";
   
         }
         /* MANY MINUTES */
         else if (lastActiveInSecs >= 120)
         {
            headerStatusText.SetActive(true);
            headerStatusText.GetComponent<UnityEngine.UI.Text>().text = "[ " + Lang.Get.Active + " " + lastActiveInMinutes + " " + Lang.Get.SmallMinutes + " " + Lang.Get.Ago + " ]";
   
         }
         
      }
      /* MORE THAN AN HOUR BUT ONLY ONE DAY FROM THE LAST RESPONSE */
      else if (lastActiveInHours >= 1 && lastActiveInHours <= 24)
      {
         headerStatusText.SetActive(true);
         if (lastActiveInHours==1)
         {
            headerStatusText.GetComponent<UnityEngine.UI.Text>().text = "[ " + Lang.Get.Active + " " + lastActiveInHours + " " + Lang.Get.SmallHour + " " + Lang.Get.Ago + " ]";
         }
         else if (lastActiveInHours>1)
         {
            headerStatusText.GetComponent<UnityEngine.UI.Text>().text = "[ " + Lang.Get.Active + " " + lastActiveInHours + " " + Lang.Get.SmallHours + " " + Lang.Get.Ago + " ]";
         }
      }
      /* MORE THAN A DAY */
      else if (lastActiveInHours>24)
      {
         headerStatusText.SetActive(true);
         // This text is fixed and does not go through Lang.
         headerStatusText.GetComponent<UnityEngine.UI.Text>().text = "Last active more than a day ago";
      }

      /* WHEN THE WAIT TIME IS OVER */
      if (differenceInSecs<0)
      {
         PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);
         isWaiting = false;
         waitBox.SetActive(false);
         buttonLeft.GetComponent<Image>().enabled = true;
         buttonRight.GetComponent<Image>().enabled = true;
         NextTextLine();
         SwitchOnTypingGif();
         CancelInvoke("CheckTimeDifference");
      }
   }

   /// <summary>
   /// When fast mode is on.
   /// </summary>
   public void WaitFastModeOn()
   {
      PlayerPrefs.SetInt("IS_WAITING_" + GM.gm.storyID, 0);
      isWaiting = false;
      waitBox.SetActive(false);
      buttonLeft.GetComponent<Image>().enabled = true;
      buttonRight.GetComponent<Image>().enabled = true;

      Transform newWaitHours = EZ_Pooling.EZ_PoolManager.Spawn(prefabWaitFastModeOn, transform.position, transform.rotation);
      newWaitHours.transform.SetParent(grid.transform, false);
      string originalLineWait = textLines[currentLine];
      string[] partsWait = originalLineWait.Split(':');
      // "+Wait:N" is shown in seconds when N is under 60 and in whole minutes otherwise. For
      // example, 150 shows as 2 minutes. Unlike Wait, this uses int.Parse, so a value that is not
      // a number throws.
      int waitSeconds = int.Parse(partsWait[1]);

      if (waitSeconds<60)
      {
         newWaitHours.GetComponentInChildren<UnityEngine.UI.Text>().text = "[ " + Lang.Get.AwayFor + " " + partsWait[1] + " " + Lang.Get.CapitalSeconds+ " ]";
      }
      else if (waitSeconds>=60)
      {
         string waitMinutes = (waitSeconds / 60).ToString();
         newWaitHours.GetComponentInChildren<UnityEngine.UI.Text>().text = "[ " + Lang.Get.AwayFor + " " + waitMinutes + " " + Lang.Get.CapitalMinutes + " ]";
      }
   }

   /// <summary>
   /// Makes the next line after a specific amount of time (mostly used if the main character is typing before it
   /// sends any text).
   /// </summary>
   private IEnumerator WaitLoadGifAndNextLine()
   {
      SwitchOnTypingGif();
      TypingTime();
      yield return new WaitForSeconds(waitSecForNextLine);
      NextTextLine();
   }

   public void CallWaitGifNextFromButtonClick() {
      StartCoroutine("WaitLoadGifAndNextLine");
      StartCoroutine(GM.gm.tm.ScrollToBottom());
   }

   /// <summary>
   /// Looks one line ahead to set the typing delay that is shown before the next line appears.
   /// currentLine and typeOfLine are changed here and only currentLine is put back, so typeOfLine
   /// holds the type of the following line until NextTextLine classifies the line again.
   /// </summary>
   public void TypingTime()
   {
      /* DECIDING THE TYPE OF THE NEXT LINE */
      currentLine++;
      DecideTypeOfTextLine();

      /* THE LINE THAT IS GOING TO BE WRITTEN WILL CHANGE */
      
      if (typeOfLine=="Speech")
      {
         // Length buckets: under 10, 10 to 29, 30 to 74, 75 to 149, then 150 and over. Each bucket
         // adds its own random jitter so messages do not arrive at a fixed rhythm.
         int textLengthInInt = textLines[currentLine].Length;
         if (textLengthInInt<10)
         {
            waitSecForNextLine = readTimeShortest + Random.Range(-0.1f, 0.1f);
         }
         else if (textLengthInInt >= 10 && textLengthInInt < 30)
         {
            waitSecForNextLine = readTimeShort + Random.Range(-0.2f, 0.2f);
         }
         
         else if (textLengthInInt >= 30 && textLengthInInt < 75)
         {
            waitSecForNextLine = readTimeMedium + Random.Range(-0.3f, 0.3f);
         }
         else if (textLengthInInt >= 75 && textLengthInInt < 150)
         {
            waitSecForNextLine = readTimeLong + Random.Range(-0.3f, 0.3f);
         }
         else
         {
            waitSecForNextLine = readTimeLongest + Random.Range(-0.3f, 0.3f);
         }

      }
      else
      {
         waitSecForNextLine = 1.5f;
      }
      
      // The delay never drops below 1.5 s. For example, a 5-character speech line with
      // readTimeShortest of 1.2 gives about 1.1 to 1.3 s, which is then raised to 1.5.
      if (waitSecForNextLine<=1.5f)
      {
         waitSecForNextLine = 1.5f;
      }
      currentLine--;
   }

   /// <summary>
   /// Handles the question.
   /// </summary>
   public void HandleQuestion() {
      string[] questionParts = textLines[currentLine].Split('$');
      // The parts are "+Question", the question, then 1 to 5 answers. For example,
      // "+Question$Why?$A$B" gives 2 answers. A count outside 1 to 5 leaves the earlier answers
      // unchanged.
      int questionPartsNumber = questionParts.Length-2;

      GM.gm.questionQuestion = questionParts[1];

      if (questionPartsNumber==1) {
         GM.gm.questionAnswer1 = questionParts[2];
         GM.gm.questionAnswer2 = string.Empty;
         GM.gm.questionAnswer3 = string.Empty;
         GM.gm.questionAnswer4 = string.Empty;
         GM.gm.questionAnswer5 = string.Empty;
      }
      if (questionPartsNumber == 2) {
         GM.gm.questionAnswer1 = questionParts[2];
         GM.gm.questionAnswer2 = questionParts[3];
         GM.gm.questionAnswer3 = string.Empty;
         GM.gm.questionAnswer4 = string.Empty;
         GM.gm.questionAnswer5 = string.Empty;
      }
      if (questionPartsNumber == 3) {
         GM.gm.questionAnswer1 = questionParts[2];
         GM.gm.questionAnswer2 = questionParts[3];
         GM.gm.questionAnswer3 = questionParts[4];
         GM.gm.questionAnswer4 = string.Empty;
         GM.gm.questionAnswer5 = string.Empty;
      }
      if (questionPartsNumber == 4) {
         GM.gm.questionAnswer1 = questionParts[2];
         GM.gm.questionAnswer2 = questionParts[3];
         GM.gm.questionAnswer3 = questionParts[4];
         GM.gm.questionAnswer4 = questionParts[5];
         GM.gm.questionAnswer5 = string.Empty;
      }
      if (questionPartsNumber == 5) {
         GM.gm.questionAnswer1 = questionParts[2];
         GM.gm.questionAnswer2 = questionParts[3];
         GM.gm.questionAnswer3 = questionParts[4];
         GM.gm.questionAnswer4 = questionParts[5];
         GM.gm.questionAnswer5 = questionParts[6];
      }

      GM.gm.questionText.text = GM.gm.questionQuestion;
   }

   /// <summary>
   /// Handles the reward.
   /// </summary>
   public void HandleReward() {
      // Fields split on '+' are: empty, "Reward", button text, currency, value. This means the
      // line needs at least five '+'-separated parts.
      string[] rewardParts = textLines[currentLine].Split('+');
      GM.gm.buttonRewardText = rewardParts[2];
      GM.gm.rewardCurrency = rewardParts[3];
      GM.gm.rewardValue = rewardParts[4];

      // The flag is kept per reward line: 2 means collected, and the default of 1 means not yet
      // collected.
      if (PlayerPrefs.GetInt(GM.gm.tm.currentLine.ToString() + "_REWARDED_ITEM_" + GM.gm.storyID, 1) == 2)
      {
         GM.gm.buttonRewardText = rewardParts[2] + "\n(Item already collected)";
      }
      else if(PlayerPrefs.GetInt(GM.gm.tm.currentLine.ToString() + "_REWARDED_ITEM_" + GM.gm.storyID, 1) == 1)
      {
      }
   }
   #region LOADGAME
   
   /// <summary>
   /// When the player has already played the story and he continues from 0.
   /// </summary>
   public void LoadGame()
   {
      withAvatar = true;
      withOtherAvatar = true;
      // Replay begins one line before the story start. The loop pre-increments, so the first line
      // read is startStoryFromLine.
      currentLine = startStoryFromLine-1;

      /* we are going to move between lines in this while loop until we hit the first chapter*/
      while (load)
      {
         // The stop check comes before the advance. When the saved chapter is reached, typeOfLine
         // still describes that chapter line, and the switch after the loop acts on it.
         if (currentChapter == savedChapter)
         {
            load = false;
            break;
         }
         else
         {
            currentLine++;
            CheckNumberOfMessages();
            DecideTypeOfTextLine();
            TypeOfLineAfter();
         }
         switch (typeOfLine)
         {
            case "Buttons":
               /* SAVING THE BUTTONS THAT THE CHARACTER HAS ALREADY CHOSEN */
               currentLine += 3;
               if (PlayerPrefs.GetInt(currentLine + "_LINE_BUTTON_" + GM.gm.storyID, 0) != 0)
               {
                  protectedButtonsList.Add(currentLine+"");
               }
               currentLine -= 3;
               LoadButtons();
               break;
            /* DESCRIPTION */
            case "Description":
               LoadTextDescription();
               break;
            /* CHAPTER */
            case "Chapter":
               currentChapter = currentLine;
               break;
            /* GO TO CHAPTER LINE */
            case "Go to Chapter":
               LoadGoToChapter();
               break;
            /* WAIT */
            case "Wait":
               LoadWait();
               break;
            /* IMAGE */
            case "Image":
               LoadImage();
               break;
            /* BACKGROUND IMAGE */
            case "BackgroundImage":
               ChangeBackgroundImage();
               break;
            /* MAP */
            case "Map":
               UpdateMap();
               break;
            /* AUDIO */
            case "Audio":
               LoadAudio();
               break;
            /* GAME MUSIC CHANGENG */
            case "GameMusic":
               ChangeGameMusic();
               break;
            /* EMPTY LINES */
            case "Enter":
               break;
            /* HANDLE LOAD PREVIOUS MESSAGES BUTTON */
            case "Load previous messages button enabler":
               break;
            /* HANDLE BLINKINGON HINT */
            case "BlinkingOn":
               break;
            
            /* GIVE ME MY NAME HINT */
            case "GiveMyName":
               break;

            /* REWARD HINT */
            case "Reward":
               break;

            /* MINIGAME HINT */
            case "MiniGame":
               GM.gm.mgm.DecideWhichMiniGame();
               if (GM.gm.mgm.showGiveUp)
               {
                  // A minigame the player gave up on jumps to its give-up chapter during replay
                  // and does not show the minigame bubble.
                  if (PlayerPrefs.GetInt(currentLine + "_GIVEUP_" + GM.gm.storyID, 0) == 1)
                  {
                     currentLine = System.Array.IndexOf(textLines, "%" + GM.gm.mgm.miniGameGiveUpChapter);
                  }
                  else
                  {
                     GM.gm.mgm.InstantiateSpeechMiniGame();
                  }
               }
               else
               {
                  GM.gm.mgm.InstantiateSpeechMiniGame();
               }
               
               withAvatar = true;
               withOtherAvatar = true;
               break;

            /* HANDLE QUESTION */
            case "Question":
               LoadQuestion();
               withAvatar = true;
               withOtherAvatar = true;
               break;

            /* HANDLE VIDEO */
            case "Video":
               withAvatar = true;
               withOtherAvatar = true;
               break;

            /* HANDLE GAMEOVER */
            case "GameOver":
               GM.gm.sm.panelGameOver.SetActive(true);
               HandleGameOver();
               SwitchOffTypingGif();
               break;

            /* HANDLE END OF STORY */
            case "EndOfStory":
               GM.gm.sm.panelEndOfStory.SetActive(true);
               SwitchOffTypingGif();
               break;

            /* INSTANTIATE SENTENCE */
            case "Speech":
            default:
               LoadTextSpeech();
               break;
         }
      }

      // On respawn, every stored choice not reached on the replayed path is reset, so choices
      // after the respawn point can be made again.
      if (GM.gm.respawn)
      {
         InitializeOtherButtonsThenLoaded();
      }

      GM.gm.respawn = false;

      /* LAST ONE - TO MAIN GAME*/

      /* TYPING GIF DELETED */
      SwitchOffTypingGif();

      // typeOfLine is the type of the line where the replay stopped, normally the saved chapter
      // header, and this decides how live play picks up.
      switch (typeOfLine)
      {
         /* BUTTONS */
         case "Buttons":
            NextTextLine();
            break;
         /* DESCRIPTION */
         case "Description":
            NextTextLine();
            break;
         /* CHAPTER */
         case "Chapter":
            currentChapter = currentLine;
            PlayerPrefs.SetInt("SAVED_CHAPTER_" + GM.gm.storyID, currentLine);
            NextTextLine();
            break;
         /* GO TO CHAPTER LINE */
         case "Go to Chapter":
            NextTextLine();
            break;
         /* WAIT */
         case "Wait":
            /* FAST MODE ON: NO WAITING TIME */
            if (PlayerPrefs.GetInt("FASTMODE") == 2)
            {
               //ENABLED
               WaitFastModeOn();
               NextTextLine();
            }
            /* NORMAL WAIT TIME */
            else
            {
               LoadWait();
               waitBox.SetActive(true);
               buttonLeft.GetComponent<Image>().enabled = false;
               buttonRight.GetComponent<Image>().enabled = false;
            }
            break;
         /* IMAGE */
         case "Image":
            NextTextLine();
            break;
         /* BACKGROUND IMAGE */
         case "BackgroundImage":
            ChangeBackgroundImage();
            NextTextLine();
            break;
         /* MAP */
         case "Map":
            UpdateMap();
            NextTextLine();
            break;
         /* AUDIO */
         case "Audio":
            NextTextLine();
            break;
         /* GAME MUSIC CHANGE*/
         case "GameMusic":
            ChangeGameMusic();
            NextTextLine();
            break;
         /* EMPTY LINES */
         case "Enter":
            NextTextLine();
            break;
         /* HANDLE LOAD PREVIOUS MESSAGES BUTTON */
         case "Load previous messages button enabler":
            NextTextLine();
            break;
         /* HANDLE BLINKINGON HINT */
         case "BlinkingOn":
            NextTextLine();
            break;
         /* GIVE ME MY NAME HINT */
         case "GiveMyName":
            buttonOneOption.SetActive(true);
            if (animatorButtons != null && gameView)
               animatorButtons.SetTrigger("FadeInOneOption");
               break;

            /* REWARD HINT */
         case "Reward":
            buttonOneOption.SetActive(true);
            HandleReward();
            buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.buttonRewardText;
            if (animatorButtons != null && gameView)
               animatorButtons.SetTrigger("FadeInOneOption");
            withAvatar = true;
            withOtherAvatar = true;
            break;

            /* MINIGAME HINT */
         case "MiniGame":
            // Only moves on past a minigame that is itself the saved line. Otherwise the minigame
            // button stays as set up.
            if (currentLine == PlayerPrefs.GetInt("SAVED_LINE_" + GM.gm.storyID)) {
               NextTextLine();
            }
            break;

            /* QUESTION HINT */
         case "Question":
            break;

            /* VIDEO HINT */
         case "Video":
            buttonOneOption.SetActive(true);
            buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.videoString;
            if (animatorButtons != null && gameView)
               animatorButtons.SetTrigger("FadeInOneOption");
            withAvatar = true;
            withOtherAvatar = true;
            break;

            /* GAMEOVER */
         case "GameOver":
            GM.gm.sm.panelGameOver.SetActive(true);
            HandleGameOver();
            SwitchOffTypingGif();
            break;

            /* END OF STORY */
         case "EndOfStory":
            /* TANI CASE */
            if (GM.gm.storyID == "1")
            {
               buttonOneOption.SetActive(true);
               buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.startChapterTwoString;
               if (animatorButtons != null && gameView)
                  animatorButtons.SetTrigger("FadeInOneOption");
               withAvatar = true;
               withOtherAvatar = true;
            }
            /* EACH OTHER STORY CASE */
            else
            {
               buttonOneOption.SetActive(true);
               buttonOneOption.GetComponent<OneOptionButton>().textOneOption.text = GM.gm.endOfStoryOtherStories;
               if (animatorButtons != null && gameView)
                  animatorButtons.SetTrigger("FadeInOneOption");
               GM.gm.sm.panelEndOfStory.SetActive(true);
               SwitchOffTypingGif();
               PlayerPrefs.SetInt("SAVED_LINE_" + GM.gm.storyID, currentLine);

               if (GM.gm.storyID == "5")
               {
                  PlayerPrefs.SetInt("EXTRA_STORIES_PLAYABLE_", 2);
               }

               SwitchOffTypingGif();
            }
            break;

            /* ANSWER PIECE */
         case "Speech":
            NextTextLine();
            break;
         /* INSTANTIATE SENTENCE */
         default:
            /* DO ONE NEXT TEXT LINE AND CHECK IF THIS COULD BE THE LAST LINE */
            NextTextLine();
            break;
      }

      StartCoroutine(ScrollToBottomOnLoad());

   }

   /// <summary>
   /// Loads the text speech.
   /// </summary>
   public void LoadTextSpeech()
   {
      Transform newTextSpeech;
      if (withAvatar)
      {
         if (typeOfLineAfter != "Speech")
         {
            newTextSpeech = EZ_Pooling.EZ_PoolManager.Spawn(prefabTextSpeechWithAvatarOnly, transform.position, transform.rotation);
         }
         else
         {
            newTextSpeech = EZ_Pooling.EZ_PoolManager.Spawn(prefabTextSpeechWithAvatar, transform.position, transform.rotation);
         }
         withAvatar = false;
      }
      else if (typeOfLineAfter == "Speech")
      {
         newTextSpeech = EZ_Pooling.EZ_PoolManager.Spawn(Panel_Speech, transform.position, transform.rotation);
      }
      else
      {
         newTextSpeech = EZ_Pooling.EZ_PoolManager.Spawn(prefabTextSpeechLast, transform.position, transform.rotation);
      }
      newTextSpeech.transform.SetParent(grid.transform, false);
      textBox = newTextSpeech;
      theText = newTextSpeech.gameObject.GetComponentInChildren<UnityEngine.UI.Text>();

      CheckNameInTextLine();
      theText.text = textLine;

      withOtherAvatar = true;
   }

   /// <summary>
   /// Loads the text description.
   /// </summary>
   public void LoadTextDescription()
   {
      // The same avatar rule as InstantiateTextDescription, except it does not track
      // previousCharacter. Only withOtherAvatar controls whether the avatar is shown during
      // replay.
      Transform tempLoadedTextDescription = null;

      string text = textLines[currentLine];
      string characternumber = text[1].ToString() + text[2].ToString();

      //******* IF THE CHARACTER AVATAR + BUBBLE MUST BE SPAWNED
      if (withOtherAvatar)
      {
         switch (characternumber)
         {
            case "00":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar0WithAvatar, transform.position, transform.rotation);
               break;
            case "01":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar1WithAvatar, transform.position, transform.rotation);
               break;
            case "02":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar2WithAvatar, transform.position, transform.rotation);
               break;
            case "03":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar3WithAvatar, transform.position, transform.rotation);
               break;
            case "04":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar4WithAvatar, transform.position, transform.rotation);
               break;
            case "05":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar5WithAvatar, transform.position, transform.rotation);
               break;
            case "06":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar6WithAvatar, transform.position, transform.rotation);
               break;
            case "07":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar7WithAvatar, transform.position, transform.rotation);
               break;
            case "08":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar8WithAvatar, transform.position, transform.rotation);
               break;
            case "09":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar9WithAvatar, transform.position, transform.rotation);
               break;
            case "10":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar10WithAvatar, transform.position, transform.rotation);
               break;

            case "11":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar11WithAvatar, transform.position, transform.rotation);
               break;
            case "12":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar12WithAvatar, transform.position, transform.rotation);
               break;
            case "13":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar13WithAvatar, transform.position, transform.rotation);
               break;
            case "14":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar14WithAvatar, transform.position, transform.rotation);
               break;
            case "15":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar15WithAvatar, transform.position, transform.rotation);
               break;
            case "16":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar16WithAvatar, transform.position, transform.rotation);
               break;
            case "17":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar17WithAvatar, transform.position, transform.rotation);
               break;
            case "18":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar18WithAvatar, transform.position, transform.rotation);
               break;
            case "19":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar19WithAvatar, transform.position, transform.rotation);
               break;
            case "20":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar20WithAvatar, transform.position, transform.rotation);
               break;

            case "21":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar21WithAvatar, transform.position, transform.rotation);
               break;
            case "22":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar22WithAvatar, transform.position, transform.rotation);
               break;
            case "23":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar23WithAvatar, transform.position, transform.rotation);
               break;
            case "24":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar24WithAvatar, transform.position, transform.rotation);
               break;
            case "25":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar25WithAvatar, transform.position, transform.rotation);
               break;
            case "26":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar26WithAvatar, transform.position, transform.rotation);
               break;
            case "27":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar27WithAvatar, transform.position, transform.rotation);
               break;
            case "28":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar28WithAvatar, transform.position, transform.rotation);
               break;
            case "29":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar29WithAvatar, transform.position, transform.rotation);
               break;
            case "30":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar30WithAvatar, transform.position, transform.rotation);
               break;
            case "31":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar31WithAvatar, transform.position, transform.rotation);
               break;
            case "32":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar32WithAvatar, transform.position, transform.rotation);
               break;
            case "33":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar33WithAvatar, transform.position, transform.rotation);
               break;
            default:
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar1WithAvatar, transform.position, transform.rotation);
               break;
         }
      }
      else
      {
         //******* IF THE CHARACTER ONLY BUBBLE MUST BE SPAWNED
         switch (characternumber)
         {
            case "00":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar0, transform.position, transform.rotation);
               break;
            case "01":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar1, transform.position, transform.rotation);
               break;
            case "02":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar2, transform.position, transform.rotation);
               break;
            case "03":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar3, transform.position, transform.rotation);
               break;
            case "04":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar4, transform.position, transform.rotation);
               break;
            case "05":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar5, transform.position, transform.rotation);
               break;
            case "06":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar6, transform.position, transform.rotation);
               break;
            case "07":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar7, transform.position, transform.rotation);
               break;
            case "08":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar8, transform.position, transform.rotation);
               break;
            case "09":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar9, transform.position, transform.rotation);
               break;
            case "10":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar10, transform.position, transform.rotation);
               break;

            case "11":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar11, transform.position, transform.rotation);
               break;
            case "12":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar12, transform.position, transform.rotation);
               break;
            case "13":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar13, transform.position, transform.rotation);
               break;
            case "14":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar14, transform.position, transform.rotation);
               break;
            case "15":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar15, transform.position, transform.rotation);
               break;
            case "16":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar16, transform.position, transform.rotation);
               break;
            case "17":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar17, transform.position, transform.rotation);
               break;
            case "18":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar18, transform.position, transform.rotation);
               break;
            case "19":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar19, transform.position, transform.rotation);
               break;
            case "20":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar20, transform.position, transform.rotation);
               break;

            case "21":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar21, transform.position, transform.rotation);
               break;
            case "22":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar22, transform.position, transform.rotation);
               break;
            case "23":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar23, transform.position, transform.rotation);
               break;
            case "24":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar24, transform.position, transform.rotation);
               break;
            case "25":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar25, transform.position, transform.rotation);
               break;
            case "26":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar26, transform.position, transform.rotation);
               break;
            case "27":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar27, transform.position, transform.rotation);
               break;
            case "28":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar28, transform.position, transform.rotation);
               break;
            case "29":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar29, transform.position, transform.rotation);
               break;
            case "30":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar30, transform.position, transform.rotation);
               break;
            case "31":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar31, transform.position, transform.rotation);
               break;
            case "32":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar32, transform.position, transform.rotation);
               break;
            case "33":
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar33, transform.position, transform.rotation);
               break;
            default:
               tempLoadedTextDescription = EZ_Pooling.EZ_PoolManager.Spawn(prefabChar1, transform.position, transform.rotation);
               break;
         }
      }
      withOtherAvatar = false;

      tempLoadedTextDescription.transform.SetParent(grid.transform, false);
      textBox = tempLoadedTextDescription;
      theText = tempLoadedTextDescription.gameObject.GetComponentInChildren<UnityEngine.UI.Text>();

      //SHOW LINE AND CHECK AVATAR
      CheckNameInTextLine();
      theText.text = textLine.Substring(3);
      withAvatar = true;
   }

   /// <summary>
   /// Enables the blinking prefab for less than a second
   /// </summary>
   /// <returns></returns>
   private IEnumerator BlinkingAnimation() {
      blinking.GetComponent<UnityEngine.UI.Image>().enabled = true;
      blinking.GetComponent<Animator>().SetTrigger("BlinkingStart");

      yield return new WaitForSeconds(1f);
      blinking.GetComponent<UnityEngine.UI.Image>().enabled = false;
   }

   /// <summary>
   /// Function used for instantiating the buttons at the end of a regular chapter.
   /// </summary>
   public void LoadButtons()
   {
      /* READING THE STRINGS FOR THE BUTTONS */
      CheckNameInTextLine();
      string originalLine = textLine;

      //GRAB THE NEXT BUTTON STRING
      currentLine += 2;
      CheckNameInTextLine();
      string originalLineUp = textLine;

      //SPLIT THE #-S TO GET THE BUTTONS' TEXT
      string[] parts = originalLine.Split('#');
      string[] partsUp = originalLineUp.Split('#');

      string buttonLeftString = parts[1];
      string buttonRightString = partsUp[1];

      //SPAWN THE ANSWER WE HAVE ALREADY GIVEN (IS IT THE LEFT OR THE RIGHT ? )
      Transform newTextSpeech = EZ_Pooling.EZ_PoolManager.Spawn(prefabSpeechMe, transform.position, transform.rotation);
      newTextSpeech.transform.SetParent(grid.transform, false);

      /* CHECKING WHICH OF THE TWO BUTTONS WAS PRESSED */

      /* JUST GETTING THE BUTTON LINES AGAIN */
      currentLine--;
      string originalLineCh = textLines[currentLine];

      currentLine += 2;
      string originalLineChUp = textLines[currentLine];

      string[] partsCh = originalLineCh.Split('>');
      string[] partsChUp = originalLineChUp.Split('>');

      leftButtonChapter = partsCh[1];
      rightButtonChapter = partsChUp[1];

      //IF THE LEFT BUTTON WAS SAVED
      savedButton = PlayerPrefs.GetInt(currentLine + "_LINE_BUTTON_" + GM.gm.storyID, 0);
      //IF THE PLAYER HASN'T ANSWERED BEFORE
      if (savedButton == 0)
      {
         // An unanswered choice keeps its reply bubble hidden and does not jump, so the replay
         // carries on from the right target line.
         newTextSpeech.gameObject.SetActive(false);
      }
      //IF THE PLAYER PICKED THE FIRST ONE
      if (savedButton == 1)
      {
         string title = "%" + leftButtonChapter;
         currentLine = System.Array.IndexOf(textLines, title);
         currentChapter = currentLine;

         /* CHECK THE LEFT ANSWER ON THIS TIME ON THE BUTTONLEFTSTRING */

         //IF IT CONTAINS $ SIGN, THERE IS A LONGER VERSION
         if (buttonLeftString.Contains("$"))
         {
            string[] buttonStrings = (buttonLeftString).Split('$');
            buttonLeftShortString = buttonStrings[0];
            buttonLeftLongString = buttonStrings[1];

            buttonLeftString = buttonLeftShortString;
         }
         else
         {
            buttonLeftShortString = string.Empty;
            buttonLeftLongString = string.Empty;
         }

         //IF THE LONG STRING IS EMPTY
         if (buttonLeftLongString==string.Empty) {
            newTextSpeech.GetComponentInChildren<UnityEngine.UI.Text>().text = buttonLeftString;
         }
         //IF THE LONG STRING EXISTS IN THE PROFILE, DISPLAY THAT
         else
         {
            newTextSpeech.GetComponentInChildren<UnityEngine.UI.Text>().text = buttonLeftLongString;
         }
      }

      //IF THE RIGHT BUTTON WAS SAVED
      if (savedButton == 2)
      {
         buttonRight.GetComponent<OptionButtonClick>().isClicked = true;
         string title = "%" + rightButtonChapter;
         currentLine = System.Array.IndexOf(textLines, title);
         currentChapter = currentLine;

         /* CHECK THE RIGHT ANSWER ON THIS TIME ON THE BUTTONLEFTSTRING */

         //IF IT CONTAINS $ SIGN, THERE IS A LONGER VERSION
         if (buttonRightString.Contains("$"))
         {
            string[] buttonStrings = (buttonRightString).Split('$');
            buttonRightShortString = buttonStrings[0];
            buttonRightLongString = buttonStrings[1];

            buttonRightString = buttonRightShortString;
         }
         else
         {
            buttonRightShortString = string.Empty;
            buttonRightLongString = string.Empty;
         }

         //IF THE LONG STRING IS EMPTY
         if (buttonRightLongString==string.Empty)
         {
            newTextSpeech.GetComponentInChildren<UnityEngine.UI.Text>().text = buttonRightString;
         }
         //IF THE LONG STRING EXISTS IN THE PROFILE, DISPLAY THAT
         else
         {
            newTextSpeech.GetComponentInChildren<UnityEngine.UI.Text>().text = buttonRightLongString;
         }

      }

      withAvatar = true;
      withOtherAvatar = true;
   }

   public void InitializeOtherButtonsThenLoaded()
   {
      int i = 0;
      // Goes up to and including textNumberOfLines, so one key past the last line index is also
      // reset.
      while (i<=textNumberOfLines)
      {
         string iString = i.ToString();
         i++;

         if (protectedButtonsList.Contains(iString))
         {
         }
         else
         {
            PlayerPrefs.SetInt(iString + "_LINE_BUTTON_" + GM.gm.storyID, 0);
         }
      }
   }

   /// <summary>
   /// Loads the question answer line
   /// </summary>
   public void LoadQuestion() {
      
      Transform newSpeechMe = EZ_Pooling.EZ_PoolManager.Spawn(GM.gm.tm.prefabSpeechMe, transform.position, transform.rotation);
      newSpeechMe.transform.SetParent(grid.transform, false);

      newSpeechMe.GetComponentInChildren<UnityEngine.UI.Text>().text = PlayerPrefs.GetString(currentLine + "_PLAYER_ANSWER_STRING_" + GM.gm.storyID);

      // An answer flag of 1 keeps the replay on the question line. Any other value skips the line
      // after it.
      if (PlayerPrefs.GetInt(currentLine + "_ANSWER_" + GM.gm.storyID) == 1) {
         
      }
      else {
         currentLine++;
      }
   }

   public void LoadGoToChapter()
   {
      string originalLineGoToChapter = textLines[currentLine];
      string[] partsGoToChapter = originalLineGoToChapter.Split('>');
      goToChapter = partsGoToChapter[1];

      string title = "%" + goToChapter;
      currentLine = System.Array.IndexOf(textLines, title);
      currentChapter = currentLine;
   }
   
   /// <summary>
   /// Wait and go to fast mode, time counting
   /// </summary>
   public void LoadWait()
   {
      /* FAST MODE ON: NO WAITING TIME */
      if (PlayerPrefs.GetInt("FASTMODE") == 2)
      {
         WaitFastModeOn();
         return;
      }

      /* STOP AT THE SET WAIT LINE - FAST MODE IS DISABLED */
      if (currentLine >= PlayerPrefs.GetInt("SAVED_LINE_" + GM.gm.storyID))
      {
         InvokeRepeating("CheckTimeDifference", 2f, 2f);
      }
      /* SKIP WAITING TIMES - FAST MODE ONY */
      else
      {
      }
   }

   /// <summary>
   /// Loads and instantiates the next image necessary for the story.
   /// </summary>
   public void LoadImage()
   {
      Transform newImage = EZ_Pooling.EZ_PoolManager.Spawn(prefabImage, transform.position, transform.rotation);
      newImage.transform.SetParent(grid.transform, false);
      string originalLineImage = textLines[currentLine];
      string[] partsImage = originalLineImage.Split(':');
      imageName = partsImage[1];

      /* CHILD IS NEEDED FOR THIS TO FIND THE RIGHT REACTIVE IMAGE */
      Transform child = newImage.transform.Find("Panel_ImageHolder");
      child.GetChild(0).GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>("Images/" + imageName);
   }

   /// <summary>
   /// Loads the audio message.
   /// </summary>
   public void LoadAudio()
   {
      Transform newAudio = EZ_Pooling.EZ_PoolManager.Spawn(prefabAudio, transform.position, transform.rotation);
      newAudio.transform.SetParent(grid.transform, false);
      string originalLineAudio = textLines[currentLine];
      string[] partsAudio = originalLineAudio.Split(':');
      audioName = partsAudio[1];

      newAudio.gameObject.GetComponentInChildren<AudioMessage>().audioFileName = audioName;
   }

   /// <summary>
   /// Enables the button in order to load the previous messages
   /// </summary>
   public void EnablePreviousMessagesButton()
   {
      PlayerPrefs.SetInt("LOADPREVIOUSMESSAGESBUTTON_SHOW_" + GM.gm.storyID, 1);
      loadPreviousMessagesButton.SetActive(true);
   }

   /// <summary>
   /// Loads the previous messages from the story when this button is clicked.
   /// </summary>
   public void LoadPreviousMessages()
   {
      /* IF THE BUTTON IS PRESSED, WE ARE LOADING A LANGUAGE SPECIFIC OBJECT ONLY */

      switch (PlayerPrefs.GetString("LANGUAGE"))
      {
         case "GERMAN":
            previousMessagesContainerDE.SetActive(true);
            break;
         case "HUNGARIAN":
            previousMessagesContainerHU.SetActive(true);
            break;
         case "ENGLISH":
         default:
            previousMessagesContainerEN.SetActive(true);
            break;
      }

      //GRAB THE AUDIOSOURCE OF THIS PEFAB AND PLAY A NOTIFICATION SOUND
      if (soundFXOn)
      {
         GM.gm.sm.PlayClickSoundOnClick();
      }

      loadPreviousMessagesButton.SetActive(false);
   }
   #endregion
}
