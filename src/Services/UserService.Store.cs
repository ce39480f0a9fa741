using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;
using Melsatra;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region UserStoreProduct
        public IAPService IAPService {
            get{
                if (_IAPService == null)
                    SC.TryResolve<IAPService>(out _IAPService);

                return _IAPService;
            }
        }
        private IAPService _IAPService;
        private List<StoreProduct> _StoreProductList;

        public void InitUserStoreProduct()
        {
            foreach (StoreProduct storeProduct in StoreProductList)
            {
                if (GetUserStoreProduct(storeProduct.StoreProductId) == null)
                {
                    UserStoreProduct userStoreProduct = new UserStoreProduct
                    {
                        StoreProductId = storeProduct.StoreProductId,
                        PurchaseCount = 0,
                    };
                    UserStoreProductDao.Create(userStoreProduct);
                    UserStoreProductList.Add(userStoreProduct);
                }
            }
        }

        /// <summary>
        /// The store's answer to IAPService.Purchase: a paid product is counted, granted and shown;
        /// an unpaid one grants nothing. Either way the store panel may purchase again.
        /// </summary>
        public void OnPurchaseCompleted(string sku, bool paid)
        {
            QUARENEX.Managers.ViewManager viewManager = SC.Resolve<QUARENEX.Managers.ViewManager>();
            StoreProduct storeProduct = GetStoreProductBySku(sku);
            if (paid && storeProduct != null)
            {
                UpdatePurchaseCount(storeProduct.StoreProductId);
                EarnRewardGroup(storeProduct.RewardGroup, false);
                viewManager.EarnPanelView.Show();
                viewManager.EarnPanelView.Init(storeProduct);
            }
            viewManager.StoreProductPanelView.IsPurchasing = false;
        }
        #endregion

        #region UserStarterPack
        [Preload]
        public Dictionary<int, StarterPackConfig> StarterPackConfigDict {
            get{
                if (_StarterPackConfigDict == null)
                    _StarterPackConfigDict = StarterPackConfigDao.GetAll().ToDictionary(x=>x.StarterPackConfigId);

                return _StarterPackConfigDict;
            }
        }
        private Dictionary<int, StarterPackConfig> _StarterPackConfigDict;

        /// <summary>
        /// One row; a new save starts with the first starter pack active for its BundleDuration.
        /// </summary>
        [Preload]
        public UserStarterPack UserStarterPack {
            get{
                if (_UserStarterPack == null)
                {
                    _UserStarterPack = UserStarterPackDao.GetAll().FirstOrDefault();
                    if (_UserStarterPack == null)
                    {
                        StarterPackConfig first = StarterPackConfigDict.Values.OrderBy(x=>x.StarterPackConfigId).FirstOrDefault();
                        _UserStarterPack = new UserStarterPack
                        {
                            StarterPackConfigId = first == null ? 0 : first.StarterPackConfigId,
                            ActionType = first == null ? "Cooldown" : "Active",
                            ActionRemainTime = first == null ? 0 : GetStoreProduct(first.StoreProductId).BundleDuration,
                            Purchased = false,
                        };
                        UserStarterPackDao.Create(_UserStarterPack);
                    }
                    if (_UserStarterPack.ActionType == "Active" && StarterPackConfigDict.ContainsKey(_UserStarterPack.StarterPackConfigId))
                        _UserStarterPack.StoreProduct = GetStoreProduct(StarterPackConfigDict[_UserStarterPack.StarterPackConfigId].StoreProductId);
                }

                return _UserStarterPack;
            }
        }
        private UserStarterPack _UserStarterPack;

        /// <summary>
        /// Ends the starter pack's phase when its time is up, or at once when force is true (the
        /// skip cheat). Active goes to Cooldown for the general config "StarterPackCooldownTime";
        /// Cooldown goes to the next pack (YesNext after a purchase, else NoNext) active for its
        /// BundleDuration. Without a next pack it stays in Cooldown with no time: the packs are over.
        /// </summary>
        public void TimeoutUserStarterPack(bool force)
        {
            UserStarterPack userStarterPack = UserStarterPack;
            if (!force && userStarterPack.ActionRemainTime > 0)
                return;

            if (userStarterPack.ActionType == "Active")
            {
                userStarterPack.ActionType = "Cooldown";
                userStarterPack.StoreProduct = null;
                userStarterPack.ActionRemainTime = (int)GetGeneralConfig("StarterPackCooldownTime");
            }
            else
            {
                StarterPackConfig config = StarterPackConfigDict.ContainsKey(userStarterPack.StarterPackConfigId) ? StarterPackConfigDict[userStarterPack.StarterPackConfigId] : null;
                int nextId = config == null ? 0 : (userStarterPack.Purchased ? config.YesNextStarterPackConfigId : config.NoNextStarterPackConfigId);
                userStarterPack.ActionRemainTime = 0;
                if (StarterPackConfigDict.ContainsKey(nextId))
                {
                    userStarterPack.StarterPackConfigId = nextId;
                    userStarterPack.StoreProduct = GetStoreProduct(StarterPackConfigDict[nextId].StoreProductId);
                    userStarterPack.ActionType = "Active";
                    userStarterPack.ActionRemainTime = userStarterPack.StoreProduct.BundleDuration;
                    userStarterPack.Purchased = false;
                }
            }
            UserStarterPackDao.Save(userStarterPack);
        }
        #endregion

        #region EventPack
        [Preload]
        public List<EventPackConfig> EventPackConfigList {
            get{
                if (_EventPackConfigList == null)
                    _EventPackConfigList = EventPackConfigDao.GetAll().ToList();

                return _EventPackConfigList;
            }
        }
        private List<EventPackConfig> _EventPackConfigList;

        public List<EventPackConfig> GetEventPackConfigList(int eventId)
        {
            return EventPackConfigList.Where(x=>x.EventId == eventId).ToList();
        }

        public bool CanShowEventPack()
        {
            return UserData.EventPackEventId != 0 && UserData.EventPackRemainTime > 0 && GetEventPackConfigList(UserData.EventPackEventId).Any();
        }

        /// <summary>
        /// Takes the running event from the game server. A newly seen event starts its pack
        /// countdown (the longest BundleDuration of its packs), its points and rewards from zero and
        /// its challenge slots; no event clears the event pack.
        /// </summary>
        public void UpdateServerEvent()
        {
            int eventId = ServerEventService.RunningEventId;
            if (eventId != UserData.ServerEventId)
            {
                UserData.ServerEventId = eventId;
                UserData.UserEventPoint = 0;
                CollectedEventPoint = 0;
                UserData.HasCompletedEventQuest = false;
            }
            if (eventId != UserData.EventPackEventId)
            {
                UserData.EventPackEventId = eventId;
                UserData.EventPackRemainTime = GetEventPackConfigList(eventId).Select(x=>GetStoreProduct(x.StoreProductId).BundleDuration).DefaultIfEmpty(0).Max();
            }
            UserDataDao.Save(UserData);
            InitUserEventChallengeRecipe();
        }
        #endregion
    }
}
