/*
 * Maps a tool type and an ingredient rarity to a dish count.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class ToolConfig
	{
		public ToolConfig()
		{
		}

		public int ToolConfigId { get; set;}
		public string ToolType { get; set;}
		public int IngredientRarity { get; set;}
		public int DishCount { get; set;}
	}
}
