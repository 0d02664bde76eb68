using System;

/// <summary>
/// One level of the spell battle, as LevelManager's list holds it.
/// </summary>
[Serializable]
public class Level
{
}
