/*
 * Reads the ShopMatch table and maps each row to a business ShopMatch linking a ShopGachaId to a
 * diner-level range and a weight.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ShopMatchDao
    {
        private static QUARENEX.Business.ShopMatch Map (QUARENEX.Models.DB.ShopMatch record)
        {
            return new QUARENEX.Business.ShopMatch(){
                                                   ShopMatchId = record.ShopMatchId,
                                                   ShopGachaId = record.ShopGachaId,
                                                   StartDinerLevel = record.StartDinerLevel,
                                                   EndDinerLevel = record.EndDinerLevel,
                                                   Weight = record.Weight,
                                                   };
        }

        /// <summary>
        /// The list is filled before Select runs, so an empty table returns an empty sequence and
        /// Map is never called.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ShopMatch> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ShopMatch>()
                .ToList()
                .Select(Map);
        }
    }
}
