/*
 * Loads, inserts and updates the player's recipe rows. It turns each database record into a
 * QUARENEX.Business.UserRecipe and back by copying RecipeId, IsUnlocked, Rating, FV and ShowHint
 * field for field. Create and Save both build a fresh record from the item, and neither copies
 * anything back into it.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserRecipeDao
    {
        private static QUARENEX.Business.UserRecipe Map (QUARENEX.Models.DB.UserRecipe record)
        {
            return new QUARENEX.Business.UserRecipe(){
                RecipeId = record.RecipeId,
                IsUnlocked = record.IsUnlocked,
                Rating = record.Rating,
                FV = record.FV,
                ShowHint = record.ShowHint,
                };
        }

        private static QUARENEX.Models.DB.UserRecipe MapToRecord (QUARENEX.Business.UserRecipe item)
        {
            return new QUARENEX.Models.DB.UserRecipe(){
                RecipeId = item.RecipeId,
                IsUnlocked = item.IsUnlocked,
                Rating = item.Rating,
                FV = item.FV,
                ShowHint = item.ShowHint,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserRecipe> GetAll()
        {
            // A field left out of Map or MapToRecord would not survive a load and a save: the
            // business object would hold its default, and Save would write that default.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserRecipe>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserRecipe item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserRecipe item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
