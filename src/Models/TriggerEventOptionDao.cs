using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class TriggerEventOptionDao
    {
        private static QUARENEX.Business.TriggerEventOption Map (QUARENEX.Models.DB.TriggerEventOption record)
        {
            return new QUARENEX.Business.TriggerEventOption(){
                TriggerEventOptionId = record.TriggerEventOptionId,
                TriggerEventId = record.TriggerEventId,
                Weight = record.Weight,
                OptionType = record.OptionType,
                OutputType = record.OutputType,
                OutputReferenceId = record.OutputReferenceId,
                OutputRating = record.OutputRating,
                OutputAmount = record.OutputAmount,
                Icon = record.Icon,
                };
        }

        public static IEnumerable<QUARENEX.Business.TriggerEventOption> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.TriggerEventOption>().ToList().Select(Map);
        }
    }
}
