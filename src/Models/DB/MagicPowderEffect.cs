using SQLite;

namespace QUARENEX.Models.DB
{
    public class MagicPowderEffect
    {
        [PrimaryKey]
        public int MagicPowderEffectId { get; set; }
        public string EffectType { get; set; }
        public float Amount { get; set; }
        public string Icon { get; set; }
        public float Weight { get; set; }
    }
}
