/*
 * Rating tier record with a rating, the FV it requires and a float ServeCoinMultiplier.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class RecipeRating
	{
		public RecipeRating()
		{
		}

		public int RecipeRatingId { get; set;}
		public int Rating { get; set;}
		public int RequireFV { get; set;}
		public float ServeCoinMultiplier { get; set;}
	}
}
