/*
 * Row class keyed by PlayerSkillLevelId; PlayerSkillId and Level are plain columns beside a float
 * Amount and upgrade currency type and amount.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class PlayerSkillLevel
    {
        [PrimaryKey]
        public int PlayerSkillLevelId { get; set; }
        public int PlayerSkillId { get; set; }
        public int Level { get; set; }
        public float Amount { get; set; }
        public string UpgradeCurrencyType { get; set; }
        public int UpgradeCurrencyAmount { get; set; }
    }
}
