using SQLite;

namespace QUARENEX.Models.DB
{
    public class Booster
    {
        [PrimaryKey]
        public int BoosterId { get; set; }
        public int RewardGroup { get; set; }
    }
}
