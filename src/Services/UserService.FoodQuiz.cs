using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region FoodQuiz
        [Preload]
        public List<FoodQuizConfig> FoodQuizConfigList {
            get{
                if (_FoodQuizConfigList == null)
                    _FoodQuizConfigList = FoodQuizConfigDao.GetAll().ToList();

                return _FoodQuizConfigList;
            }
        }
        private List<FoodQuizConfig> _FoodQuizConfigList;

        /// <summary>
        /// The current NPC is there now (its appear time is over) and the diner level has a
        /// FoodQuizConfig row.
        /// </summary>
        public bool CanStartFoodQuiz()
        {
            return UserData.CurrentNpc != null && UserData.NpcAppearRemainTime == 0 && FoodQuizConfigList.Any(x=>x.DinerLevel == UserData.DinerLevel);
        }
        #endregion
    }
}
