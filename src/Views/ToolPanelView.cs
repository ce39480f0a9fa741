namespace QUARENEX.Views
{
    public class ToolPanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }
    }
}
