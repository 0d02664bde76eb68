/*
 * Holds the level list and clamps the saved last-played level to at most 100 on Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
	#region Fields
	public List<Level> levels;
	#endregion

	private void Awake()
	{
		int level = PlayerPrefs.GetInt(Constant.LAST_LEVEL_PLAYED);
		// update player level
		if (level > 100) {
			PlayerPrefs.SetInt (Constant.LAST_LEVEL_PLAYED, 100);
		}
	}

	public Level GetLevel(int level)
	{
		// Level numbers start at 1, so level 1 returns levels[0].
		return levels [level-1];
	}


}
