using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class CookSpotDao
    {
        private static QUARENEX.Business.CookSpot Map (QUARENEX.Models.DB.CookSpot record)
        {
            return new QUARENEX.Business.CookSpot(){
                Spot = record.Spot,
                UnlockDinerLevel = record.UnlockDinerLevel,
                };
        }

        public static IEnumerable<QUARENEX.Business.CookSpot> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.CookSpot>().ToList().Select(Map);
        }
    }
}
