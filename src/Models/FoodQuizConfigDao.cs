/*
 * Reads the food quiz config table and returns one business object per row, holding the config id
 * and diner level; no write method exists here.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class FoodQuizConfigDao
    {
        private static QUARENEX.Business.FoodQuizConfig Map (QUARENEX.Models.DB.FoodQuizConfig record)
        {
            return new QUARENEX.Business.FoodQuizConfig(){
                FoodQuizConfigId = record.FoodQuizConfigId,
                DinerLevel = record.DinerLevel,
                };
        }

        public static IEnumerable<QUARENEX.Business.FoodQuizConfig> GetAll()
        {
            // An empty table gives an empty sequence rather than null.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.FoodQuizConfig>().ToList().Select(Map);
        }
    }
}
