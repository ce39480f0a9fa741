/*
 * Row class keyed by PlayerSkillId with an Icon, an UnlockDinerLevel and an integer Order.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class PlayerSkill
    {
        [PrimaryKey]
        public int PlayerSkillId { get; set; }
        public string Icon { get; set; }
        public int UnlockDinerLevel { get; set; }
        public int Order { get; set; }
    }
}
