namespace QUARENEX.Business
{
	/// <summary>
	/// A quiz of that diner level; its question is the OtherText "FoodQuizQuestion" with ReferenceId = FoodQuizConfigId.
	/// </summary>
	public class FoodQuizConfig
	{
		public FoodQuizConfig()
		{
		}

		public int FoodQuizConfigId { get; set;}
		public int DinerLevel { get; set;}
	}
}
