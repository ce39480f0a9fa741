using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserCookSpotDao
    {
        private static QUARENEX.Business.UserCookSpot Map (QUARENEX.Models.DB.UserCookSpot record)
        {
            return new QUARENEX.Business.UserCookSpot(){
                Spot = record.Spot,
                ToolId = record.ToolId,
                Ingredient1Id = record.Ingredient1Id,
                Ingredient2Id = record.Ingredient2Id,
                ActionType = record.ActionType,
                RemainTime = record.RemainTime,
                WithMagicPowder = record.WithMagicPowder,
                RushGem = record.RushGem,
                };
        }

        private static QUARENEX.Models.DB.UserCookSpot MapToRecord (QUARENEX.Business.UserCookSpot item)
        {
            return new QUARENEX.Models.DB.UserCookSpot(){
                Spot = item.Spot,
                ToolId = item.ToolId,
                Ingredient1Id = item.Ingredient1Id,
                Ingredient2Id = item.Ingredient2Id,
                ActionType = item.ActionType,
                RemainTime = item.RemainTime,
                WithMagicPowder = item.WithMagicPowder,
                RushGem = item.RushGem,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserCookSpot> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserCookSpot>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserCookSpot item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserCookSpot item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
