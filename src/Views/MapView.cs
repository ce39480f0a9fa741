using UnityEngine;

namespace QUARENEX.Views
{
    /// <summary>
    /// The world behind the UI: the kitchen, or the map of a trigger event scene.
    /// </summary>
    public class MapView : BaseUIView
    {
        public GameObject KitchenContainer;
        public GameObject EventMapContainer;

        public void Init()
        {
            ShowMap("Kitchen");
            ViewManager.ResumeMapMusic();
        }

        public void ShowMap(string mapName)
        {
            KitchenContainer.SetActive(mapName == "Kitchen");
            EventMapContainer.SetActive(mapName != "Kitchen");
        }
    }
}
