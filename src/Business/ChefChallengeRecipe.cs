namespace QUARENEX.Business
{
	/// <summary>
	/// ReferenceId is a recipe id for "SpecificDish" and a tag id (0 = none) for "Dish".
	/// </summary>
	public class ChefChallengeRecipe
	{
		public ChefChallengeRecipe()
		{
		}

		public int ChefChallengeRecipeId { get; set;}
		public int DinerLevel { get; set;}
		public int Slot { get; set;}
		public string ChefChallengeType { get; set;}
		public string ToolType { get; set;}
		public int ReferenceId { get; set;}
	}
}
