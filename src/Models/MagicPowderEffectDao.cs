using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class MagicPowderEffectDao
    {
        private static QUARENEX.Business.MagicPowderEffect Map (QUARENEX.Models.DB.MagicPowderEffect record)
        {
            return new QUARENEX.Business.MagicPowderEffect(){
                MagicPowderEffectId = record.MagicPowderEffectId,
                EffectType = record.EffectType,
                Amount = record.Amount,
                Icon = record.Icon,
                Weight = record.Weight,
                };
        }

        public static IEnumerable<QUARENEX.Business.MagicPowderEffect> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.MagicPowderEffect>().ToList().Select(Map);
        }
    }
}
