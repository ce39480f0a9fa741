/*
 * A panel type that adds no members to BasePanelView and uses its base behaviour unchanged.
 */
namespace QUARENEX.Views
{
    public class ToolPanelView : BasePanelView
    {
    }
}
