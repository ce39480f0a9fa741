using SQLite;

namespace QUARENEX.Models.DB
{
    public class TriggerEventCharacter
    {
        [PrimaryKey]
        public int TriggerEventCharacterId { get; set; }
        public int TriggerEventId { get; set; }
        public string SceneType { get; set; }
        public string CharacterType { get; set; }
        public int NpcId { get; set; }
        public string AnimationName { get; set; }
        public string Spot { get; set; }
        public string Facing { get; set; }
        public bool MoveIn { get; set; }
    }
}
