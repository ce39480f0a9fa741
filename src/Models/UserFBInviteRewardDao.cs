/*
 * Stores the per-user state of each invite reward: GetAll converts rows to business objects, and
 * Create and Save send a row rebuilt from the item's reward id and invite state.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserFBInviteRewardDao
    {
        private static QUARENEX.Business.UserFBInviteReward Map (QUARENEX.Models.DB.UserFBInviteReward record)
        {
            return new QUARENEX.Business.UserFBInviteReward(){
                FBInviteRewardId = record.FBInviteRewardId,
                InviteState = record.InviteState,
                };
        }

        /// <summary>
        /// Only the reward id and invite state travel; the required count sits on the config type
        /// read by FBInviteRewardDao.
        /// </summary>
        private static QUARENEX.Models.DB.UserFBInviteReward MapToRecord (QUARENEX.Business.UserFBInviteReward item)
        {
            return new QUARENEX.Models.DB.UserFBInviteReward(){
                FBInviteRewardId = item.FBInviteRewardId,
                InviteState = item.InviteState,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserFBInviteReward> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserFBInviteReward>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserFBInviteReward item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        /// <summary>
        /// Save takes effect only for values set on the item before the call.
        /// </summary>
        public static void Save(QUARENEX.Business.UserFBInviteReward item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
