/*
 * Supplies the German interface strings by overriding each abstract text property with a fixed
 * literal. Every getter returns the same constant on each read and keeps no state, so the class
 * takes effect only once an instance is stored as the current language exposed by the base class.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no fields or constructor logic, so creating several instances is harmless and any one of
/// them can serve as the current language.
/// </summary>
public class LangDE : Lang {
    public override string Map {
        get {
            return "KARTE";
        }
    }
    public override string Close {
        get {
            return "SCHLIESSEN";
        }
    }
    public override string Restart {
        get {
            return "Neustart";
        }
    }
    public override string RestartCapital {
        get {
            return "NEUSTART";
        }
    }
    public override string RestartText {
        get {
            return "Bist du sicher, dass du das Spiel erneut starten möchtest? Der Verlauf geht dabei verloren.";
        }
    }
    /// <summary>
    /// Each On/Off pair returns the full label including the state word, so showing a setting means
    /// choosing one string of the pair rather than joining a prefix and a state.
    /// </summary>
    public override string MusicOn {
        get {
            return "Musik: AN";
        }
    }
    public override string MusicOff {
        get {
            return "Musik: AUS";
        }
    }
    public override string SoundFXOn {
        get {
            return "SoundFX: AN";
        }
    }
    public override string SoundFXOff {
        get {
            return "SoundFX: AUS";
        }
    }
    public override string FastModeOn {
        get {
            return "Schnell-Modus: AN";
        }
    }
    public override string FastModeOff {
        get {
            return "Schnell-Modus: AUS";
        }
    }
    public override string NotificationOn {
        get {
            return "Benachrichtigungen: AN";
        }
    }
    public override string NotificationOff {
        get {
            return "Benachrichtigungen: AUS";
        }
    }
    public override string Language {
        get {
            return "Sprache";
        }
    }
    public override string LanguageText {
        get {
            return "Sprache wählen:";
        }
    }
    /// <summary>
    /// Language names are upper case, unlike the Language and LanguageText headings above.
    /// </summary>
    public override string English {
        get {
            return "ENGLISCH";
        }
    }
    public override string German {
        get {
            return "DEUTSCH";
        }
    }
    public override string Hungarian {
        get {
            return "UNGARISCH";
        }
    }
    public override string RateTheApp {
        get {
            return "Bewerte die App";
        }
    }
    public override string Credits {
        get {
            return "Credits";
        }
    }
    public override string Quit {
        get {
            return "Beenden";
        }
    }
    public override string QuitText {
        get {
            return "Bist du sicher, dass du das Spiel beenden möchtest?";
        }
    }
    /// <summary>
    /// Yes and No are upper case, matching other button-style labels here such as JumpBack and
    /// Close.
    /// </summary>
    public override string Yes {
        get {
            return "JA";
        }
    }
    public override string No {
        get {
            return "NEIN";
        }
    }
    public override string JumpBackText {
        get {
            return "Bist du sicher, dass du an diese Stelle der Geschichte zurückkehren möchtest?";
        }
    }
    /// <summary>
    /// After the two line breaks there is a leading space, so the second paragraph starts one space
    /// in wherever the text field keeps whitespace.
    /// </summary>
    public override string FastModeText {
        get {
            return "Bist du sicher, dass du den Schnell-Modus einschalten möchtest, denn in Echtzeit ist’s einfach spannender?\n\n Nach Aktivierung endet der Echtzeit-Modus (für Schreib- und Wartezeiten).";
        }
    }
    /// <summary>
    /// Single and double line breaks group each role heading with the names under it into separate
    /// blocks.
    /// </summary>
    public override string CreditsText {
        get {
            return "verfasst von\nAlex R. Morton\n\nProgrammgestaltung & Design bei\nSam Keller\n\nMarketing bei\nChris Novak\n\nDeutsche-Fassung\nJonas Feld\n\nGetestet von\nPeter Lind";
        }
    }
    public override string GameOverText {
        get {
            return "GAME OVER";
        }
    }
    public override string JumpBack {
        get {
            return "ZURÜCK";
        }
    }
    public override string JumpBackTutorial1 {
        get {
            return "Willst du in den Entscheidungen zurückspringen?";
        }
    }
    public override string JumpBackTutorial2 {
        get {
            return "Klick einfach auf eine der Antworten, um von dort fortzufahren.";
        }
    }
    /// <summary>
    /// Two line breaks separate the congratulation from the follow-up question.
    /// </summary>
    public override string EndOfStoryText {
        get {
            return "Gratuliere, du hast eine mögliches Ende von SEVEN7H erreicht.\n\nWillst du es mit einem alternativen Ende versuchen?";
        }
    }
    public override string Play {
        get {
            return "Spiel";
        }
    }
    public override string Stop {
        get {
            return "Stop";
        }
    }
    public override string AudioMessage {
        get {
            return "Audiobotschaft";
        }
    }
    public override string AwayFor {
        get {
            return "ABWESEND FÜR";
        }
    }
    public override string Active {
        get {
            return "Active";
        }
    }
    public override string Busy {
        get {
            return "[ BUSY ]";
        }
    }
    public override string Ago {
        get {
            return "ago";
        }
    }
    /// <summary>
    /// Singular and plural return the same abbreviation, so 1 second and 30 seconds both read sek.;
    /// the minute pair works the same way.
    /// </summary>
    public override string SmallSecond {
        get {
            return "sek.";
        }
    }
    public override string SmallSeconds {
        get {
            return "sek.";
        }
    }
    public override string SmallMinute {
        get {
            return "min.";
        }
    }
    public override string SmallMinutes {
        get {
            return "min.";
        }
    }
    /// <summary>
    /// Unlike the seconds and minutes pairs, the hour forms differ between singular and plural.
    /// </summary>
    public override string SmallHour {
        get {
            return "hour";
        }
    }
    public override string SmallHours {
        get {
            return "hours";
        }
    }
    /// <summary>
    /// The upper-case unit labels keep the trailing period of the lower-case abbreviations.
    /// </summary>
    public override string CapitalSeconds {
        get {
            return "SEK.";
        }
    }
    public override string CapitalMinutes {
        get {
            return "MIN.";
        }
    }
    /// <summary>
    /// Contains no format placeholders, so no values need to be supplied when it is used.
    /// </summary>
    public override string PushNotificationMessage {
        get {
            return "Uncle J. wartet auf dich.";
        }
    }
    /// <summary>
    /// Declared apart from the other members in the base class, but overridden here like the rest.
    /// </summary>
    public override string LoadPrevious {
        get {
            return "FRÜHERE LADEN";
        }
    }
}
