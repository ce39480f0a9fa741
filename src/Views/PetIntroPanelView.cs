/*
 * A panel type with no members beyond BasePanelView.
 */
namespace QUARENEX.Views
{
    public class PetIntroPanelView : BasePanelView
    {
    }
}
