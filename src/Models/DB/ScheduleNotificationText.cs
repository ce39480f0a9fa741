/*
 * Row class keyed by ScheduleNotificationTextId; ScheduleNotificationType is a plain string
 * column, so the schema permits several rows per type, each with seven Text-prefixed strings.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class ScheduleNotificationText
    {
        [PrimaryKey]
        public int ScheduleNotificationTextId { get; set; }
        public string ScheduleNotificationType { get; set; }
        public string TextEN { get; set; }
        public string TextZHTW { get; set; }
        public string TextZHCN { get; set; }
        public string TextJP { get; set; }
        public string TextKR { get; set; }
        public string TextFR { get; set; }
        public string TextTH { get; set; }
    }
}
