/*
 * Shows or hides a progress marker. Init toggles the whole element and always resets the marker to
 * not earned.
 */
using UnityEngine;

namespace QUARENEX.Views {
    public class ShopGachaProgressView : BaseElementView {
        public GameObject Progress;

        public void Init(bool show) {
            gameObject.SetActive(show);
            UpdateProgress(false);
        }

        public void UpdateProgress(bool earned) {
            Progress.SetActive(earned);
        }
    }
}
