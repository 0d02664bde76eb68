/*
 * Declares the set of interface strings every language must supply, as abstract read-only
 * properties, plus a static slot holding the active language. Screens read text through Lang.Get,
 * so assigning another subclass to currentLang changes every string read after that point.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.UI;


public abstract class Lang {
    /// <summary>
    /// Shared by the whole program and null until a subclass instance is assigned, so reading any
    /// property through Get before that throws a NullReferenceException.
    /// </summary>
    public static Lang currentLang;
    /// <summary>
    /// Only a read alias for currentLang with no setter, so switching language means assigning
    /// currentLang directly.
    /// </summary>
    public static Lang Get {
        get {
            return Lang.currentLang;
        }
    }

    /// <summary>
    /// Each getter is abstract, so a new language subclass will not compile until it overrides
    /// every one of them.
    /// </summary>
    public abstract string Map { get; }
    public abstract string Close { get; }
    public abstract string Restart { get; }
    public abstract string RestartCapital { get; }
    public abstract string RestartText { get; }
    public abstract string MusicOn { get; }
    public abstract string MusicOff { get; }
    public abstract string SoundFXOn { get; }
    public abstract string SoundFXOff { get; }
    public abstract string FastModeOn { get; }
    public abstract string FastModeOff { get; }
    public abstract string NotificationOn { get; }
    public abstract string NotificationOff { get; }
    public abstract string Language { get; }
    public abstract string LanguageText { get; }
    public abstract string English { get; }
    public abstract string German { get; }
    public abstract string Hungarian { get; }
    public abstract string RateTheApp { get; }
    public abstract string Credits { get; }
    public abstract string Quit { get; }
    public abstract string QuitText { get; }
    public abstract string Yes { get; }
    public abstract string No { get; }
    public abstract string JumpBackText { get; }
    public abstract string FastModeText { get; }
    public abstract string CreditsText { get; }
    public abstract string GameOverText { get; }
    public abstract string JumpBack { get; }
    public abstract string JumpBackTutorial1 { get; }
    public abstract string JumpBackTutorial2 { get; }
    public abstract string EndOfStoryText { get; }
    public abstract string Play { get; }
    public abstract string Stop { get; }
    public abstract string AudioMessage { get; }
    public abstract string AwayFor { get; }
    public abstract string Active { get; }
    public abstract string Busy { get; }
    public abstract string Ago { get; }
    /// <summary>
    /// Time units come in lower-case singular and plural forms, and in upper-case plural forms for
    /// seconds and minutes only; hours have no upper-case form.
    /// </summary>
    public abstract string SmallSecond { get; }
    public abstract string SmallSeconds { get; }
    public abstract string SmallMinute { get; }
    public abstract string SmallMinutes { get; }
    public abstract string SmallHour { get; }
    public abstract string SmallHours { get; }
    public abstract string CapitalSeconds { get; }
    public abstract string CapitalMinutes { get; }
    public abstract string PushNotificationMessage { get; }

    public abstract string LoadPrevious { get; }
}
