/*
 * Loads the RecipeRating table and returns each row as a business RecipeRating holding its Rating,
 * RequireFV and ServeCoinMultiplier values.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class RecipeRatingDao
    {
        private static QUARENEX.Business.RecipeRating Map (QUARENEX.Models.DB.RecipeRating record)
        {
            return new QUARENEX.Business.RecipeRating(){
                                                   RecipeRatingId = record.RecipeRatingId,
                                                   Rating = record.Rating,
                                                   RequireFV = record.RequireFV,
                                                   ServeCoinMultiplier = record.ServeCoinMultiplier,
                                                   };
        }

        /// <summary>
        /// The rows are held in a list before mapping, so the database read finishes inside this
        /// call even though mapping happens later, on enumeration.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.RecipeRating> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.RecipeRating>()
                .ToList()
                .Select(Map);
        }
    }
}
