/*
 * A panel type that adds no members to BasePanelView.
 */
namespace QUARENEX.Views
{
    public class RateUsPanelView : BasePanelView
    {
    }
}
