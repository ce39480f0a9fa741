/*
 * Declares a panel that adds nothing to BasePanelView's own behaviour.
 */
namespace QUARENEX.Views
{
    public class FBSavePanelView : BasePanelView
    {
    }
}
