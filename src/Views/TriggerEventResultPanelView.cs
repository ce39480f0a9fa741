/*
 * A panel whose collect button plays the general button sound and then closes the panel.
 */
namespace QUARENEX.Views
{
    public class TriggerEventResultPanelView : BasePanelView
    {
        public void OnCollectButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }
    }
}
