/*
 * A notice panel with a single confirm button that plays the click sound and closes it.
 */
using Melsatra;
namespace QUARENEX.Views
{
    public class NoAdsPanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }
    }
}
