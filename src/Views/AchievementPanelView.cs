/*
 * Empty panel type; all of its behaviour comes from BasePanelView.
 */
namespace QUARENEX.Views
{
    public class AchievementPanelView : BasePanelView
    {
    }
}
