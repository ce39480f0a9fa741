/*
 * Row class for per-user state: name, gender, levels, currency balances, event and daily-bonus
 * fields, notice flags, countdown values, NPC state and popup flags, all in one row type.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserData
    {
        /// <summary>
        /// With AutoIncrement, sqlite-net leaves UserId out of the insert, lets SQLite assign it
        /// and writes the new id back to the property.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int UserId { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public int DinerLevel { get; set; }
        public int InventoryLevel { get; set; }
        /// <summary>
        /// The four balances from UserCoin to UserMagicPowder are 32-bit ints, so each tops out at
        /// 2,147,483,647.
        /// </summary>
        public int UserCoin { get; set; }
        public int UserGem { get; set; }
        public int UserCash { get; set; }
        public int UserMagicPowder { get; set; }
        public int UserEventPoint { get; set; }
        public int ServerEventId { get; set; }
        public int EventPackEventId { get; set; }
        public int EventPackRemainTime { get; set; }
        public int DailyBonusLastCollectDay { get; set; }
        public int DailyBonusCooldownTime { get; set; }
        public bool HasDailyBonus { get; set; }
        public bool HasFBReward { get; set; }
        public bool HasServerMail { get; set; }
        public bool HasUserRefund { get; set; }
        public bool HasCompletedEventQuest { get; set; }
        public int ShopBuyRefreshRemainTime { get; set; }
        public bool ShowShopRefreshed { get; set; }
        public int VideoRetryRecoverTime { get; set; }
        public int CurrentNpcId { get; set; }
        public int NpcAppearRemainTime { get; set; }
        public bool ShowDinerLevelUp { get; set; }
        public bool ShowRateUsPanel { get; set; }
    }
}
