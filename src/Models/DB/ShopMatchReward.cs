/*
 * Row class keyed by ShopMatchRewardId; ShopMatchId is a plain column, so one match can have many
 * reward rows.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class ShopMatchReward
    {
        [PrimaryKey]
        public int ShopMatchRewardId { get; set; }
        public int ShopMatchId { get; set; }
        public string MatchRewardType { get; set; }
        public int Rarity { get; set; }
    }
}
