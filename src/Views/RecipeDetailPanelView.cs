using System.Collections.Generic;
using QUARENEX.Business;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    /// <summary>
    /// Shows a recipe's icon and star rating. It is opened from the recipe list or from a chef or
    /// event challenge, which the last two arguments name (null when not from one).
    /// </summary>
    public class RecipeDetailPanelView : BasePanelView
    {
        public Image RecipeIcon;
        public List<Image> RatingStarList;

        public void Init(UserRecipe userRecipe, bool fromCookbook, UserChefChallengeRecipe userChefChallengeRecipe, UserEventChallengeRecipe userEventChallengeRecipe)
        {
            RecipeIcon.sprite = ViewManager.GetRecipeSprite(userRecipe.Recipe.Icon);
            ViewManager.UpdateStarList(userRecipe.Rating, RatingStarList);
            RefreshLanguage();
        }
    }
}
