/*
 * Moves user profile rows between the table and business objects: name, gender, diner and
 * inventory level, the coin, gem, cash, magic powder and event point balances, event, bonus, shop,
 * video and NPC timers, and UI flags. Map and MapToRecord copy the same twenty-seven fields in
 * opposite directions. GetAll reads every row, Create inserts one and writes the generated UserId
 * back onto the caller's item, and Save updates from a freshly mapped row. Callers keep the item
 * that Create or GetAll gave them so later Save calls carry its UserId.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserDataDao
    {
        /// <summary>
        /// Maps one stored row to a new business object; the object is detached, so edits to it
        /// reach the table only through Save.
        /// </summary>
        private static QUARENEX.Business.UserData Map (QUARENEX.Models.DB.UserData record)
        {
            return new QUARENEX.Business.UserData(){
                UserId = record.UserId,
                Name = record.Name,
                Gender = record.Gender,
                DinerLevel = record.DinerLevel,
                InventoryLevel = record.InventoryLevel,
                UserCoin = record.UserCoin,
                UserGem = record.UserGem,
                UserCash = record.UserCash,
                UserMagicPowder = record.UserMagicPowder,
                UserEventPoint = record.UserEventPoint,
                ServerEventId = record.ServerEventId,
                EventPackEventId = record.EventPackEventId,
                EventPackRemainTime = record.EventPackRemainTime,
                DailyBonusLastCollectDay = record.DailyBonusLastCollectDay,
                DailyBonusCooldownTime = record.DailyBonusCooldownTime,
                HasDailyBonus = record.HasDailyBonus,
                HasFBReward = record.HasFBReward,
                HasServerMail = record.HasServerMail,
                HasUserRefund = record.HasUserRefund,
                HasCompletedEventQuest = record.HasCompletedEventQuest,
                ShopBuyRefreshRemainTime = record.ShopBuyRefreshRemainTime,
                ShowShopRefreshed = record.ShowShopRefreshed,
                VideoRetryRecoverTime = record.VideoRetryRecoverTime,
                CurrentNpcId = record.CurrentNpcId,
                NpcAppearRemainTime = record.NpcAppearRemainTime,
                ShowDinerLevelUp = record.ShowDinerLevelUp,
                ShowRateUsPanel = record.ShowRateUsPanel,
                };
        }

        /// <summary>
        /// Builds a new row from the item for Insert or Update; a field left out here would go to
        /// the connection with the row type's default on every Save.
        /// </summary>
        private static QUARENEX.Models.DB.UserData MapToRecord (QUARENEX.Business.UserData item)
        {
            return new QUARENEX.Models.DB.UserData(){
                UserId = item.UserId,
                Name = item.Name,
                Gender = item.Gender,
                DinerLevel = item.DinerLevel,
                InventoryLevel = item.InventoryLevel,
                UserCoin = item.UserCoin,
                UserGem = item.UserGem,
                UserCash = item.UserCash,
                UserMagicPowder = item.UserMagicPowder,
                UserEventPoint = item.UserEventPoint,
                ServerEventId = item.ServerEventId,
                EventPackEventId = item.EventPackEventId,
                EventPackRemainTime = item.EventPackRemainTime,
                DailyBonusLastCollectDay = item.DailyBonusLastCollectDay,
                DailyBonusCooldownTime = item.DailyBonusCooldownTime,
                HasDailyBonus = item.HasDailyBonus,
                HasFBReward = item.HasFBReward,
                HasServerMail = item.HasServerMail,
                HasUserRefund = item.HasUserRefund,
                HasCompletedEventQuest = item.HasCompletedEventQuest,
                ShopBuyRefreshRemainTime = item.ShopBuyRefreshRemainTime,
                ShowShopRefreshed = item.ShowShopRefreshed,
                VideoRetryRecoverTime = item.VideoRetryRecoverTime,
                CurrentNpcId = item.CurrentNpcId,
                NpcAppearRemainTime = item.NpcAppearRemainTime,
                ShowDinerLevelUp = item.ShowDinerLevelUp,
                ShowRateUsPanel = item.ShowRateUsPanel,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserData> GetAll()
        {
            // An empty table yields an empty sequence rather than null.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserData>().ToList().Select(Map);
        }

        /// <summary>
        /// Inserts the item as a new row and then sets the item's own UserId, so the caller can
        /// pass the same object to Save later.
        /// </summary>
        public static void Create(QUARENEX.Business.UserData item)
        {
            // The mapped row is kept in a local because the id is read from this same instance
            // after Insert; calling MapToRecord again would give an object without it.
            var record = MapToRecord(item);
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(record);
            // the auto-increment id is known only after the insert
            item.UserId = record.UserId;
        }

        public static void Save(QUARENEX.Business.UserData item)
        {
            // Save sends whatever UserId the item holds, so an item neither passed through Create
            // nor produced by GetAll carries only the UserId its creator gave it.
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
