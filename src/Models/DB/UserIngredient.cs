/*
 * Row class keyed by IngredientId holding a Quantity and an IsDiscovered flag.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserIngredient
    {
        [PrimaryKey]
        public int IngredientId { get; set; }
        public int Quantity { get; set; }
        public bool IsDiscovered { get; set; }
    }
}
