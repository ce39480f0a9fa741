/*
 * A panel whose Init only refreshes its language text.
 */
namespace QUARENEX.Views
{
    public class ServerMailPanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }
    }
}
