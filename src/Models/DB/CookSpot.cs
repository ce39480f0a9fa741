using SQLite;

namespace QUARENEX.Models.DB
{
    public class CookSpot
    {
        [PrimaryKey]
        public int Spot { get; set; }
        public int UnlockDinerLevel { get; set; }
    }
}
