/*
 * Maps the gacha energy rows (id, energy, maximum energy, refresh remaining time) between the
 * database record and the business UserShopGacha. It reads all of them, inserts one or updates one
 * through the shared static Connection. Values are copied unchanged in both directions, and no
 * energy is refilled and no time is counted down here.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserShopGachaDao
    {
        private static QUARENEX.Business.UserShopGacha Map (QUARENEX.Models.DB.UserShopGacha record)
        {
            return new QUARENEX.Business.UserShopGacha(){
                ShopGachaId = record.ShopGachaId,
                Energy = record.Energy,
                MaxEnergy = record.MaxEnergy,
                EnergyRefreshRemainTime = record.EnergyRefreshRemainTime,
                };
        }

        private static QUARENEX.Models.DB.UserShopGacha MapToRecord (QUARENEX.Business.UserShopGacha item)
        {
            return new QUARENEX.Models.DB.UserShopGacha(){
                ShopGachaId = item.ShopGachaId,
                Energy = item.Energy,
                MaxEnergy = item.MaxEnergy,
                EnergyRefreshRemainTime = item.EnergyRefreshRemainTime,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserShopGacha> GetAll()
        {
            // The returned sequence is mapped lazily, so enumerating it twice creates two sets of
            // separate UserShopGacha objects.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserShopGacha>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserShopGacha item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserShopGacha item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
