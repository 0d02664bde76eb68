public partial class LangEN : Lang
{
	/// <summary>
	/// Each override returns a fixed English string; LocalisationManager reads these through
	/// Lang.Get, and LangHU overrides the same members with Hungarian text.
	/// </summary>
	public override string Map
	{
		get
		{
			return "MAP";
		}
	}
	public override string Close
	{
		get
		{
			return "CANCEL";
		}
	}

	/// <summary>
	/// Title-case form; UpdateTextsToNewLanguage uses RestartCapital, not this one, for the
	/// game-over restart text.
	/// </summary>
	public override string Restart
	{
		get
		{
			return "Restart";
		}
	}
	public override string RestartCapital
	{
		get
		{
			return "RESTART";
		}
	}
	/// <summary>
	/// Confirmation text for restarting; its answers take their labels from Yes and No.
	/// </summary>
	public override string RestartText
	{
		get
		{
			return "Are you sure want to restart the game? All progress will be lost.";
		}
	}

	/// <summary>
	/// On and off labels are separate members because LocalisationManager fills a separate Text for
	/// each state.
	/// </summary>
	public override string MusicOn
	{
		get
		{
			return "Music: ON";
		}
	}
	public override string MusicOff
	{
		get
		{
			return "Music: OFF";
		}
	}
	public override string SoundFXOn
	{
		get
		{
			return "SoundFX: ON";
		}
	}
	public override string SoundFXOff
	{
		get
		{
			return "SoundFX: OFF";
		}
	}
	public override string FastModeOn
	{
		get
		{
			return "Fast Mode: ON";
		}
	}
	public override string FastModeOff
	{
		get
		{
			return "Fast Mode: OFF";
		}
	}
	public override string NotificationOn
	{
		get
		{
			return "Notifications: ON";
		}
	}
	public override string NotificationOff
	{
		get
		{
			return "Notifications: OFF";
		}
	}
	/// <summary>
	/// The language names below are written in English, so the picker shows every language's name
	/// in the current language.
	/// </summary>
	public override string Language
	{
		get
		{
			return "Language";
		}
	}
	public override string LanguageText
	{
		get
		{
			return "Select Language:";
		}
	}
	public override string English
	{
		get
		{
			return "ENGLISH";
		}
	}
	public override string German
	{
		get
		{
			return "GERMAN";
		}
	}
	public override string Hungarian
	{
		get
		{
			return "HUNGARIAN";
		}
	}
	public override string RateTheApp
	{
		get
		{
			return "Rate the App";
		}
	}
	public override string Credits
	{
		get
		{
			return "Credits";
		}
	}

	public override string Quit
	{
		get
		{
			return "Quit";
		}
	}
	/// <summary>
	/// The embedded newline sets the line break inside the quit dialog; LangHU's version has none.
	/// </summary>
	public override string QuitText
	{
		get
		{
			return "Are you sure want to quit\n the game?";
		}
	}
	/// <summary>
	/// Yes and No are each copied to four confirmation texts at once: fast mode, restart, quit and
	/// jump back.
	/// </summary>
	public override string Yes
	{
		get
		{
			return "YES";
		}
	}
	public override string No
	{
		get
		{
			return "NO";
		}
	}

	public override string JumpBackText
	{
		get
		{
			return "Are you sure want to jump back to this part in the story?";
		}
	}

	/// <summary>
	/// Double newlines split the warning into three paragraphs within one Text.
	/// </summary>
	public override string FastModeText
	{
		get
		{
			return "Are you sure you want to turn Fast mode: ON?\n\nFast Mode is not recommended for SEVEN7H game experience.\n\nAfter activation real-time typing and waiting is skipped.";
		}
	}

	/// <summary>
	/// Role lines and name lines alternate, with a blank line between entries.
	/// </summary>
	public override string CreditsText
	{
		get
		{
			return "written by\nAlex R. Morrow\n\nprogramming & design by\nSam Keller\n\nmarketing by\nJordan Pike\n\nGerman version\nChris Vale\n\ntested by\nRobin Lake";
		}
	}

	public override string GameOverText
	{
		get
		{
			return "GAME OVER";
		}
	}
	public override string JumpBack
	{
		get
		{
			return "JUMP BACK";
		}
	}
	public override string JumpBackTutorial1
	{
		get
		{
			return "Jump back in story?";
		}
	}
	/// <summary>
	/// Second line of the jump-back hint, shown with JumpBackTutorial1 in a separate Text field.
	/// </summary>
	public override string JumpBackTutorial2
	{
		get
		{
			return "Click on any of your previous answers to change your decision.";
		}
	}

	public override string EndOfStoryText
	{
		get
		{
			return "You finished the story of SEVEN7H.\n\nYou can replay it for other endings.";
		}
	}

	public override string Play
	{
		get
		{
			return "Play";
		}
	}
	public override string Stop
	{
		get
		{
			return "Stop";
		}
	}
	public override string AudioMessage
	{
		get
		{
			return "Audio Message";
		}
	}
	public override string AwayFor
	{
		get
		{
			return "AWAY FOR";
		}
	}
	public override string Active
	{
		get
		{
			return "Active";
		}
	}
	/// <summary>
	/// The square brackets are part of the displayed text.
	/// </summary>
	public override string Busy
	{
		get
		{
			return "[ BUSY ]";
		}
	}
	/// <summary>
	/// Kept apart from the unit words; LangHU returns an empty string for this member.
	/// </summary>
	public override string Ago
	{
		get
		{
			return "ago";
		}
	}
	/// <summary>
	/// Singular and plural unit words are separate members; LangHU returns the same word for both.
	/// </summary>
	public override string SmallSecond
	{
		get
		{
			return "second";
		}
	}
	public override string SmallSeconds
	{
		get
		{
			return "seconds";
		}
	}
	public override string SmallMinute
	{
		get
		{
			return "minute";
		}
	}
	public override string SmallMinutes
	{
		get
		{
			return "minutes";
		}
	}
	public override string SmallHour
	{
		get
		{
			return "hour";
		}
	}
	public override string SmallHours
	{
		get
		{
			return "hours";
		}
	}
	/// <summary>
	/// Upper-case abbreviations, unlike the lower-case full words above.
	/// </summary>
	public override string CapitalSeconds
	{
		get
		{
			return "SECS";
		}
	}
	public override string CapitalMinutes
	{
		get
		{
			return "MINS";
		}
	}

	public override string PushNotificationMessage
	{
		get
		{
			return "Uncle J. is waiting for you";
		}
	}
	/// <summary>
	/// Written to the _loadPrevious Text by UpdateTextsToNewLanguage.
	/// </summary>
	public override string LoadPrevious
	{
		get
		{
			return "LOAD PREVIOUS";
		}
	}
}
