/*
 * Bubble panel whose continue button plays the general click and closes it.
 */
namespace QUARENEX.Views
{
    public class ChefChallengeBubbleView : BasePanelView
    {
        public void OnContinueButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }
    }
}
