/*
 * Row class keyed by FoodQuizConfigId holding one DinerLevel integer.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class FoodQuizConfig
    {
        [PrimaryKey]
        public int FoodQuizConfigId { get; set; }
        public int DinerLevel { get; set; }
    }
}
