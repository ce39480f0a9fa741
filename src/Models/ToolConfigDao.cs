/*
 * Loads the ToolConfig table and maps each row to a business ToolConfig pairing a ToolType and
 * IngredientRarity with a DishCount.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ToolConfigDao
    {
        private static QUARENEX.Business.ToolConfig Map (QUARENEX.Models.DB.ToolConfig record)
        {
            return new QUARENEX.Business.ToolConfig(){
                                                   ToolConfigId = record.ToolConfigId,
                                                   ToolType = record.ToolType,
                                                   IngredientRarity = record.IngredientRarity,
                                                   DishCount = record.DishCount,
                                                   };
        }

        /// <summary>
        /// Every row is returned, so a lookup by ToolType and IngredientRarity has to be done on
        /// the result by the caller.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ToolConfig> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ToolConfig>()
                .ToList()
                .Select(Map);
        }
    }
}
