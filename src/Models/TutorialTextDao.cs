/*
 * Loads every tutorial text row, with its tutorial name, NPC id and seven language strings, and
 * returns each as a business object through the shared connection.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class TutorialTextDao
    {
        private static QUARENEX.Business.TutorialText Map (QUARENEX.Models.DB.TutorialText record)
        {
            return new QUARENEX.Business.TutorialText(){
                TutorialTextId = record.TutorialTextId,
                TutorialName = record.TutorialName,
                NpcId = record.NpcId,
                TextEN = record.TextEN,
                TextZHTW = record.TextZHTW,
                TextZHCN = record.TextZHCN,
                TextJP = record.TextJP,
                TextKR = record.TextKR,
                TextFR = record.TextFR,
                TextTH = record.TextTH,
                };
        }

        public static IEnumerable<QUARENEX.Business.TutorialText> GetAll()
        {
            // ToList reads the whole table at call time, so later table changes are not reflected
            // in a sequence already returned.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.TutorialText>().ToList().Select(Map);
        }
    }
}
