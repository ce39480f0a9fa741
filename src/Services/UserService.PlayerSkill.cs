using System.Collections.Generic;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region PlayerSkill
        private Dictionary<int, PlayerSkill> _PlayerSkillDict;
        private List<PlayerSkillLevel> _PlayerSkillLevelList;
        private Dictionary<int, UserPlayerSkill> _UserPlayerSkillDict;

        /// <summary>
        /// Extra steps of a Pattern gacha, set from player skill 1 by UpdateUserPlayerSkill.
        /// </summary>
        public int BonusShopGachaStep { get; set; }

        /// <summary>
        /// Fraction taken off the shop refresh time, set from player skill 3 by UpdateUserPlayerSkill.
        /// </summary>
        public float RefreshTimeBuff { get; set; }
        #endregion

        #region ShopMatch
        private List<ShopMatchReward> _ShopMatchRewardList;
        #endregion

        #region UserFirstOpen
        private Dictionary<string, UserFirstOpen> _UserFirstOpenDict;
        #endregion

        #region UserStats
        private UserStats _UserStats;
        private readonly object _statsLock = new object();
        #endregion

        #region UserStoreProduct
        private List<StoreProduct> _StoreProductList;
        #endregion
    }
}
