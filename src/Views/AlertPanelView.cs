using UnityEngine.UI;

namespace QUARENEX.Views
{
    /// <summary>
    /// Shows the message it is given; the close button closes it.
    /// </summary>
    public class AlertPanelView : BasePanelView
    {
        public Text MessageText;

        public void Init(string message)
        {
            MessageText.text = message;
            RefreshLanguage();
        }
    }
}
