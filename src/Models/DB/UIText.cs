/*
 * Row class keyed by UITextId; UITextName is not a key, so the schema does not stop two rows
 * sharing a name.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UIText
    {
        [PrimaryKey]
        public int UITextId { get; set; }
        public string UITextName { get; set; }
        public string TextEN { get; set; }
        public string TextZHTW { get; set; }
        public string TextZHCN { get; set; }
        public string TextJP { get; set; }
        public string TextKR { get; set; }
        public string TextFR { get; set; }
        public string TextTH { get; set; }
    }
}
