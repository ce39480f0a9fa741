/*
 * Row class keyed by its own id; TriggerEventId is a plain column, so one event may own several
 * scene rows.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class TriggerEventScene
    {
        [PrimaryKey]
        public int TriggerEventSceneId { get; set; }
        public int TriggerEventId { get; set; }
        public string SceneType { get; set; }
        public string MapType { get; set; }
        public string SceneItem { get; set; }
    }
}
