/*
 * Declares a panel that adds nothing of its own to BasePanelView.
 */
namespace QUARENEX.Views
{
    public class PlayerCustomizationPanelView : BasePanelView
    {
    }
}
