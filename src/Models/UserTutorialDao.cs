/*
 * Stores tutorial progress rows, mapping TutorialName, ActionType and Order between the database
 * record and QUARENEX.Business.UserTutorial. GetAll reads every row and maps it lazily. Create
 * inserts one row and Save updates one, each from a record freshly built out of the given item.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserTutorialDao
    {
        private static QUARENEX.Business.UserTutorial Map (QUARENEX.Models.DB.UserTutorial record)
        {
            return new QUARENEX.Business.UserTutorial(){
                TutorialName = record.TutorialName,
                ActionType = record.ActionType,
                Order = record.Order,
                };
        }

        private static QUARENEX.Models.DB.UserTutorial MapToRecord (QUARENEX.Business.UserTutorial item)
        {
            return new QUARENEX.Models.DB.UserTutorial(){
                TutorialName = item.TutorialName,
                ActionType = item.ActionType,
                Order = item.Order,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserTutorial> GetAll()
        {
            // Rows are returned in table order and nothing here sorts by Order, so a caller that
            // needs that order sorts the result itself.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserTutorial>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserTutorial item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserTutorial item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
