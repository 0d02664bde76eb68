using UnityEngine;

/// <summary>
/// The half of LocalisationManager that picks the language. The switch methods only save LANGUAGE
/// and reload the scene, so the saved choice is read here when the scene wakes.
/// </summary>
public partial class LocalisationManager
{
	void Awake()
	{
		// A missing or unknown LANGUAGE falls back to English, as LoadPreviousMessages does.
		switch (PlayerPrefs.GetString("LANGUAGE"))
		{
			case "GERMAN":
				Lang.currentLang = new LangDE();
				break;
			case "HUNGARIAN":
				Lang.currentLang = new LangHU();
				break;
			case "ENGLISH":
			default:
				Lang.currentLang = new LangEN();
				break;
		}

		UpdateTextsToNewLanguage();
	}
}
