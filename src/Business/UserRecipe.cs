/*
 * The player's state for one recipe: unlocked, rating, FV and hint flag. The recipe, its tag list
 * and the current and next rating rows sit beside the saved columns.
 */
using System.Collections.Generic;

namespace QUARENEX.Business
{
	public class UserRecipe
	{
		public UserRecipe()
		{
		}

		public int RecipeId { get; set;}
		public bool IsUnlocked { get; set;}
		public int Rating { get; set;}
		public int FV { get; set;}
		public bool ShowHint { get; set;}

		// not saved: filled by UserService
		public Recipe Recipe { get; set;}
		public List<Tag> TagList { get; set;}
		public RecipeRating CurrentRecipeRating { get; set;}
		public RecipeRating NextRecipeRating { get; set;}
	}
}
