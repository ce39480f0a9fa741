/*
 * A panel whose Init only refreshes its language text.
 */
namespace QUARENEX.Views
{
    public class FBInviteRewardPanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }
    }
}
