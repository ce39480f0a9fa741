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
    }
}
