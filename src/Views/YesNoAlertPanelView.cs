/*
 * A panel type that declares no members beyond those of BasePanelView.
 */
namespace QUARENEX.Views
{
    public class YesNoAlertPanelView : BasePanelView
    {
    }
}
