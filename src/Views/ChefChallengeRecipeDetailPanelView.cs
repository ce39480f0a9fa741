using UnityEngine.UI;
using QUARENEX.Business;

namespace QUARENEX.Views
{
    /// <summary>
    /// What an event challenge asks for when it names no recipe: its type and the rating needed
    /// (a rating of 0 reads 1, as on the tile).
    /// </summary>
    public class ChefChallengeRecipeDetailPanelView : BasePanelView
    {
        public Text ChallengeTypeText;
        public Text RatingText;

        public void Init(UserEventChallengeRecipe userEventChallengeRecipe)
        {
            var eventChallengeRecipe = userEventChallengeRecipe.EventChallengeRecipe;
            ChallengeTypeText.text = UserService.GetUIText(eventChallengeRecipe.ChefChallengeType + "Text");
            RatingText.text = (eventChallengeRecipe.Rating == 0 ? 1 : eventChallengeRecipe.Rating).ToString();
            RefreshLanguage();
        }
    }
}
