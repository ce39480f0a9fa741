/*
 * Row class keyed by the TutorialName string, holding an ActionType and an Order.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserTutorial
    {
        [PrimaryKey]
        public string TutorialName { get; set; }
        public string ActionType { get; set; }
        public int Order { get; set; }
    }
}
