using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITextTypeWriter : MonoBehaviour {

    private Text txt;
    private string story;	//Text to be played in txt

    void Awake()
    {
        txt = GetComponent<Text>();		//Gets the text component
        // The text is captured once in Awake, so it must be set before the object first wakes.
        story = txt.text;				//Sets the text to 'story'
        txt.text = "";					//Remove from current text
        StartCoroutine("PlayText");		//Starts the PlayText coroutine
    }

    IEnumerator PlayText()
    {
        foreach (char c in story)		//Load txt char per char
        {
            txt.text += c;
            // At 0.03 s per character, a 100-character text takes about 3 seconds.
            yield return new WaitForSeconds(0.03f);
        }

    }
}
