/*
 * A panel type with no members of its own; all of its behaviour comes from BasePanelView.
 */
namespace QUARENEX.Views
{
    public class StarterPackPanelView : BasePanelView
    {
    }
}
