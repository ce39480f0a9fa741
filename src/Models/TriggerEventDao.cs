/*
 * Reads all trigger event rows and maps each to a business object with its diner level range,
 * event type, NPC id, input type and amount, and reward trigger count.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class TriggerEventDao
    {
        /// <summary>
        /// StartDinerLevel and EndDinerLevel are copied exactly as stored; nothing here compares
        /// them.
        /// </summary>
        private static QUARENEX.Business.TriggerEvent Map (QUARENEX.Models.DB.TriggerEvent record)
        {
            return new QUARENEX.Business.TriggerEvent(){
                TriggerEventId = record.TriggerEventId,
                StartDinerLevel = record.StartDinerLevel,
                EndDinerLevel = record.EndDinerLevel,
                TriggerEventType = record.TriggerEventType,
                NpcId = record.NpcId,
                InputType = record.InputType,
                InputAmount = record.InputAmount,
                RewardTriggerCount = record.RewardTriggerCount,
                };
        }

        public static IEnumerable<QUARENEX.Business.TriggerEvent> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.TriggerEvent>().ToList().Select(Map);
        }
    }
}
