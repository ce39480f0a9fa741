/*
 * An ingredient row: type, rarity, icon name, sort order, UnlockDinerLevel and EventId, all plain
 * properties.
 */
namespace QUARENEX.Business
{
	public class Ingredient
	{
		public Ingredient()
		{
		}

		public int IngredientId { get; set;}
		public string IngredientType { get; set;}
		public int Rarity { get; set;}
		public string Icon { get; set;}
		public int SortOrder { get; set;}
		public int UnlockDinerLevel { get; set;}
		public int EventId { get; set;}
	}
}
