/*
 * Row class keyed by PlayerSkillId holding a Level and an IsNew flag.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserPlayerSkill
    {
        [PrimaryKey]
        public int PlayerSkillId { get; set; }
        public int Level { get; set; }
        public bool IsNew { get; set; }
    }
}
