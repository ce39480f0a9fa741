using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class FoodQuizPanelView : BasePanelView
    {
        public Text QuestionText;

        /// <summary>
        /// The question is the OtherText row of type "FoodQuizQuestion" for this quiz id.
        /// </summary>
        public void Init(int foodQuizId)
        {
            QuestionText.text = UserService.GetOtherText("FoodQuizQuestion", foodQuizId);
            RefreshLanguage();
        }
    }
}
