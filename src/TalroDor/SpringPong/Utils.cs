namespace TalroDor.SpringPong
{
	/// <summary>
	/// Helpers of the dexterity game.
	/// </summary>
	public static class Utils
	{
		public static void ReloadLevel()
		{
		}

		public static void CleanMemory()
		{
		}
	}
}
