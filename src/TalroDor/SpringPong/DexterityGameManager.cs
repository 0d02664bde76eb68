using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.SpringPong
{
	/// <summary>
	/// Round of the dexterity game (game "3").
	/// </summary>
	public class DexterityGameManager : MonoBehaviour
	{
		public GameObject buttonStart;
		public int point;
		public Text textScore;
		public int dexterityLevel;

		public void DOGameOver()
		{
		}

		public void LevelUp()
		{
		}
	}
}
