/*
 * Declares a panel with no members of its own.
 */
namespace QUARENEX.Views
{
    public class RecipeProgressPanelView : BasePanelView
    {
    }
}
