namespace TalroDor.SpringPong
{
	/// <summary>
	/// Helpers of the dexterity game.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// Starts the dexterity round again at dexterityLevel. The whole game is one scene, so the
		/// round is reset in place (its root goes off and on) instead of reloading the scene.
		/// </summary>
		public static void ReloadLevel()
		{
			UnityEngine.GameObject game = GM.gm.mgm._dexterityGame;
			game.SetActive(false);
			game.SetActive(true);
		}

		/// <summary>
		/// Ends the round's tweens and frees what they held.
		/// </summary>
		public static void CleanMemory()
		{
			DG.Tweening.DOTween.KillAll();
			System.GC.Collect();
		}
	}
}
