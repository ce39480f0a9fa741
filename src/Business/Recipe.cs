/*
 * Record for a recipe: icon, ingredient and tag group numbers, required tool type, unlock diner
 * level, serve coin, hint time, gem step and event id.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class Recipe
	{
		public Recipe()
		{
		}

		public int RecipeId { get; set;}
		public string Icon { get; set;}
		public int IngredientGroup { get; set;}
		public int TagGroup { get; set;}
		public string ToolType { get; set;}
		public int UnlockDinerLevel { get; set;}
		public int ServeCoin { get; set;}
		public int ShowHintTime { get; set;}
		public int RequireGemStep { get; set;}
		public int EventId { get; set;}
	}
}
