namespace TalroDor.Utils
{
	/// <summary>
	/// Tags of the dodge game's objects.
	/// </summary>
	public static class Constants
	{
		public const string PICKABLE_TAG = "Pickable";
		public const string PICKABLE_GEM = "PickableGem";
		public const string FLOOR_TAG = "Floor";
	}
}
