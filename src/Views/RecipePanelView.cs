/*
 * A panel whose back button does exactly what its close button does.
 */
namespace QUARENEX.Views
{
    public class RecipePanelView : BasePanelView
    {
        public void OnBackButtonClick()
        {
            OnCloseButtonClick();
        }
    }
}
