/// <summary>
/// PlayerPrefs keys of the spell battle.
/// </summary>
public static class Constant
{
	public const string LAST_LEVEL_PLAYED = "LAST_LEVEL_PLAYED";
}
