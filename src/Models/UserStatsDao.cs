/*
 * Persists the player's statistics row. It holds counters (quiz wins, magic powder uses, cooks,
 * shiny cooks, dish levels, invite overlays and accepts), flags for cheat use and for the share
 * and rating buttons, and the cached event id, level and level start time. Map and MapToRecord
 * copy all fifteen fields one for one, and GetAll loads every row. Create inserts a new row and
 * hands the generated UserStatsId back to the caller's object, so records later built by Save
 * carry it.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserStatsDao
    {
        private static QUARENEX.Business.UserStats Map (QUARENEX.Models.DB.UserStats record)
        {
            // The field list here and the one in MapToRecord must stay in step. A field missing
            // from either side comes back as its default after a load and a save, and that default
            // is then written over the stored value.
            return new QUARENEX.Business.UserStats(){
                UserStatsId = record.UserStatsId,
                UsedCheat = record.UsedCheat,
                WinFoodQuizCount = record.WinFoodQuizCount,
                UseMagicPowderCount = record.UseMagicPowderCount,
                CookCount = record.CookCount,
                ShinyCookCount = record.ShinyCookCount,
                LevelDishCount = record.LevelDishCount,
                FacebookButtonShown = record.FacebookButtonShown,
                FacebookShared = record.FacebookShared,
                FBInviteOverlayCount = record.FBInviteOverlayCount,
                FBInviteAcceptCount = record.FBInviteAcceptCount,
                HighRatingButtonClicked = record.HighRatingButtonClicked,
                CacheEventId = record.CacheEventId,
                CacheEventLevel = record.CacheEventLevel,
                CacheEventLevelStartTime = record.CacheEventLevelStartTime,
                };
        }

        private static QUARENEX.Models.DB.UserStats MapToRecord (QUARENEX.Business.UserStats item)
        {
            return new QUARENEX.Models.DB.UserStats(){
                UserStatsId = item.UserStatsId,
                UsedCheat = item.UsedCheat,
                WinFoodQuizCount = item.WinFoodQuizCount,
                UseMagicPowderCount = item.UseMagicPowderCount,
                CookCount = item.CookCount,
                ShinyCookCount = item.ShinyCookCount,
                LevelDishCount = item.LevelDishCount,
                FacebookButtonShown = item.FacebookButtonShown,
                FacebookShared = item.FacebookShared,
                FBInviteOverlayCount = item.FBInviteOverlayCount,
                FBInviteAcceptCount = item.FBInviteAcceptCount,
                HighRatingButtonClicked = item.HighRatingButtonClicked,
                CacheEventId = item.CacheEventId,
                CacheEventLevel = item.CacheEventLevel,
                CacheEventLevelStartTime = item.CacheEventLevelStartTime,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserStats> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserStats>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserStats item)
        {
            var record = MapToRecord(item);
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(record);
            // the auto-increment id is known only after the insert
            item.UserStatsId = record.UserStatsId;
        }

        public static void Save(QUARENEX.Business.UserStats item)
        {
            // The whole row is written from the item, so every counter is stored as the item holds
            // it, and a stale copy saved later overwrites newer counts.
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
