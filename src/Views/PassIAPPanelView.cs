/*
 * Lists pass products in a panel and lets the player restore purchases. Init builds one
 * PassIAPElementView for each SKU in a fixed list, but only on its first call. The restore button
 * asks IAPService to restore and reports success or failure in the alert panel.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Melsatra;

using DG.Tweening;

using QUARENEX.Services;



namespace QUARENEX.Views
{
	public class PassIAPPanelView : BasePanelView
	{
		public LayoutGroup ElementGrid;
		public GameObject ElementPrefab;

		/// <summary>
		/// Set on the first Init so reopening the panel does not add a second set of elements to
		/// the grid.
		/// </summary>
		private bool _inited = false;

		/// <summary>
		/// Elements are created in this order, so it is also the order in which they appear in the
		/// grid.
		/// </summary>
		List<string> _skuList = new List<string>() { 
			"quarenex_event_pack_1455", "quarenex_event_pack_1456", "quarenex_event_pack_1457", 
			"quarenex_event_pack_1555", "quarenex_event_pack_1556", "quarenex_event_pack_1557", 
			"quarenex_event_pack_1655", "quarenex_event_pack_1656", "quarenex_event_pack_1657", 
			"quarenex_event_pack_1755", "quarenex_event_pack_1756", "quarenex_event_pack_1757",
			"quarenex_event_pack_1855", "quarenex_event_pack_1856", "quarenex_event_pack_1857",
			"quarenex_event_pack_1955", "quarenex_event_pack_1956", "quarenex_event_pack_1957",
			"quarenex_event_pack_2055", "quarenex_event_pack_2056", "quarenex_event_pack_2057",
			"quarenex_event_pack_2155", "quarenex_event_pack_2156", "quarenex_event_pack_2157",
			"quarenex_event_pack_2255", "quarenex_event_pack_2256", "quarenex_event_pack_2257",
			"quarenex_event_pack_2355", "quarenex_event_pack_2356", "quarenex_event_pack_2357",
			"quarenex_event_pack_2455", "quarenex_event_pack_2456", "quarenex_event_pack_2457",
			"quarenex_event_pack_2555", "quarenex_event_pack_2556", "quarenex_event_pack_2557",
			"quarenex_event_pack_2655", "quarenex_event_pack_2656", "quarenex_event_pack_2657",
			"quarenex_event_pack_2755", "quarenex_event_pack_2756", "quarenex_event_pack_2757",
			"quarenex_event_pack_2855", "quarenex_event_pack_2856", "quarenex_event_pack_2857",
			"quarenex_event_pack_2955", "quarenex_event_pack_2956", "quarenex_event_pack_2957",
			"quarenex_event_pack_3055", "quarenex_event_pack_3056", "quarenex_event_pack_3057",
			"quarenex_event_pack_3155", "quarenex_event_pack_3156", "quarenex_event_pack_3157"
			};

		public void Init() {

			if (!_inited) {
				_inited = true;
				foreach (var sku in _skuList) {
					CreateElementView(sku);
				}
			}
		}

		public PassIAPElementView CreateElementView(string sku) {
			// Instantiating under the grid's transform lets the LayoutGroup position each new
			// element; it is initialised right away with its SKU.
			var elementGameObject = Instantiate(ElementPrefab, ElementGrid.transform);

			var elementView = elementGameObject.GetComponent<PassIAPElementView>();
			elementView.Init(sku);

			return elementView;
		}

		public void OnRestoreButtonClick() {
			SoundManager.PlayButtonGeneral();

			var iapService = SC.Resolve<IAPService>();
			// Both outcomes open the alert panel and differ only in the UI text key they show.
			iapService.Restore((success) => {
				if (success) {
					ViewManager.AlertPanelView.Show(true);
					ViewManager.AlertPanelView.Init(UserService.GetUIText("RestoreSuccessText"));
				}
				else {
					ViewManager.AlertPanelView.Show(true);
					ViewManager.AlertPanelView.Init(UserService.GetUIText("RestoreFailText"));
				}
			});
		}
	}
}
