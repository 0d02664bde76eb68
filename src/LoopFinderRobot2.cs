/*
 * Walks a branching story text as an automated tester, looking for chapters that can be re-entered
 * without end. StartLoopingRobot classifies lines with DecideTypeOfLine; at each chapter line
 * ("%") it scans forward, records up to three "->" jump lines before the next chapter, picks one
 * with ChooseARandomGoToChapter and follows it through JumpToChapter. Reaching "+EndOfStory+" or
 * "+GameOver+" counts a good test, while entering one chapter more than 100 times in one run
 * counts a bad test. Either result is stored in PlayerPrefs; the robot then spawns a fresh copy
 * from a Resources prefab, hands it the split story and destroys itself, so runs follow one
 * another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoopFinderRobot2 : MonoBehaviour
{
    /// <summary>
    /// Read and split only while no good test has been recorded; later robots receive their lines
    /// from the robot that spawned them.
    /// </summary>
    public TextAsset storyToTestTxt;
    public int _numberOfLinesInStory;
    /// <summary>
    /// One story line per entry; every index handed to DecideTypeOfLine must be below
    /// _numberOfLinesInStory.
    /// </summary>
    public string[] _storyByLines;
    public string typeOfLine;
    /// <summary>
    /// Index of the line last examined; the main loop increments before reading, so starting at 1
    /// makes index 2 the first line classified.
    /// </summary>
    public int _currentLine = 1;
    public bool badTest;
    public int GOOD_TESTS;
    public int BAD_TESTS;
    /// <summary>
    /// When true, the next chapter line reached is counted as an entry and its body is scanned; it
    /// is cleared during the scan and set again after a jump.
    /// </summary>
    public bool entryChapter;
    /// <summary>
    /// Line indices of the first three "-&gt;" lines found between two chapters, with 0 meaning an
    /// empty slot; goToChapterOptions counts the filled slots, from 0 to 3.
    /// </summary>
    public int goToChapter1;
    public int goToChapter2;
    public int goToChapter3;
    public int goToChapterOptions;
    /// <summary>
    /// Value of the per-line entry counter as read before it is increased.
    /// </summary>
    public int chapterEntered;

    void Start()
    {
        // This coroutine deletes all PlayerPrefs one second after start, all but the saved test
        // counts.
        StartCoroutine(DelayedStart());
        // find how many test are saved (good tests count)
        GOOD_TESTS = PlayerPrefs.GetInt("NUMBER_OF_GOOD_TESTS", 0);

        // Bad tests count
        BAD_TESTS = PlayerPrefs.GetInt("NUMBER_OF_BAD_TESTS", 0);

        // Only at first robot start, first time, reset the saved data
        if (GOOD_TESTS == 0) { 
            // Wiping prefs when there is no good test keeps old per-line entry counters from
            // judging this run; the counts already read stay in the fields and DelayedStart writes
            // them back.
            PlayerPrefs.DeleteAll(); 
            Debug.Log("First Robot started and cleaned up saved data");
        }

        if (storyToTestTxt != null && GOOD_TESTS == 0)
        {
            // string.Split on '\n' keeps any carriage return at line ends, and a blank line
            // becomes an empty entry that DecideTypeOfLine calls "Enter".
            _storyByLines = storyToTestTxt.text.Split('\n');
            _numberOfLinesInStory = _storyByLines.Length;
        }
        _currentLine = 1;
        entryChapter = true;
        // StartLoopingRobot has no yield return besides yield break, so a whole run finishes
        // inside this call, in one frame, before any delayed coroutine acts.
        StartCoroutine(StartLoopingRobot());
    }

    IEnumerator StartLoopingRobot()
    {
        Debug.Log("Robot started");
        // Stops before the last index so the increment below never reads past the end; only
        // chapter lines are acted on, all other types fall through the switch.
        while (_currentLine < _numberOfLinesInStory - 1)
        {
            _currentLine++;
            // Go back until the start
            if (_currentLine <= 0) { _currentLine = 1; }
            DecideTypeOfLine();
            switch (typeOfLine)
            {
                case "Chapter":
                    if (entryChapter)
                    {
                        chapterEntered = PlayerPrefs.GetInt("ENTERED_CHAPTER_AT_TEST_" + GOOD_TESTS.ToString() + "_AT_LINE_" + _currentLine.ToString(), 0);
                        PlayerPrefs.SetInt("ENTERED_CHAPTER_AT_TEST_" + GOOD_TESTS.ToString() + "_AT_LINE_" + _currentLine.ToString(), chapterEntered + 1);
                        if (chapterEntered >= 100)
                        {
                            BAD_TESTS++;
                            Debug.Log("Bad test. (Count: " + BAD_TESTS + ", at line: " + _currentLine.ToString() + ")");
                            PlayerPrefs.SetInt("NUMBER_OF_BAD_TESTS", BAD_TESTS);
                            // Spawning waits one second and destruction 1.1 seconds, so the new
                            // robot exists before this one is removed.
                            StartCoroutine(InstantiateNewRobot());
                            StartCoroutine(DestroyCurrentRobot());
                            StopCoroutine(StartLoopingRobot());
                            // Ends the run; this robot reads no further lines.
                            yield break;
                        }

                        // First chapter has been visited!
                        entryChapter = false;
                        // Steps past the chapter header to the first line of its body.
                        _currentLine++;

                        DecideTypeOfLine();
                        // Slots are cleared for each chapter so jump lines from the previous
                        // chapter cannot be chosen again.
                        goToChapter1 = 0;
                        goToChapter2 = 0;
                        goToChapter3 = 0;
                        goToChapterOptions = 0;

                        // Scans the chapter body up to the next header; the jump lines recorded
                        // here are the only exits the robot can take.
                        while (typeOfLine != "Chapter")
                        {
                            if (typeOfLine == "EndOfStory" || typeOfLine == "GameOver")
                            {
                                // An ending anywhere in the body counts as a good test, even when
                                // jump lines came before it.
                                GOOD_TESTS++;
                                PlayerPrefs.SetInt("NUMBER_OF_GOOD_TESTS", GOOD_TESTS);
                                Debug.Log("Good test. (Count: " + GOOD_TESTS + ", at line: " + _currentLine.ToString() + ")");

                                StartCoroutine(InstantiateNewRobot());
                                StartCoroutine(DestroyCurrentRobot());

                                yield break;
                            }

                            // The three checks run from the third slot down to the first, so each
                            // "->" line fills exactly one slot; testing the first slot first would
                            // let one line fill all three. A fourth jump line matches none and is
                            // ignored.
                            if (typeOfLine == "Go to Chapter" && goToChapter1 != 0 && goToChapter2 != 0 && goToChapter3 == 0)
                            {
                                goToChapter3 = _currentLine;
                                goToChapterOptions += 1;
                            }

                            if (typeOfLine == "Go to Chapter" && goToChapter1 != 0 && goToChapter2 == 0 && goToChapter3 == 0)
                            {
                                goToChapter2 = _currentLine;
                                goToChapterOptions += 1;
                            }

                            if (typeOfLine == "Go to Chapter" && goToChapter1 == 0 && goToChapter2 == 0 && goToChapter3 == 0)
                            {
                                goToChapter1 = _currentLine;
                                goToChapterOptions += 1;
                            }

                            _currentLine++;
                            // Running off the end with no ending stops this robot without
                            // recording a result or spawning another.
                            if (_currentLine >= _numberOfLinesInStory)
                            {
                                Debug.Log("BUG: The story ends without an ending, at: " + _currentLine);
                                yield break;
                            }
                            DecideTypeOfLine();
                        }

                        // Here typeOfLine is "Chapter" and entryChapter is false, the normal exit
                        // of the scan above.
                        if (typeOfLine == "Chapter" && !entryChapter)
                        {
                            // Moves _currentLine onto one recorded jump line, or leaves it on the
                            // chapter header when the body had none.
                            ChooseARandomGoToChapter();
                            DecideTypeOfLine();
                            
                             // With no options the line is still the chapter header, so this check
                             // fails and the else branch ends the run after
                             // ChooseARandomGoToChapter has already scheduled the respawn.
                             if(typeOfLine == "Go to Chapter")
                              {
                                  JumpToChapter();
                                  _currentLine--;
                                  entryChapter = true;
                              }
                              
                              else
                              { 
                                  Debug.Log("BUG: Something is messed up inside button, at: " + _currentLine + ", type of line: " + typeOfLine);
                                  yield break;
                              }
                              
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Picks one recorded jump line at random and sets _currentLine to it; the body scan must have
    /// filled the slots first.
    /// </summary>
    public void ChooseARandomGoToChapter()
    {
        // The slot logic never counts more than three, so this branch fires only when a chapter
        // body had no jump lines; it records a bad test and schedules the respawn.
        if(goToChapterOptions < 1 || goToChapterOptions > 3)
        {
            Debug.Log("BUG: Between two Chapters, number of options: " + goToChapterOptions + ".");
            BAD_TESTS++;
            Debug.Log("Bad test. (Count: " + BAD_TESTS + ", at line: " + _currentLine.ToString() + ")");
            PlayerPrefs.SetInt("NUMBER_OF_BAD_TESTS", BAD_TESTS);
            StartCoroutine(InstantiateNewRobot());
            StartCoroutine(DestroyCurrentRobot());
            StopCoroutine(StartLoopingRobot());
        }
        else
        {
            // Unity's integer Random.Range excludes the upper bound, so with 2 options it returns
            // 1 or 2.
            int randomChoice = Random.Range(1, goToChapterOptions + 1);
            switch (randomChoice)
            {
                case 1:
                    _currentLine = goToChapter1;
                    break;
                case 2:
                    _currentLine = goToChapter2;
                    break;
                case 3:
                    _currentLine = goToChapter3;
                    break;
                default:
                    Debug.Log("BUG: Random decision maker switch is broken");
                    break;
            }
        }
    }

    // After finding "->" finds the corresponding chapter "%" and jumps to that line
    public void JumpToChapter()
    {
        // Convert current line into string, split the 2 parts in 2 strings, isolate string2 together with A
        string givenString = _storyByLines[_currentLine];
        // Splitting "->B" on '>' gives "-" and "B", so the search text becomes "%B"; any text
        // after a second '>' is dropped. Lines reaching here start with "->", so part 1 always
        // exists.
        string[] arrayWithParts = givenString.Split('>');
        string stringToSearch = arrayWithParts[1];
        string stringToSearchWithPercent = "%" + stringToSearch;

        // Find it in story line and jump to this line
        _currentLine = System.Array.IndexOf(_storyByLines, stringToSearchWithPercent);
    }

    /*
     *  Delay start
     */
    IEnumerator DelayedStart()
    {
        // Delay to allow clean up of the other classes data
        yield return new WaitForSeconds(1f);
        // Runs a second after Start, when this robot's run has already finished, so it clears the
        // per-line chapter counters while keeping the two totals.
        PlayerPrefs.DeleteAll();
        // Writes the fields, which already include any result this robot recorded.
        PlayerPrefs.SetInt("NUMBER_OF_GOOD_TESTS", GOOD_TESTS);
        PlayerPrefs.SetInt("NUMBER_OF_BAD_TESTS", BAD_TESTS);
        // Delay to allow clean up of the other classes data
        yield return new WaitForSeconds(1f);
    }


    /*
    * Decide the type of text line
    */
    public void DecideTypeOfLine()
    {
        // Prefixes are tested in order and the first match wins; _currentLine must be a valid
        // index here.
        if (_storyByLines[_currentLine].StartsWith("&"))
        {
            typeOfLine = "Buttons";
        }

        else if (_storyByLines[_currentLine].StartsWith("*"))
        {
            typeOfLine = "Description";
        }

        else if (_storyByLines[_currentLine].StartsWith("%"))
        {
            typeOfLine = "Chapter";
        }

        else if (_storyByLines[_currentLine].StartsWith("->"))
        {
            typeOfLine = "Go to Chapter";
        }

        else if (_storyByLines[_currentLine].StartsWith("+Wait:"))
        {
            typeOfLine = "Wait";
        }

        else if (_storyByLines[_currentLine].StartsWith("+Image:"))
        {
            typeOfLine = "Image";
        }

        else if (_storyByLines[_currentLine].StartsWith("+BackgroundImage:"))
        {
            typeOfLine = "BackgroundImage";
        }

        else if (_storyByLines[_currentLine].StartsWith("+Map:"))
        {
            typeOfLine = "Map";
        }

        else if (_storyByLines[_currentLine].StartsWith("+Audio:"))
        {
            typeOfLine = "Audio";
        }

        else if (_storyByLines[_currentLine].StartsWith("+GameMusic:"))
        {
            typeOfLine = "GameMusic";
        }

        else if (_storyByLines[_currentLine].StartsWith("+LoadPrevious+"))
        {
            typeOfLine = "Load previous messages button enabler";
        }

        else if (_storyByLines[_currentLine].StartsWith("+BlinkingOn+"))
        {
            typeOfLine = "BlinkingOn";
        }

        else if (_storyByLines[_currentLine].StartsWith("+GiveMyName+"))
        {
            typeOfLine = "GiveMyName";
        }

        else if (_storyByLines[_currentLine].StartsWith("+MiniGame+"))
        {
            typeOfLine = "MiniGame";
        }

        else if (_storyByLines[_currentLine].StartsWith("+Reward+"))
        {
            typeOfLine = "Reward";
        }

        else if (_storyByLines[_currentLine].StartsWith("+Question$"))
        {
            typeOfLine = "Question";
        }

        else if (_storyByLines[_currentLine].StartsWith("+Video+"))
        {
            typeOfLine = "Video";
        }

        else if (_storyByLines[_currentLine].StartsWith("+GameOver+"))
        {
            typeOfLine = "GameOver";
        }

        else if (_storyByLines[_currentLine].StartsWith("+EndOfStory+"))
        {
            typeOfLine = "EndOfStory";
        }

        else if (string.IsNullOrEmpty(_storyByLines[_currentLine]))
        {
            typeOfLine = "Enter";
        }

        else // handles speeches
        {
            typeOfLine = "Speech";
        }
    }


    /*
     *  Robot instantiation and destructor
     */
    IEnumerator InstantiateNewRobot()
    {
        yield return new WaitForSeconds(1f);
        // The fields set below are in place before the copy's Start runs on a later frame, though
        // its Start resets _currentLine to 1 anyway.
        GameObject robot = (GameObject)Instantiate(Resources.Load("RobotLoopFinder"));
        // The copy gets a reference to this same array and re-splits the text asset only if its
        // Start finds no good test recorded.
        robot.GetComponent<LoopFinderRobot2>()._storyByLines = _storyByLines;
        robot.GetComponent<LoopFinderRobot2>()._currentLine = 1;
        robot.GetComponent<LoopFinderRobot2>()._numberOfLinesInStory = _numberOfLinesInStory;
    }

    IEnumerator DestroyCurrentRobot()
    {
        // Waits longer than the one-second spawn, because destroying this robot stops its
        // coroutines and would cancel the pending spawn. Its GameObject goes with it.
        yield return new WaitForSeconds(1.1f);
        Destroy(gameObject);
    }

}   // End script
