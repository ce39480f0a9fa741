using System.Collections;
using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Covers the kitchen for a moment after the challenge recipes are done, then opens the chef
    /// challenge panel.
    /// </summary>
    public class ChefChallengeTransitionOverlayView : BasePanelView
    {
        public void Init()
        {
            ViewManager.HUDView.UpdateChefChallengeProgress();
            RefreshLanguage();
            StartCoroutine(TransitionAnimation());
        }

        private IEnumerator TransitionAnimation()
        {
            yield return new WaitForSecondsRealtime(2f);
            Close();
            ViewManager.ChefChallengePanelView.Show();
            ViewManager.ChefChallengePanelView.Init(null);
        }
    }
}
