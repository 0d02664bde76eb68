/*
 * Switches the UI language and puts the localised strings on the scene's Text components. Each
 * switch method stores a language name under the LANGUAGE PlayerPrefs key and, 0.2 seconds later,
 * reloads the scene named Sceene1; none of them change any Text directly. UpdateTextsToNewLanguage
 * copies strings from Lang.Get onto the inspector-assigned Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LocalisationManager : MonoBehaviour
{ 
  /// <summary>
  /// Each Text written by UpdateTextsToNewLanguage must be assigned in the inspector; an unassigned
  /// one throws when that method reaches it, leaving the texts after it unchanged.
  /// </summary>
  public Text _restartText;
	public Text _musicOn;
	public Text _musicOff;
  public Text _soundFXOn;
	public Text _soundFXOff;
	public Text _jumpBackText;
	public Text _fastModeOn;
	public Text _fastModeOff;
	public Text _fastModeText;
	public Text _notificationOn;
	public Text _notificationOff;
	public Text _language;
	public Text _languageText;
	public Text _english;
	public Text _german;
	public Text _hungarian;
	public Text _rateTheApp;
	public Text _credits;
	public Text _quit;
	public Text _quitText;
	public Text _creditsText;
	public Text _gameOverText;
	public Text _gameOverRestart;
	public Text _endOfStory;
	public Text _jumpBack;
	public Text _jumpBackTutorial1;
	public Text _jumpBackTutorial2;
	public Text _busy;
	public Text _loadPrevious;

	// quest text
	public Text _quitYes;
	public Text _quitNo;
	public Text _restartYes;
	public Text _restartNo;
	public Text _jumpBackYes;
	public Text _jumpBackNo;
	public Text _fastModeYes;
	public Text _fastModeNo;

	// close texts on all screens
	public Text _closeCredits;
	/// <summary>
	/// Like _closeCredits, these close labels are not written by UpdateTextsToNewLanguage.
	/// </summary>
	public Text _closeLanguage;
	public Text _closeImage;
	public Text _closeGameOver;
	public Text _closeEndOfStory;

	public void SwitchToEN()
	{
		// PlayerPrefs keeps the choice through the scene reload and across app restarts.
		PlayerPrefs.SetString("LANGUAGE","ENGLISH");
		// The coroutine runs on this component, so deactivating or destroying its GameObject
		// within 0.2 seconds cancels the reload.
		StartCoroutine(ReloadGame());
	}

	public void SwitchToDE()
	{
		PlayerPrefs.SetString("LANGUAGE","GERMAN");
		StartCoroutine(ReloadGame());
	}

	public void SwitchToHU()
	{
		PlayerPrefs.SetString("LANGUAGE","HUNGARIAN");
		StartCoroutine(ReloadGame());
	}

	private System.Collections.IEnumerator ReloadGame()
	{
		// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the reload never happens.
		yield return new WaitForSeconds(0.2f);
		// The name must match a scene in the build settings exactly.
		UnityEngine.SceneManagement.SceneManager.LoadScene("Sceene1");
	}

	public void UpdateTextsToNewLanguage()
	{
			_restartText.text = Lang.Get.RestartText;
			_musicOn.text = Lang.Get.MusicOn;
			_musicOff.text = Lang.Get.MusicOff;
			_soundFXOn.text = Lang.Get.SoundFXOn;
			_soundFXOff.text = Lang.Get.SoundFXOff;
			_fastModeOn.text = Lang.Get.FastModeOn;
			_fastModeOff.text = Lang.Get.FastModeOff;
			_notificationOn.text = Lang.Get.NotificationOn;
			_notificationOff.text = Lang.Get.NotificationOff;
			_language.text = Lang.Get.Language;
			_languageText.text = Lang.Get.LanguageText;
			_english.text = Lang.Get.English;
			_german.text = Lang.Get.German;
			_hungarian.text = Lang.Get.Hungarian;
			_rateTheApp.text = Lang.Get.RateTheApp;
			_credits.text = Lang.Get.Credits;
			_quit.text = Lang.Get.Quit;
			_quitText.text = Lang.Get.QuitText;
			// Chained assignment gives four confirmation dialogs the same Yes label; the next line
			// does the same for No.
			_fastModeYes.text=_restartYes.text=_quitYes.text=_jumpBackYes.text=Lang.Get.Yes;
			_fastModeNo.text=_restartNo.text=_quitNo.text=_jumpBackNo.text=Lang.Get.No;
			_jumpBackText.text = Lang.Get.JumpBackText;
			_fastModeText.text = Lang.Get.FastModeText;
			_creditsText.text = Lang.Get.CreditsText;
			_gameOverText.text = Lang.Get.GameOverText;
			_gameOverRestart.text = Lang.Get.RestartCapital;
			_jumpBack.text = Lang.Get.JumpBack;
			_jumpBackTutorial1.text = Lang.Get.JumpBackTutorial1;
			_jumpBackTutorial2.text = Lang.Get.JumpBackTutorial2;
			_endOfStory.text = Lang.Get.EndOfStoryText;
			_busy.text = Lang.Get.Busy;
			_loadPrevious.text = Lang.Get.LoadPrevious;
	}
}
