using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Reward
        [Preload]
        public List<Reward> RewardList {
            get{
                if (_RewardList == null)
                    _RewardList = RewardDao.GetAll().OrderBy(x=>x.RewardId).ToList();

                return _RewardList;
            }
        }
        private List<Reward> _RewardList;

        public List<Reward> GetRewardList(int rewardGroup)
        {
            return RewardList.Where(x=>x.RewardGroup == rewardGroup).ToList();
        }

        /// <summary>
        /// Grants every reward of the group by its type; a Buff adds RewardAmount seconds to the
        /// buff's remaining time. markNew flags the customizations and tools it unlocks as new (the
        /// HUD notices); the gem packs of NotEnoughGemElementView pass false, showing their reward
        /// in EarnPanelView themselves.
        /// </summary>
        public void EarnRewardGroup(int rewardGroup, bool markNew = true)
        {
            foreach (Reward reward in GetRewardList(rewardGroup))
            {
                switch (reward.RewardType)
                {
                    case "Ingredient":
                        EarnIngredient(reward.RewardReferenceId, reward.RewardAmount);
                        break;
                    case "Customization":
                        UnlockUserCustomization(GetUserCustomization(reward.RewardReferenceId), markNew);
                        break;
                    case "Tool":
                        UnlockUserTool(GetUserTool(reward.RewardReferenceId), markNew);
                        break;
                    case "Buff":
                        UserBuff userBuff = GetUserBuff(reward.RewardReferenceId);
                        userBuff.RemainTime += reward.RewardAmount;
                        UserBuffDao.Save(userBuff);
                        break;
                    default:
                        EarnCurrency(reward.RewardType, reward.RewardAmount);
                        break;
                }
            }
        }
        #endregion
    }
}
