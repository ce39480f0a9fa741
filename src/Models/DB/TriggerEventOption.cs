using SQLite;

namespace QUARENEX.Models.DB
{
    public class TriggerEventOption
    {
        [PrimaryKey]
        public int TriggerEventOptionId { get; set; }
        public int TriggerEventId { get; set; }
        public float Weight { get; set; }
        public string OptionType { get; set; }
        public string OutputType { get; set; }
        public int OutputReferenceId { get; set; }
        public int OutputRating { get; set; }
        public float OutputAmount { get; set; }
        public string Icon { get; set; }
    }
}
