using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class TriggerEventCharacterDao
    {
        private static QUARENEX.Business.TriggerEventCharacter Map (QUARENEX.Models.DB.TriggerEventCharacter record)
        {
            return new QUARENEX.Business.TriggerEventCharacter(){
                TriggerEventCharacterId = record.TriggerEventCharacterId,
                TriggerEventId = record.TriggerEventId,
                SceneType = record.SceneType,
                CharacterType = record.CharacterType,
                NpcId = record.NpcId,
                AnimationName = record.AnimationName,
                Spot = record.Spot,
                Facing = record.Facing,
                MoveIn = record.MoveIn,
                };
        }

        public static IEnumerable<QUARENEX.Business.TriggerEventCharacter> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.TriggerEventCharacter>().ToList().Select(Map);
        }
    }
}
