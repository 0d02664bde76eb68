public partial class LangHU : Lang
{
	/// <summary>
	/// Hungarian overrides of the same Lang members as LangEN, read through Lang.Get in the same
	/// way.
	/// </summary>
	public override string Map
	{
		get
		{
			return "TÉRKÉP";
		}
	}
	/// <summary>
	/// Means close, where the English counterpart reads CANCEL.
	/// </summary>
	public override string Close
	{
		get
		{
			return "BEZÁRÁS";
		}
	}

	public override string Restart
	{
		get
		{
			return "Újra indítás";
		}
	}
	public override string RestartCapital
	{
		get
		{
			return "ÚJRA INDÍTÁS";
		}
	}
	public override string RestartText
	{
		get
		{
			// Warns that every earlier save will be deleted, where the English text says progress
			// will be lost.
			return "Biztosan újra szeretnéd kezdeni a történetet? Minden eddigi mentésed törlődni fog.";
		}
	}

	public override string MusicOn
	{
		get
		{
			return "Zene: BE";
		}
	}
	public override string MusicOff
	{
		get
		{
			return "Zene: KI";
		}
	}
	public override string SoundFXOn
	{
		get
		{
			return "Hang effektek: BE";
		}
	}
	public override string SoundFXOff
	{
		get
		{
			return "Hang effektek: KI";
		}
	}
	public override string FastModeOn
	{
		get
		{
			return "Gyors mód: BE";
		}
	}
	public override string FastModeOff
	{
		get
		{
			return "Gyors mód: KI";
		}
	}
	public override string NotificationOn
	{
		get
		{
			return "Értesítések: BE";
		}
	}
	public override string NotificationOff
	{
		get
		{
			return "Értesítések: KI";
		}
	}
	public override string Language
	{
		get
		{
			return "Nyelv";
		}
	}
	public override string LanguageText
	{
		get
		{
			return "Válassz nyelvet:";
		}
	}
	/// <summary>
	/// Language names are in Hungarian, so with this language set the picker lists them in
	/// Hungarian.
	/// </summary>
	public override string English
	{
		get
		{
			return "ANGOL";
		}
	}
	public override string German
	{
		get
		{
			return "NÉMET";
		}
	}
	public override string Hungarian
	{
		get
		{
			return "MAGYAR";
		}
	}
	public override string RateTheApp
	{
		get
		{
			return "Értékeld a játékot";
		}
	}
	public override string Credits
	{
		get
		{
			return "Stáblista";
		}
	}

	public override string Quit
	{
		get
		{
			return "Kilépés";
		}
	}
	/// <summary>
	/// Has no embedded newline, unlike the English text, so wrapping is left to the Text component.
	/// </summary>
	public override string QuitText
	{
		get
		{
			return "Biztosan ki szeretnél lépni a játékból?";
		}
	}
	public override string Yes
	{
		get
		{
			return "IGEN";
		}
	}
	public override string No
	{
		get
		{
			return "NEM";
		}
	}

	public override string JumpBackText
	{
		get
		{
			return "Biztosan vissza szeretnél ugrani ehhez a döntésedhez?";
		}
	}

	public override string FastModeText
	{
		get
		{
			// Double newlines keep the same three-paragraph layout as the English warning.
			return "Biztosan be szeretnéd kapcsolni a gyors módot?\n\nA gyors mód nem ajánlott a teljes SEVEN7H játékélményhez.\n\nAz aktiválás után a valós idejű gépelés és várakozás megszűnik.";
		}
	}

	public override string CreditsText
	{
		get
		{
			// Same alternating role and name layout as the English credits.
			return "írta\nAlex R. Morrow\n\nprogramozás és design\nSam Keller\n\nmarketing\nJordan Pike\n\nnémet fordítás\nChris Vale\n\ntesztelte\nRobin Lake";
		}
	}

	/// <summary>
	/// Upper case, like the English game-over text.
	/// </summary>
	public override string GameOverText
	{
		get
		{
			return "JÁTÉK VÉGE";
		}
	}
	public override string JumpBack
	{
		get
		{
			return "VISSZA UGRÁS";
		}
	}
	public override string JumpBackTutorial1
	{
		get
		{
			return "Vissza ugranál a történetben egy előző döntéshez?";
		}
	}
	public override string JumpBackTutorial2
	{
		get
		{
			return "Klikkelj bármelyik elöző válaszodra, hogy megváltoztasd!";
		}
	}

	public override string EndOfStoryText
	{
		get
		{
			// Also mentions jumping back to earlier decisions, which the English ending text does
			// not.
			return "A SEVEN7H történetének végére értél.\n\nÚjra játszhatod vagy visszaugorhatsz előző döntéseidhez, hogy lásd a többi befejezését is a történetnek.";
		}
	}

	public override string Play
	{
		get
		{
			return "Lejátszás";
		}
	}
	public override string Stop
	{
		get
		{
			return "Megállítás";
		}
	}
	public override string AudioMessage
	{
		get
		{
			return "Hang üzenet";
		}
	}
	public override string AwayFor
	{
		get
		{
			return "INAKTÍV";
		}
	}
	public override string Active
	{
		get
		{
			return "Inaktív";
		}
	}
	/// <summary>
	/// Keeps the bracketed form of the English label.
	/// </summary>
	public override string Busy
	{
		get
		{
			return "[ ELFOGLALT ]";
		}
	}
	/// <summary>
	/// Empty because the Hungarian unit words below already carry the 'ago' meaning in their
	/// endings.
	/// </summary>
	public override string Ago
	{
		get
		{
			return string.Empty;
		}
	}
	/// <summary>
	/// Singular and plural return the same word, since Hungarian keeps a noun singular after a
	/// number.
	/// </summary>
	public override string SmallSecond
	{
		get
		{
			return "másodperce";
		}
	}
	public override string SmallSeconds
	{
		get
		{
			return "másodperce";
		}
	}
	public override string SmallMinute
	{
		get
		{
			return "perce";
		}
	}
	public override string SmallMinutes
	{
		get
		{
			return "perce";
		}
	}
	public override string SmallHour
	{
		get
		{
			return "órája";
		}
	}
	public override string SmallHours
	{
		get
		{
			return "órája";
		}
	}
	/// <summary>
	/// Full words rather than abbreviations, so these are longer on screen than the English SECS
	/// and MINS.
	/// </summary>
	public override string CapitalSeconds
	{
		get
		{
			return "MÁSODPERCE";
		}
	}
	public override string CapitalMinutes
	{
		get
		{
			return "PERCE";
		}
	}

	/// <summary>
	/// Not a word-for-word rendering of the English message.
	/// </summary>
	public override string PushNotificationMessage
	{
		get
		{
			return "A bácsikád még mindig bajban van.";
		}
	}
	/// <summary>
	/// Reads as 'older messages' rather than a literal 'load previous'.
	/// </summary>
	public override string LoadPrevious
	{
		get
		{
			return "RÉGEBBI ÜZENETEK";
		}
	}
}
