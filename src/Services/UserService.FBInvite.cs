/*
 * Caches the invite reward tiers and the player's state row for each tier. It creates a state 0
 * row for every tier the save lacks and moves tiers to claimable once the invite count reaches
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region UserFBInviteReward
        [Preload]
        public List<FBInviteReward> FBInviteRewardList {
            get{
                if (_FBInviteRewardList == null)
                    _FBInviteRewardList = FBInviteRewardDao.GetAll().ToList();

                return _FBInviteRewardList;
            }
        }
        private List<FBInviteReward> _FBInviteRewardList;

        /// <summary>
        /// InviteState: 0 not reached, 1 claimable, 2 claimed.
        /// </summary>
        [Preload]
        public Dictionary<int, UserFBInviteReward> UserFBInviteRewardDict {
            get{
                if (_UserFBInviteRewardDict == null)
                {
                    // Keyed by FBInviteRewardId; each row is linked to its tier, or to null when
                    // the id matches no tier.
                    _UserFBInviteRewardDict = UserFBInviteRewardDao.GetAll().ToDictionary(x=>x.FBInviteRewardId);
                    foreach (UserFBInviteReward userFBInviteReward in _UserFBInviteRewardDict.Values)
                    {
                        userFBInviteReward.FBInviteReward = FBInviteRewardList.FirstOrDefault(x=>x.FBInviteRewardId == userFBInviteReward.FBInviteRewardId);
                    }
                }

                return _UserFBInviteRewardDict;
            }
        }
        private Dictionary<int, UserFBInviteReward> _UserFBInviteRewardDict;

        public void InitUserFBInviteReward()
        {
            foreach (FBInviteReward fbInviteReward in FBInviteRewardList)
            {
                if (!UserFBInviteRewardDict.ContainsKey(fbInviteReward.FBInviteRewardId))
                {
                    UserFBInviteReward userFBInviteReward = new UserFBInviteReward
                    {
                        FBInviteRewardId = fbInviteReward.FBInviteRewardId,
                        InviteState = 0,
                        FBInviteReward = fbInviteReward,
                    };
                    UserFBInviteRewardDao.Create(userFBInviteReward);
                    // New rows go into both the table and the cached dictionary, so later reads
                    // see them without a reload.
                    UserFBInviteRewardDict.Add(fbInviteReward.FBInviteRewardId, userFBInviteReward);
                }
            }
        }

        /// <summary>
        /// Tiers whose RequireCount the accepted invites reach become claimable and set HasFBReward.
        /// </summary>
        public void CheckUpdateFBInviteReward(int inviteCount)
        {
            // Only state 0 rows move, so claimable or claimed tiers are never set back. Example:
            // tiers needing 1, 5 and 10 invites with 6 invites make the first two claimable.
            foreach (UserFBInviteReward userFBInviteReward in UserFBInviteRewardDict.Values.Where(x=>x.InviteState == 0 && x.FBInviteReward.RequireCount <= inviteCount))
            {
                userFBInviteReward.InviteState = 1;
                UserFBInviteRewardDao.Save(userFBInviteReward);
                // HasFBReward is only raised here, never cleared.
                UserData.HasFBReward = true;
            }
            // Saved on every call, even when no tier changed.
            UserDataDao.Save(UserData);
        }
        #endregion
    }
}
