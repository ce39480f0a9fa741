/*
 * Lists gem packs that suit a shortfall and reuses element views between openings. Init asks
 * UserService for products that cover the gap between the cost and the player's gems. It
 * re-initialises existing views, creates new ones for extra products, and hides views beyond the
 * product count.
 */
using QUARENEX.Business;
using Melsatra;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class NotEnoughGemPanelView : BasePanelView
    {
        public Text TitleText;
        public LayoutGroup ElementGrid;
        public GameObject ElementPrefab;

        List<NotEnoughGemElementView> _elementList = new List<NotEnoughGemElementView>();

        public void Init(int gemCost)
        {
            TitleText.text = string.Format(UserService.GetUIText("NotEnoughText"), UserService.GetUIText("GemsText"));
            // The shortfall is the cost minus current gems; for example, a cost of 300 with 120
            // gems asks for packs covering 180.
            var productList = UserService.GetNotEnoughGemStoreProductList("Gem", gemCost - UserService.UserData.UserGem);
            // Views are reused by index and only missing ones are created, so the list grows to
            // the largest count seen and never shrinks.
            for (int i = 0; i < productList.Count; i++)
            {
                if (i < _elementList.Count)
                {
                    _elementList[i].Init(productList[i]);
                }
                else
                {
                    _elementList.Add(CreateElementView(productList[i]));
                }
            }
            // Hides leftover views; for example, with five views and three products, views 3 and 4
            // become inactive.
            for (int i = 0; i < _elementList.Count; i++)
            {
                _elementList[i].gameObject.SetActive(i < productList.Count);
            }
            RefreshLanguage();
        }

        /// <summary>
        /// Creates the element under the grid so the layout group positions it.
        /// </summary>
        public NotEnoughGemElementView CreateElementView(StoreProduct storeProduct)
        {
            GameObject go = Instantiate(ElementPrefab, ElementGrid.transform);
            
            NotEnoughGemElementView view = go.GetComponent<NotEnoughGemElementView>();
            view.Init(storeProduct);
            return view;
        }

        public override void RefreshLanguage()
        {
            foreach(NotEnoughGemElementView e in _elementList)
            {
                e.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
