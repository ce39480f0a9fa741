/*
 * Panel holding a reference to its close button; its behaviour is otherwise inherited.
 */
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class CloudActionPanelView : BasePanelView
    {
        public Button CloseButton;
    }
}
