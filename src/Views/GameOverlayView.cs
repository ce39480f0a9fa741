using System;
using System.Collections;
using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// Layers above every panel: the input blocker and the transition overlay that covers the
    /// screen while panels or maps are swapped.
    /// </summary>
    public class GameOverlayView : BaseUIView
    {
        public GameObject UIBlocker;
        public GameObject TransitionOverlay;

        public void Init()
        {
            UIBlocker.SetActive(false);
            TransitionOverlay.SetActive(false);
            RefreshLanguage();
        }

        public void ShowUIBlocker()
        {
            UIBlocker.SetActive(true);
        }

        public void HideUIBlocker()
        {
            UIBlocker.SetActive(false);
        }

        public void ShowFastBlackOutOverlay(Action callback)
        {
            StartCoroutine(TransitionAnimation(callback, null, false, 0.2f));
        }

        /// <summary>
        /// Covers the screen, switches the map to mapName, runs the callback and uncovers; the
        /// loading text shows while covered when showLoadingText is set.
        /// </summary>
        public void ShowSwitchSceneOverlay(Action callback, string mapName, bool showLoadingText)
        {
            StartCoroutine(TransitionAnimation(callback, mapName, showLoadingText, 0.5f));
        }

        private IEnumerator TransitionAnimation(Action callback, string mapName, bool showLoadingText, float duration)
        {
            TransitionOverlay.SetActive(true);
            if (showLoadingText)
            {
                ViewManager.ShowLoadingText(true);
            }
            yield return new WaitForSecondsRealtime(duration);
            if (mapName != null)
            {
                ViewManager.MapView.ShowMap(mapName);
            }
            callback();
            yield return new WaitForSecondsRealtime(duration);
            if (showLoadingText)
            {
                ViewManager.ShowLoadingText(false);
            }
            TransitionOverlay.SetActive(false);
        }
    }
}
