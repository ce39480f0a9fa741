/*
 * Shows one purchasable store product in a list. Init looks up the product by SKU and fills its
 * icon, localized name and price; the buy button starts a purchase of that SKU through IAPService.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Melsatra;

using DG.Tweening;

using QUARENEX.Business;
using QUARENEX.Models;
using QUARENEX.Services;
using QUARENEX.Controllers;


namespace QUARENEX.Views
{
	public class PassIAPElementView : BaseElementView
	{
		public Image StoreProductIcon;
		public Text StoreProductNameText;
		public Text StoreProductPriceText;

		StoreProduct _storeProduct;

		public void Init(string sku) {

			UpdateScrollRect();

			// Init assumes the SKU resolves to a product, because every line below reads from
			// _storeProduct.
			_storeProduct = UserService.GetStoreProductBySku(sku);

			StoreProductIcon.sprite = ViewManager.UIAtlas.GetSprite(_storeProduct.Icon);

			StoreProductNameText.text = UserService.GetOtherText("StoreProductName", _storeProduct.StoreProductId);

			var productPrice = UserService.IAPService.GetProductLocalizedString(_storeProduct.Sku);

			// If the store's localized price string is empty, the price falls back to the
			// "USDText" format filled with the product's PurchaseCost.
			StoreProductPriceText.text = productPrice != string.Empty ? productPrice : string.Format(UserService.GetUIText("USDText"), _storeProduct.PurchaseCost);
		}

		public void OnBuyButtonClick() {

			SC.Resolve<IAPService>().Purchase(_storeProduct.Sku);
		}
	}
}
