/*
 * Lets the player type a name and answers to story questions, then posts them as chat bubbles.
 * Each frame, a submit button is enabled only while its panel is active and its field is not
 * empty. Submitting a name saves it in PlayerPrefs, closes the overlay, and then either continues
 * the story on GM.gm.tm or refreshes the profile label. Submitting an answer spawns a pooled
 * bubble under the messages grid and saves the text. It then compares the answer with up to five
 * accepted answers and stores the result under a key built from the line and story.
 */
using UnityEngine;
using UnityEngine.UI;
using EZ_Pooling;


public class TextInput : MonoBehaviour
{
    public InputField nameInputField;
    public Button nameInputButton;
    public InputField questionInputField;
    public Button questionInputButton;
    
    public Transform newSpeechMe;
    public GameObject grid;  //messages grid


    void Start()
    {
        // Replaces any grid set in the Inspector with GM.gm.messagesGrid, so bubbles spawned after
        // Start are placed there.
        grid = GM.gm.messagesGrid;
    }


    void Update()
    {

        //name panel
        if (GM.gm.sm.panelName.activeInHierarchy)
        {
            // Only a truly empty field disables the button; spaces alone still count as text and
            // enable it.
            if (nameInputField.text == string.Empty) nameInputButton.interactable = false;
            else nameInputButton.interactable = true;
        }

        //question panel
        if (GM.gm.sm.panelQuestion.activeInHierarchy)
        {
            if (questionInputField.text == string.Empty) questionInputButton.interactable = false;
            else questionInputButton.interactable = true;
        }

    }
    


    //OnNameInputDoneClick
    public void OnNameInputDoneClick()
    {
        // Saved before the panel closes so the profile branch below can read the name straight
        // back.
        PlayerPrefs.SetString("USER_NAME", nameInputField.text);

        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.sm.canvasOverlayAnimator.SetTrigger("Out");
        GM.gm.sm.panelName.SetActive(false);
        // With the profile panel closed, the buttons fade and the story moves on through the
        // coroutine; with it open, only the profile name label is refreshed.
        if(!GM.gm.sm.panelProfile.activeInHierarchy)
        {
            GM.gm.tm.animatorButtons.SetTrigger("FadeOut");
            GM.gm.tm.StartCoroutine("WaitLoadGifAndNextLine");
        }
        else if (GM.gm.sm.panelProfile.activeInHierarchy)
        {
            GM.gm.pm._nameText.text = PlayerPrefs.GetString("USER_NAME", "Friend");
        }
    }

    public void MessageWithName()
    {
        // Spawned at this object's pose, then reparented with worldPositionStays false so the grid
        // lays it out; newSpeechMe holds only the latest bubble.
        newSpeechMe = EZ_Pooling.EZ_PoolManager.Spawn(GM.gm.tm.prefabSpeechMe, transform.position, transform.rotation);
        newSpeechMe.transform.SetParent(grid.transform, false);
        newSpeechMe.GetComponentInChildren<Text>().color = Color.white;
        newSpeechMe.GetComponentInChildren<Text>().text = "My name is " + PlayerPrefs.GetString("USER_NAME", "friend") + ".";
    }
    

        //OnQuestionInputDoneClick
        public void OnQuestionInputDoneClick()
    {
        GM.gm.sm.PlayClickSoundOnClick();
        GM.gm.sm.canvasOverlayAnimator.SetTrigger("Out");
        GM.gm.sm.panelQuestion.SetActive(false);
        GM.gm.tm.animatorButtons.SetTrigger("FadeOut");

        // Runs before the coroutine starts, so a wrong answer has already advanced currentLine by
        // the time the next line loads.
        MessageWithAnswer();
        GM.gm.tm.StartCoroutine("WaitLoadGifAndNextLine");
        //next line
    }

    public void MessageWithAnswer()
    {
        if (questionInputField.text == string.Empty)
        {
            questionInputField.text = "I don't know.";
        }

        newSpeechMe = EZ_Pooling.EZ_PoolManager.Spawn(GM.gm.tm.prefabSpeechMe, transform.position, transform.rotation);
        newSpeechMe.transform.SetParent(grid.transform, false);
        newSpeechMe.GetComponentInChildren<Text>().text = questionInputField.text;


        CheckIfAnswerIsCorrect();
    }


    public void CheckIfAnswerIsCorrect()
    {

        // Key example: currentLine 12 and storyID "1" give "12_PLAYER_ANSWER_STRING_1", and the
        // result below goes under "12_ANSWER_1".
        PlayerPrefs.SetString(GM.gm.tm.currentLine.ToString() + "_PLAYER_ANSWER_STRING_" + GM.gm.storyID, questionInputField.text);
        //check if answer and input match
       

        if (questionInputField.text != string.Empty && questionInputField.text == GM.gm.questionAnswer1 && GM.gm.questionAnswer1 != string.Empty)
        {
            PlayerPrefs.SetInt(GM.gm.tm.currentLine.ToString() + "_ANSWER_" + GM.gm.storyID , 1);
        }
        else if (questionInputField.text != string.Empty && questionInputField.text == GM.gm.questionAnswer2 && GM.gm.questionAnswer2 != string.Empty)
        {
            PlayerPrefs.SetInt(GM.gm.tm.currentLine.ToString() + "_ANSWER_" + GM.gm.storyID, 1);
        }
        else if (questionInputField.text != string.Empty && questionInputField.text == GM.gm.questionAnswer3 && GM.gm.questionAnswer3 != string.Empty)
        {
            PlayerPrefs.SetInt(GM.gm.tm.currentLine.ToString() + "_ANSWER_" + GM.gm.storyID, 1);
        }
        else if (questionInputField.text != string.Empty && questionInputField.text == GM.gm.questionAnswer4 && GM.gm.questionAnswer4 != string.Empty)
        {
            PlayerPrefs.SetInt(GM.gm.tm.currentLine.ToString() + "_ANSWER_" + GM.gm.storyID, 1);
        }
        else if (questionInputField.text != string.Empty && questionInputField.text == GM.gm.questionAnswer5 && GM.gm.questionAnswer5 != string.Empty)
        {
            PlayerPrefs.SetInt(GM.gm.tm.currentLine.ToString() + "_ANSWER_" + GM.gm.storyID, 1);
        }
        else
        {
            // No match stores 2 and skips one line, for example from 12 to 13.
            PlayerPrefs.SetInt(GM.gm.tm.currentLine.ToString() + "_ANSWER_" + GM.gm.storyID, 2);
            GM.gm.tm.currentLine++; //next line
        }
    }

}
