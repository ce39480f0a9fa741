using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserCookSpot
    {
        [PrimaryKey]
        public int Spot { get; set; }
        public int ToolId { get; set; }
        public int Ingredient1Id { get; set; }
        public int Ingredient2Id { get; set; }
        public string ActionType { get; set; }
        public int RemainTime { get; set; }
        public bool WithMagicPowder { get; set; }
        public int RushGem { get; set; }
    }
}
