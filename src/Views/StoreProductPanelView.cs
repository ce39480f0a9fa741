using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class StoreProductPanelView : BasePanelView
    {
        public Text StoreTypeText;

        /// <summary>
        /// Set while a store purchase is waiting for the store's answer, so no second one starts.
        /// </summary>
        public bool IsPurchasing { get; set; }

        public void Init(string storeType)
        {
            StoreTypeText.text = storeType;
            ViewManager.OnStoreProductPanelShown();
            RefreshLanguage();
        }

        public override void Close()
        {
            base.Close();
            ViewManager.OnStoreProductPanelClosed();
        }
    }
}
