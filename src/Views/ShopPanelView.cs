/*
 * Drives the shop screen: a grid of buy slots, a normal gacha and an optional event gacha (each
 * with an energy counter and a refill timer), and a gem refill popup. Init runs on every opening,
 * but the grid views, the user data and the normal gacha are captured only on the first call. The
 * event gacha is picked up on the first Init where server event data exists. Each displayed value
 * comes from a weak property subscription, and its handler is also called once immediately so the
 * text is correct before the first change. The refill buttons record which gacha the popup targets
 * in _refillShopGacha, which the purchase and energy handlers then read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using QUARENEX.Business;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class ShopPanelView : BasePanelView
    {
        public ScrollRect ScrollRect;
        public NpcAnimator NpcAnimator;
        public Text NormalGachaEnergyText;
        public Text NormalGachaRemainTimeText;
        public Button NormalGachaButton;
        public Button NormalRefillEnergyButton;
        public GameObject EventGachaContainer;
        public GameObject EventGachaTextContainer;
        public GameObject EventMatchTextContainer;
        public Text EventGachaLockedText;
        public GameObject EventGachaUnlockedContainer;
        public Text EventGachaEnergyText;
        public Text EventGachaRemainTimeText;
        public Button EventGachaButton;
        public Button EventRefillEnergyButton;
        public Text ShopBuyRemainTimeText;
        public LayoutGroup ElementGrid;
        public GameObject ElementPrefab;
        public GameObject RefillContainer;
        public Image RefillBlocker;
        public GameObject RefillContent;
        public Text RefillGachaCountText;
        public Button RefillEnergyButton;
        public Text RefillEnergyGemText;

        private QUARENEX.Business.UserData _userData;
        /// <summary>
        /// Guards the one-time creation of the grid element views, so reopening the shop does not
        /// instantiate another set of prefabs.
        /// </summary>
        private bool _inited = false;
        private QUARENEX.Business.UserShopGacha _normalShopGacha;
        private QUARENEX.Business.UserShopGacha _eventShopGacha;
        /// <summary>
        /// The gacha the refill popup currently targets, null until the popup is first opened. The
        /// energy handlers compare its EventId against their own gacha to decide whether to close
        /// the popup.
        /// </summary>
        private QUARENEX.Business.UserShopGacha _refillShopGacha;
        private List<UserShopSlot> _userShopSlotList;
        /// <summary>
        /// One view per shop slot, in the same order as UserService.UserShopSlotList.
        /// UpdateElementList relies on that index alignment.
        /// </summary>
        private List<ShopBuyElementView> _elementList = new List<ShopBuyElementView>();

        public void Init()
        {
            SoundManager.PlayMusic("BG_shop");
            UserService.ResetShowShopRefreshed();
            if (!_inited)
            {
                _inited = true;
                // Views are created in slot-list order under ElementGrid, which is what keeps
                // index i of this list matched to slot i.
                _elementList = UserService.UserShopSlotList.Select(x => CreateElementView(x)).ToList();
                _userData = UserService.UserData;
                // Event id 0 is the normal gacha; UpdateRefillContainer uses the same test.
                _normalShopGacha = UserService.GetUserShopGachaByEventId(0);
            }
            // Re-checked on every Init, so an event that starts after the first opening is still
            // picked up. Once found, the event gacha is kept.
            if (_eventShopGacha == null && UserService.HasServerEvent() && UserService.HasServerEventInfo())
            {
                _eventShopGacha = UserService.GetUserShopGachaByEventId(UserService.UserData.ServerEventId);
            }
            if (!UserService.IsTutorialFinished("ShopKeeperDialog"))
            {
                UserService.CheckStartTutorial("ShopKeeperDialog");
            }
            // The NPC is hidden whenever the shop keeper dialog tutorial reports as started.
            NpcAnimator.gameObject.SetActive(!UserService.IsTutorialStarted("ShopKeeperDialog"));
            _userShopSlotList = UserService.UserShopSlotList;
            UpdateElementList();
            // Each handler is called right after subscribing, so the text reflects the current
            // value without waiting for a change.
            AddDisposable(Melsatra.PropertyWeakSubscription.Subscribe(_userData, () => _userData.ShopBuyRefreshRemainTime, OnShopBuyRefreshRemainTimeChanged));
            OnShopBuyRefreshRemainTimeChanged();

            AddDisposable(Melsatra.PropertyWeakSubscription.Subscribe(_normalShopGacha, () => _normalShopGacha.Energy, OnNormalGachaEnergyChanged));
            OnNormalGachaEnergyChanged();

            AddDisposable(Melsatra.PropertyWeakSubscription.Subscribe(_normalShopGacha, () => _normalShopGacha.EnergyRefreshRemainTime, OnNormalGachaRemainTimeChanged));
            OnNormalGachaRemainTimeChanged();

            if (_eventShopGacha != null)
            {
                EventGachaContainer.SetActive(true);
                // GameMode decides which caption shows. A mode other than "Pattern" or "Match"
                // shows neither caption.
                EventGachaTextContainer.SetActive(_eventShopGacha.ShopGacha.GameMode == "Pattern");
                EventMatchTextContainer.SetActive(_eventShopGacha.ShopGacha.GameMode == "Match");
                // The event gacha is locked when it names an unlock tool the user lacks. The
                // tool's text key is built from its type, so "X" becomes "XText". In the locked
                // state no energy subscriptions are made.
                if (!string.IsNullOrEmpty(_eventShopGacha.ShopGacha.UnlockByToolType) && !UserService.HasUnlockedTool(_eventShopGacha.ShopGacha.UnlockByToolType))
                {
                    EventGachaLockedText.gameObject.SetActive(true);
                    EventGachaLockedText.text = string.Format(UserService.GetUIText("ShopGachaLockedText"), UserService.GetUIText(string.Format("{0}Text", _eventShopGacha.ShopGacha.UnlockByToolType)));
                    EventGachaUnlockedContainer.SetActive(false);
                }
                else
                {
                    EventGachaLockedText.gameObject.SetActive(false);
                    EventGachaUnlockedContainer.SetActive(true);
                    AddDisposable(Melsatra.PropertyWeakSubscription.Subscribe(_eventShopGacha, () => _eventShopGacha.Energy, OnEventGachaEnergyChanged));
                    OnEventGachaEnergyChanged();

                    AddDisposable(Melsatra.PropertyWeakSubscription.Subscribe(_eventShopGacha, () => _eventShopGacha.EnergyRefreshRemainTime, OnEventGachaRemainTimeChanged));
                    OnEventGachaRemainTimeChanged();
                }
            }
            else
            {
                EventGachaContainer.SetActive(false);
            }
            // The refill popup always starts closed when the shop opens.
            RefillContainer.SetActive(false);
            RefreshLanguage();
            // Runs DisableScrollRect by name after 0.1 s, so renaming that method silently breaks
            // this call.
            Invoke("DisableScrollRect", 0.1f);
        }

        public void DisableScrollRect()
        {
            // Scrolling stays locked while the shop keeper dialog tutorial reports as started.
            ScrollRect.enabled = !UserService.IsTutorialStarted("ShopKeeperDialog");
        }
        
        public ShopBuyElementView CreateElementView(UserShopSlot userShopSlot)
        {
            // Parenting to ElementGrid lets its layout group position the new slot view.
            var shopElementGo = GameObject.Instantiate(ElementPrefab, ElementGrid.transform);
            var shopElementView = shopElementGo.GetComponent<ShopBuyElementView>();
            shopElementView.Init(userShopSlot);
            return shopElementView;
        }
        
        /// <summary>
        /// Re-initializes the existing views with the current slots; it creates and removes
        /// nothing. It indexes _elementList by the slot count, so that list needs at least as many
        /// entries as there are slots.
        /// </summary>
        public void UpdateElementList()
        {
            for (var i = 0; i < _userShopSlotList.Count; ++i)
            {
                _elementList[i].Init(_userShopSlotList[i]);
            }
        }

        public void OnShopBuyRefreshRemainTimeChanged()
        {
            ShopBuyRemainTimeText.text = string.Format(UserService.GetUIText("RefreshInText"), Converters.UnitTimerText(_userData.ShopBuyRefreshRemainTime));
            // The grid is fully refreshed only when the countdown equals the full refresh period,
            // which is the tick at which it restarts after a refresh. Other ticks update only the
            // timer text.
            if (_userData.ShopBuyRefreshRemainTime == UserService.GetShopBuyRefreshTime())
            {
                UpdateElementList();
            }
        }
        
        public void OnNormalGachaEnergyChanged()
        {
            // Shown as energy/max, for example "3/5". The text is green while energy remains. At 0
            // it turns red and the refill button replaces the gacha button.
            NormalGachaEnergyText.text = _normalShopGacha.Energy.ToString() + "/" + _normalShopGacha.MaxEnergy.ToString();
            if (_normalShopGacha.Energy > 0)
            {
                NormalGachaButton.gameObject.SetActive(true);
                NormalRefillEnergyButton.gameObject.SetActive(false);
                NormalGachaEnergyText.color = new Color32(116, 237, 95, 255);
                // The refill timer is hidden only when energy is at its maximum.
                NormalGachaRemainTimeText.gameObject.SetActive(_normalShopGacha.Energy < _normalShopGacha.MaxEnergy);
                // If the open refill popup targets this gacha and energy has come back (from
                // regeneration or a purchase), the popup closes.
                if (RefillContainer.activeSelf && _refillShopGacha != null && _refillShopGacha.ShopGacha.EventId == _normalShopGacha.ShopGacha.EventId)
                {
                    RefillContainer.SetActive(false);
                }
            }
            else
            {
                NormalGachaButton.gameObject.SetActive(false);
                NormalRefillEnergyButton.gameObject.SetActive(true);
                NormalGachaRemainTimeText.gameObject.SetActive(true);
                NormalGachaEnergyText.color = Color.red;
            }
        }

        public void OnNormalGachaRemainTimeChanged()
        {
            NormalGachaRemainTimeText.text = string.Format(UserService.GetUIText("EnergyRemainTimeText"), Converters.UnitTimerText(_normalShopGacha.EnergyRefreshRemainTime));
        }

        /// <summary>
        /// Same as the normal gacha handler, but applied to the event gacha's controls.
        /// </summary>
        public void OnEventGachaEnergyChanged()
        {
            EventGachaEnergyText.text = _eventShopGacha.Energy.ToString() + "/" + _eventShopGacha.MaxEnergy.ToString();
            if (_eventShopGacha.Energy > 0)
            {
                EventGachaButton.gameObject.SetActive(true);
                EventRefillEnergyButton.gameObject.SetActive(false);
                EventGachaEnergyText.color = new Color32(116, 237, 95, 255);
                EventGachaRemainTimeText.gameObject.SetActive(_eventShopGacha.Energy < _eventShopGacha.MaxEnergy);
                if (RefillContainer.activeSelf && _refillShopGacha != null && _refillShopGacha.ShopGacha.EventId == _eventShopGacha.ShopGacha.EventId)
                {
                    RefillContainer.SetActive(false);
                }
            }
            else
            {
                EventGachaButton.gameObject.SetActive(false);
                EventRefillEnergyButton.gameObject.SetActive(true);
                EventGachaRemainTimeText.gameObject.SetActive(true);
                EventGachaEnergyText.color = Color.red;
            }
        }

        public void OnEventGachaRemainTimeChanged()
        {
            EventGachaRemainTimeText.text = string.Format(UserService.GetUIText("EnergyRemainTimeText"), Converters.UnitTimerText(_eventShopGacha.EnergyRefreshRemainTime));
        }

        public override void Close()
        {
            // Disposables held by each slot view are cleared before the panel's base close runs.
            foreach (var element in _elementList)
            {
                element.ClearDisposables();
            }
            SoundManager.PlayMusic("BG_kitchen");
            base.Close();
        }

        public void OnNormalGachaButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // When ingredient storage cannot take more, the full-storage panel opens instead of
            // the gacha.
            if (!UserService.CanEarnIngredient())
            {
                ViewManager.IngredientFullPanelView.Show();
                ViewManager.IngredientFullPanelView.Init();
                return;
            }
            if (UserService.IsTutorialStarted("NormalGachaArrow"))
            {
                UserService.CheckFinishTutorial("NormalGachaArrow");
            }
            if (UserService.IsTutorialFinished("FinishDialog"))
            {
                UserService.TrackFirstOpenStats("firstopen_shopgacha");
            }
            // Show is called before Init on the target panel, in both gacha click handlers.
            ViewManager.ShopGachaPanelView.Show();
            ViewManager.ShopGachaPanelView.Init(_normalShopGacha);
        }

        public void OnEventGachaButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            if (!UserService.CanEarnIngredient())
            {
                ViewManager.IngredientFullPanelView.Show();
                ViewManager.IngredientFullPanelView.Init();
            }
            else if (_eventShopGacha.ShopGacha.GameMode == "Pattern")
            {
                ViewManager.ShopGachaPanelView.Show();
                ViewManager.ShopGachaPanelView.Init(_eventShopGacha);
            }
            else if (_eventShopGacha.ShopGacha.GameMode == "Match")
            {
                ViewManager.ShopMatchPanelView.Show();
                ViewManager.ShopMatchPanelView.Init(_eventShopGacha);
            }
        }

        public void OnNormalOpenRefillButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            UpdateRefillContainer(_normalShopGacha);
            StartCoroutine(ShowRefillAnimation());
        }

        public void OnEventOpenRefillButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            UpdateRefillContainer(_eventShopGacha);
            StartCoroutine(ShowRefillAnimation());
        }

        private IEnumerator ShowRefillAnimation()
        {
            // Each step: the blocker fades to 60% black in 0.15 s. The content stays hidden for
            // 0.5 s of real time, then scales from 0.95 to 0.98 with an OutBack overshoot in 0.2
            // s, and settles to 1 in 0.1 s. SetUpdate(true) keeps the scale tweens running while
            // timeScale is 0.
            float duration = 0.2f;
            RefillContainer.SetActive(true);
            RefillBlocker.color = new Color(0f, 0f, 0f, 0f);
            RefillContent.SetActive(false);
            RefillContainer.SetActive(true);
            RefillContent.transform.localScale = Vector3.one * 0.95f;
            RefillBlocker.DOColor(new Color(0f, 0f, 0f, 0.6f), 0.15f);
            yield return new WaitForSecondsRealtime(0.5f);
            RefillContent.gameObject.SetActive(true);
            RefillContent.transform.DOScale(Vector3.one * 0.98f, duration).SetUpdate(isIndependentUpdate: true).SetEase(Ease.OutBack, 5);
            yield return new WaitForSecondsRealtime(duration);
            RefillContent.transform.DOScale(Vector3.one, duration / 2f).SetUpdate(isIndependentUpdate: true).SetEase(Ease.OutQuad);
            yield break;
        }

        private void UpdateRefillContainer(UserShopGacha userShopGacha)
        {
            // The energy count is copied from the already formatted energy text of the matching
            // gacha (EventId 0 means the normal one), so that gacha's energy handler must have run
            // first.
            _refillShopGacha = userShopGacha;
            if (userShopGacha.ShopGacha.EventId == 0)
            {
                RefillGachaCountText.text = NormalGachaEnergyText.text;
            }
            else
            {
                RefillGachaCountText.text = EventGachaEnergyText.text;
            }
            RefillEnergyGemText.text = _refillShopGacha.ShopGacha.RefillGem.ToString();
        }

        public void OnRefillEnergyButtonClick()
        {
            SoundManager.PlayButtonCollect();
            // Spending the gems, resetting energy and closing the popup all happen inside the
            // callback passed to CheckCanSpendCurrency. The energy reset can also fire the energy
            // handler, which closes the popup as well.
            ViewManager.CheckCanSpendCurrency("Gem", _refillShopGacha.ShopGacha.RefillGem, () =>
            {
                UserService.SpendCurrency("Gem", _refillShopGacha.ShopGacha.RefillGem);
                UserService.ResetShopGachaEnergy(_refillShopGacha);
                RefillContainer.SetActive(false);
            });
        }

        public void OnCloseRefillContainerButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            RefillContainer.SetActive(false);
        }

        public override void RefreshLanguage()
        {
            // Slot views are refreshed before the panel's own base refresh.
            foreach (var element in _elementList)
            {
                element.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
