namespace QUARENEX.Business
{
	/// <summary>
	/// One row per level of an achievement type.
	/// </summary>
	public class Achievement
	{
		public Achievement()
		{
		}

		public int AchievementId { get; set;}
		public string AchievementType { get; set;}
		public int Level { get; set;}
	}
}
