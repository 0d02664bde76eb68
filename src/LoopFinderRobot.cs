/*
 * Walks the story text line by line as an automated playthrough, checking that chapters, buttons
 * and go-to jumps are well formed. DecideTypeOfLine classifies lines into the shared typeOfLine
 * field, and the start and end flags for chapters and buttons decide whether a header or a go-to
 * is allowed. At each choice a random branch is taken and the walk jumps to the matching % header.
 * A game-over or end-of-story line counts a good test, clears PlayerPrefs and replaces this robot
 * with a fresh one.
 */
using UnityEngine;

public class LoopFinderRobot : MonoBehaviour
{
	public int _numberOfLinesInStory;
	// save script lines in separate lines
	public string [] _storyByLines;
	// make a variable to store where in script we are
	public int _currentLine = 1 ;

	/// <summary>
	/// Shared result of DecideTypeOfLine; the helpers overwrite it, so after a jump it describes
	/// the jump target.
	/// </summary>
	public string typeOfLine;
	public bool badTest;
	public int GOOD_TESTS;
	public int BAD_TESTS;

	public bool firstChapter;
	public bool startChapter;
	public bool endChapter;

	public bool firstButton;
	public bool startButton;
	public bool endButton;

	public int duplicateNumbers;

	public Transform robotLoopFinderPrefab;

  // this is started at game start and reloaded with values
  public void Start ()
  {
	  // StartCoroutine returns at the coroutine's first yield, so the walk below runs at once
	  // without waiting the second.
	  StartCoroutine(DelayedStart());

	  Debug.Log("Robot started");

	  // Only the first robot reads the text asset; successors get _storyByLines copied in by
	  // InstantiateNewRobot before their Start runs, and have GOOD_TESTS above 0.
	  if (GM.gm.tm.textfileStory1 != null && GOOD_TESTS == 0)
	  {
		  _storyByLines = GM.gm.tm.textfileStory1.text.Split('\n');

	      // how many lines are in a script
	      _numberOfLinesInStory = _storyByLines.Length;
	  }


      _currentLine = 1;

	  firstChapter = true;
	  startChapter = false;

	  firstButton = true;
	  startButton = false;
	  badTest = false;
    // all the stuff to do until we are after end of story
    // after end of story stop robot test
	while (_currentLine < _numberOfLinesInStory - 1)
    {
	  // Incrementing before classifying means the walk begins at index 2, so indices 0 and 1 are
	  // never examined; the last index reached is _numberOfLinesInStory - 1.
	  _currentLine++;

		if (_currentLine <= 0)
		{
			_currentLine = 1;
		}

		if(PlayerPrefs.GetInt("SAVEDLINE_ROBOT_" + _currentLine) == 1)
		{
			Debug.Log("Duplicate line: "  + _currentLine);
			duplicateNumbers++;
		}

		// At 2000 revisits the walk stops without counting a bad test or spawning a successor.
		if(duplicateNumbers >=2000)
		{
			Debug.Log("High number of duplicates");
			break;
		}

		// save lines in Robot
		PlayerPrefs.SetInt("SAVEDLINE_ROBOT_" + _currentLine, 1);

		// typeOfLine still holds the previous line's class here, so the loop ends one step after a
		// GoodTest line.
		if(typeOfLine == "GoodTest")
		{
			break;
		}


		DecideTypeOfLine();

		switch(typeOfLine)
		{
			case "Chapter":
				// A header may open a chapter only after the previous one was closed by a go-to;
				// the very first header is handled by the firstChapter branch below.
				if(!firstChapter && endChapter && !startChapter)
				{
					startChapter = true;
					endChapter = false;
				}
				else if(!firstChapter)
				{
					badTest = true;
					Debug.Log("Chapter came after Chapter without Go to Chapter");
					break;
				}

				if(firstChapter)
				{
					startChapter = true;
					endChapter = false;
					firstChapter = false;
				}
				break;

			case "Button":
					if(!firstButton && endButton && !startButton)
					{
						startButton = true;
						endButton = false;
						ButtonSectionCheck();
					}
					else if(!firstButton)
					{
						badTest = true;
						Debug.Log("Button adter Button");
						break;
					}
					if(firstButton)
					{
						startButton = true;
						endButton = false;
						firstButton = false;
						ButtonSectionCheck();
					}
					break;
			case "GoodTest":
					GOOD_TESTS++;
					startChapter = false;
					endChapter = true;
					startButton = false;
					endButton = true;
					Debug.Log("Good test");
					// Only this branch spawns a successor, so the chain ends after 100 good tests,
					// at the first bad test or at the duplicate limit.
					if (GOOD_TESTS < 100)
					{
						// Clears the visited-line marks for the next robot, along with every other
						// key, including LANGUAGE.
						PlayerPrefs.DeleteAll();
						StartCoroutine(InstantiateNewRobot());
						StartCoroutine(DestroyCurrentRobot());
					}
					break;
			case "GoToChapter":
				// Peek at the next line: two go-to lines in a row form a question with two
				// answers.
				_currentLine++;
				DecideTypeOfLine();
				_currentLine--;
				if(typeOfLine == "GoToChapter")
				{
					HandleQuestion();
					break;
				}
				else if(startChapter || startButton)
				{
					startChapter = false;
					endChapter = true;
					startButton = false;
					endButton = true;
					JumpToChapter();
					CheckIfLineIsChapter();
					// Step back one so the loop's increment lands on the target header, which is
					// then checked as a chapter or button.
					_currentLine--;
				}
				else
				{
					badTest = true;
					Debug.Log("Go to chapter came when Player was not inside Button or Chapter");
					break;
				}
				break;
			case "Other":
				break;
			case "Empty":
				break;
		}

		if(badTest)
		{
			BAD_TESTS++;
			Debug.Log("Bad test count: "+BAD_TESTS+", at: "+_currentLine);
			break;
		}
    }
  }

