// Stand-in for the Unity scene and its prefabs: builds the "ProjectRoot" object (whose wiring builds
// ViewManager and every view), sets every panel inactive and gives each prefab field a prefab that
// carries the element view its panel creates.
using System;
using System.Linq;
using QUARENEX.Controllers;
using QUARENEX.Managers;
using QUARENEX.Views;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace QUARENEX.Scene
{
    public static class GameScene
    {
        /// <summary>
        /// Builds the scene on a clean engine; ResetGame's LoadScene builds it again.
        /// </summary>
        public static ProjectRoot Load()
        {
            Engine.Reset();
            SceneManager.SceneBuilder = () => Build();
            return Build();
        }

        private static ProjectRoot Build()
        {
            _prefabs = new GameObject("Prefabs");
            _prefabs.SetActive(false);
            ProjectRoot root = new GameObject("ProjectRoot").AddComponent<ProjectRoot>();
            ViewManager viewManager = root.ViewManager;
            foreach (BasePanelView panel in root.GetComponentsInChildren<BasePanelView>(true))
            {
                panel.gameObject.SetActive(false);
            }
            viewManager.IngredientPanelView.ElementPrefab = Prefab<IngredientElementView>();
            viewManager.EventPackPanelView.ElementPrefab = Prefab<EventPackElementView>();
            viewManager.PassIAPPanelView.ElementPrefab = Prefab<PassIAPElementView>();
            viewManager.ShopPanelView.ElementPrefab = Prefab<ShopBuyElementView>();
            viewManager.NotEnoughGemPanelView.ElementPrefab = Prefab<NotEnoughGemElementView>();
            viewManager.DailyBonusPanelView.ElementPrefab = Prefab<DailyBonusElementView>();
            viewManager.ShopMatchPanelView.TilePrefab = Prefab<ShopMatchTileView>();
            viewManager.ShopMatchPanelView.ItemViewPrefab = Prefab<ShopMatchItemElementView>();
            viewManager.ShopMatchPanelView.ResultPrefab = Prefab<ShopGachaResultView>();
            viewManager.DecorationPanelView.ElementPrefab = Prefab<DecorationElementView>();
            viewManager.DecorationPanelView.ElementPrefab.GetComponent<DecorationElementView>().SkillIcon.SetActive(true);
            viewManager.EventPanelView.ElementPrefab = Prefab<EventChallengeElementView>();
            viewManager.ShopGachaPanelView.TilePrefab = Prefab<ShopGachaTileView>();
            viewManager.ShopGachaPanelView.PatternPrefab = Prefab<ShopGachaPatternView>();
            viewManager.ShopGachaPanelView.ProgressPrefab = Prefab<ShopGachaProgressView>();
            viewManager.ShopGachaPanelView.ResultPrefab = Prefab<ShopGachaResultView>();
            // The scene lays these two panels' content out in a vertical layout group.
            new GameObject("Content").AddComponent<VerticalLayoutGroup>().transform.SetParent(viewManager.IngredientPanelView.transform);
            new GameObject("Content").AddComponent<VerticalLayoutGroup>().transform.SetParent(viewManager.OptionPanelView.transform);
            // Texts that the scene keeps inside the objects that show or hide them.
            OptionPanelView option = viewManager.OptionPanelView;
            foreach (Text text in new[] { option.CurrentLevelText, option.CheatIAPText, option.CheatForceShinyText, option.CheatShowHintText, option.CheatSkipVideoText, option.CheatEventSeatCooldownText, option.ToggleTriggerEventIdText })
            {
                text.transform.SetParent(option.CheatGrid.transform);
            }
            EarnPanelView earn = viewManager.EarnPanelView;
            foreach (Component part in new Component[] { earn.OtherText, earn.BuffIcon, earn.OtherIcon })
            {
                part.transform.SetParent(earn.OtherObject.transform);
            }
            for (int i = 0; i < earn.RewardObjectList.Count; i++)
            {
                earn.RewardIconList[i].transform.SetParent(earn.RewardObjectList[i].transform);
                earn.RewardTypeTextList[i].transform.SetParent(earn.RewardObjectList[i].transform);
                earn.RewardAmountTextList[i].transform.SetParent(earn.RewardObjectList[i].transform);
                earn.RewardObjectList[i].transform.SetParent(earn.RewardGrid.transform);
            }
            viewManager.NpcIntroPanelView.ConfirmButtonText.transform.SetParent(viewManager.NpcIntroPanelView.ConfirmButton.transform);
            viewManager.NpcIntroPanelView.TopBubbleText.transform.SetParent(viewManager.NpcIntroPanelView.TopBubble.transform);
            return root;
        }

        private static GameObject _prefabs;

        /// <summary>
        /// A prefab is an active object holding the view, kept under an inactive holder so that it
        /// never runs; Instantiate copies it.
        /// </summary>
        private static GameObject Prefab<T>() where T : Component
        {
            GameObject prefab = new GameObject(typeof(T).Name);
            prefab.transform.SetParent(_prefabs.transform);
            prefab.AddComponent<T>();
            return prefab;
        }
    }
}
