/*
 * Row class keyed by Level with one NormalGachaEnergy value per level, read by DinerLevelDao.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class DinerLevel
    {
        [PrimaryKey]
        public int Level { get; set; }
        public int NormalGachaEnergy { get; set; }
    }
}
