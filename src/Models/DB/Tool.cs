/*
 * Row class keyed by ToolId holding ToolType, Rarity, Order, unlock columns, GachaTime, a skill
 * type with float amount, AnimatorName, Icon and four SFX strings.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class Tool
    {
        [PrimaryKey]
        public int ToolId { get; set; }
        public string ToolType { get; set; }
        public int Rarity { get; set; }
        public int Order { get; set; }
        public int UnlockDinerLevel { get; set; }
        /// <summary>
        /// UnlockType, UnlockRequireAmount and UnlockReferenceId are separate columns; the schema
        /// ties neither the amount nor the reference to any particular type.
        /// </summary>
        public string UnlockType { get; set; }
        public int UnlockRequireAmount { get; set; }
        public int UnlockReferenceId { get; set; }
        public int GachaTime { get; set; }
        public string ToolSkillType { get; set; }
        public float ToolSkillAmount { get; set; }
        public string AnimatorName { get; set; }
        public string Icon { get; set; }
        public string SFXCook { get; set; }
        public string SFXRush { get; set; }
        public string SFXReady { get; set; }
        public string SFXCollect { get; set; }
    }
}
