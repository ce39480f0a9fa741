using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QUARENEX.Business;

namespace QUARENEX.Views
{
    /// <summary>
    /// The chef challenge: how many challenge recipes are done, and the complete button once all
    /// of them are, which levels the diner up and shows the challenge reward.
    /// </summary>
    public class ChefChallengePanelView : BasePanelView
    {
        public Text ProgressText;
        public GameObject CompleteContainer;
        public Button CompleteButton;
        public GameObject ChallengeRewardContainer;

        /// <summary>
        /// completedRecipe is the challenge recipe just completed, or null when the panel opens
        /// on its own.
        /// </summary>
        public void Init(UserChefChallengeRecipe completedRecipe)
        {
            var challengeList = UserService.UserChefChallengeRecipeList.Where(x => x.ChefChallengeRecipe != null).ToList();
            ProgressText.text = challengeList.Count(x => x.Completed) + "/" + challengeList.Count;
            CompleteContainer.SetActive(UserService.CanCompleteChefChallenge());
            ChallengeRewardContainer.SetActive(false);
            RefreshLanguage();
        }

        public void OnCompleteButtonClick()
        {
            SoundManager.PlayButtonCollect();
            UserService.DinerLevelUp();
            ViewManager.HUDView.UpdateChefChallengeProgress();
            CompleteContainer.SetActive(false);
            ChallengeRewardContainer.SetActive(true);
        }

        public void OnCloseChallengeRewardButtonClick()
        {
            SoundManager.PlayButtonClose();
            ChallengeRewardContainer.SetActive(false);
        }
    }
}