	public void DecideTypeOfLine()
	{
		// A % header is a button when the next line starts with &, and a chapter otherwise;
		// _currentLine is restored after the peek.
		if(_storyByLines[_currentLine].StartsWith("%"))
		{
			_currentLine++;
			if(_storyByLines[_currentLine].StartsWith("&"))
			{
				typeOfLine = "Button";
			}
			else
			{
				typeOfLine = "Chapter";
			}
			_currentLine--;
		}
		else if(_storyByLines[_currentLine].StartsWith("+GameOver+") || _storyByLines[_currentLine].StartsWith("+EndOfStory+"))
		{
			typeOfLine = "GoodTest";
		}
		else if(_storyByLines[_currentLine].StartsWith("->"))
		{
			typeOfLine = "GoToChapter";
		}
		else if(string.IsNullOrEmpty(_storyByLines[_currentLine]))
		{
			typeOfLine = "Empty";
		}
		else
		{
			typeOfLine = "Other";
		}
	}

	public void JumpToChapter()
	{
		string targetLine = _storyByLines[_currentLine];
		string [] textStorySplit = targetLine.Split('>');
		// A line such as ->Cave splits into - and Cave, so the search is for a line exactly equal
		// to %Cave; IndexOf gives -1 when none matches.
		string newString = textStorySplit[1];
		string searchString = "%" + newString;
		_currentLine = System.Array.IndexOf(_storyByLines, searchString);
	}

	public void CheckIfLineIsChapter()
	{
		// A target that JumpToChapter did not find (-1) is neither a chapter nor a button.
		if(_currentLine < 0)
		{
			typeOfLine = "Other";
		}
		else
		{
			DecideTypeOfLine();
		}
		if(typeOfLine == "Chapter")
		{
			return;
		}
		else if(typeOfLine == "Button")
		{
			return;
		}

		badTest = true;
		Debug.Log("After go to chapter the defined line is not chapter or button at: "+_currentLine);
	}

	public void ButtonSectionCheck()
	{
		// make a random int between 0 and 1 and if 0 then jump 2 or if 1 then jump 4 lines
		int randomNumber = Random.Range(0 , 2);
		// A button is laid out as % header, & line, then go-to lines at offsets 2 and 4; any other
		// line there fails the test.
		if(randomNumber == 0)
		{
			_currentLine = _currentLine + 2;
			DecideTypeOfLine();
			if(typeOfLine == "GoToChapter")
			{
				JumpToChapter();
				CheckIfLineIsChapter();
			}
			else
			{
			    badTest = true;
			    Debug.Log("Something is messed up inside button, at: "+ _currentLine);
				return;
			}
		}
		else if(randomNumber == 1)
		{
			_currentLine = _currentLine + 4;
			DecideTypeOfLine();
			if(typeOfLine == "GoToChapter")
			{
				JumpToChapter();
				CheckIfLineIsChapter();
			}
			else
			{
			    badTest = true;
			    Debug.Log("Something is messed up inside button, at: "+ _currentLine);
				return;
			}
		}
		// The go-to ends the chapter and the button, as in the main loop, and steps back one so
		// the target header line itself is processed next.
		startChapter = false;
		endChapter = true;
		startButton = false;
		endButton = true;
		_currentLine--;
	}

	public void HandleQuestion()
	{
		// Random.Range with int arguments excludes the maximum, giving 0 or 1; answer 0 follows
		// the first go-to line, answer 1 the second.
		int randomNumber = Random.Range(0 , 2);

		if(randomNumber == 0)
		{
			Debug.Log("Question Answer1, : "+_currentLine);
			if(startChapter || startButton)
			{
				startChapter = false;
				endChapter = true;
				startButton = false;
				endButton = true;
				JumpToChapter();
				CheckIfLineIsChapter();
				_currentLine--;
			}
			else
			{
				badTest = true;
				Debug.Log("From Question Option 1 Go to chapter came when Player was not inside Button or Chapter");
			}

		}
		else if(randomNumber == 1)
		{
			_currentLine++;
			DecideTypeOfLine();
			Debug.Log("Question Answer2, : "+_currentLine);
			if(startChapter || startButton)
			{
			startChapter = false;
			endChapter = true;
			startButton = false;
			endButton = true;
			JumpToChapter();
			CheckIfLineIsChapter();
			_currentLine--;
			}
			else
			{
				badTest = true;
				Debug.Log("From Question Option 2 Go to chapter came when Player was not inside Button or Chapter");
			}
			return;
		}
	}

	private System.Collections.IEnumerator InstantiateNewRobot()
	{
		yield return new WaitForSeconds(1.0f);

		GameObject robot = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RobotLoopFinder"));
		// Fields are set in the same frame as Instantiate, before the new robot's Start runs, so
		// it keeps the count and skips reloading the text.
		robot.GetComponent<LoopFinderRobot>().GOOD_TESTS = GOOD_TESTS;
		robot.GetComponent<LoopFinderRobot>()._storyByLines = _storyByLines;
		robot.GetComponent<LoopFinderRobot>()._currentLine = 1;
		robot.GetComponent<LoopFinderRobot>()._numberOfLinesInStory = _numberOfLinesInStory;
	}

	private System.Collections.IEnumerator DestroyCurrentRobot()
	{
		// Runs 0.1 seconds after the new robot spawns, and removes this robot's GameObject with it.
		yield return new WaitForSeconds(1.1f);
		Destroy(gameObject);
	}

	private System.Collections.IEnumerator DelayedStart()
	{
		yield return new WaitForSeconds(1.0f);
	}
}
