/*
 * Tells the player that storage is full; confirming moves from the shop to the ingredient panel
 * behind a fast blackout.
 */
using Melsatra;
namespace QUARENEX.Views
{
    public class IngredientFullPanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            // The panel swap runs inside the overlay callback, so the shop closes and the
            // ingredient panel shows while the screen is dark; Show is called before Init.
            ViewManager.GameOverlayView.ShowFastBlackOutOverlay(() =>
            {
                ViewManager.ShopPanelView.Close();
                Close();
                ViewManager.HUDView.ToggleMenu("None", true);
                ViewManager.IngredientPanelView.Show(true);
                ViewManager.IngredientPanelView.Init();
            });
        }
    }
}
