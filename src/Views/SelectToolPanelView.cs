/*
 * A panel type adding nothing to BasePanelView.
 */
namespace QUARENEX.Views
{
    public class SelectToolPanelView : BasePanelView
    {
    }
}
