using System;

/// <summary>
/// One level of the spell battle, as LevelManager's list holds it: how many spells must land on
/// the enemy's turning ward, and how fast it turns.
/// </summary>
[Serializable]
public class Level
{
	public int spellCount;
	public float rotationSpeed;
}
