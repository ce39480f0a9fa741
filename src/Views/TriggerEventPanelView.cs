/*
 * Fills a panel's texts for one trigger event and, on confirm, leads to the Kitchen scene. Init
 * looks up five texts (title, bubble, description, yes and no) from UserService by the event's id
 * and a text type, then calls RefreshLanguage. The confirm handler plays the general button sound
 * and hands the panel's own Close to ShowSwitchSceneOverlay along with the scene name.
 */
using QUARENEX.Business;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class TriggerEventPanelView : BasePanelView
    {
        public Button ConfirmButton;
        public Text TitleText;
        public Text BubbleText;
        public Text DescriptionText;
        public Text YesText;
        public Text NoText;

        public void Init(TriggerEvent triggerEvent)
        {
            var id = triggerEvent.TriggerEventId;
            TitleText.text = UserService.GetTriggerEventText(id, TriggerEventTextType.TitleText);
            BubbleText.text = UserService.GetTriggerEventText(id, TriggerEventTextType.IntroBubbleText);
            DescriptionText.text = UserService.GetTriggerEventText(id, TriggerEventTextType.IntroDescriptionText);
            YesText.text = UserService.GetTriggerEventText(id, TriggerEventTextType.IntroYesText);
            NoText.text = UserService.GetTriggerEventText(id, TriggerEventTextType.IntroNoText);
            RefreshLanguage();
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.GameOverlayView.ShowSwitchSceneOverlay(Close, "Kitchen", false);
        }
    }
}
