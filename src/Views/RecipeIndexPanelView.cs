using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class RecipeIndexPanelView : BasePanelView
    {
        public LayoutGroup EventElementGrid;

        public void Init()
        {
            EventElementGrid.gameObject.SetActive(false);
            RefreshLanguage();
        }

        /// <summary>
        /// Leaves the event recipe list for the main list.
        /// </summary>
        public void OnBackButtonClick()
        {
            SoundManager.PlayButtonClose();
            EventElementGrid.gameObject.SetActive(false);
        }
    }
}
