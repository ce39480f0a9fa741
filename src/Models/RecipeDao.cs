/*
 * Fetches all Recipe rows from the shared Connection and maps each into a business Recipe, copying
 * ten fields one to one, from RecipeId through EventId.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class RecipeDao
    {
        /// <summary>
        /// Map only reads one record and returns a new object without touching the connection, so
        /// it can run on any row already loaded into memory.
        /// </summary>
        private static QUARENEX.Business.Recipe Map (QUARENEX.Models.DB.Recipe record)
        {
            return new QUARENEX.Business.Recipe(){
                                                   RecipeId = record.RecipeId,
                                                   Icon = record.Icon,
                                                   IngredientGroup = record.IngredientGroup,
                                                   TagGroup = record.TagGroup,
                                                   ToolType = record.ToolType,
                                                   UnlockDinerLevel = record.UnlockDinerLevel,
                                                   ServeCoin = record.ServeCoin,
                                                   ShowHintTime = record.ShowHintTime,
                                                   RequireGemStep = record.RequireGemStep,
                                                   EventId = record.EventId,
                                                   };
        }

        /// <summary>
        /// No filter or ordering is applied, so an empty table gives an empty sequence and row
        /// order is whatever the connection returns.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.Recipe> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.Recipe>()
                .ToList()
                .Select(Map);
        }
    }
}
