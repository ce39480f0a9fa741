using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Customization
        [Preload]
        public List<Customization> CustomizationList {
            get{
                if (_CustomizationList == null)
                    _CustomizationList = CustomizationDao.GetAll().ToList();

                return _CustomizationList;
            }
        }
        private List<Customization> _CustomizationList;

        public Customization GetCustomization(int customizationId)
        {
            return CustomizationList.FirstOrDefault(x=>x.CustomizationId == customizationId);
        }

        [Preload]
        public Dictionary<int, UserCustomization> UserCustomizationDict {
            get{
                if (_UserCustomizationDict == null)
                {
                    _UserCustomizationDict = UserCustomizationDao.GetAll().ToDictionary(x=>x.CustomizationId);
                    foreach (UserCustomization userCustomization in _UserCustomizationDict.Values)
                    {
                        userCustomization.Customization = GetCustomization(userCustomization.CustomizationId);
                    }
                }

                return _UserCustomizationDict;
            }
        }
        private Dictionary<int, UserCustomization> _UserCustomizationDict;

        public UserCustomization GetUserCustomization(int customizationId)
        {
            return UserCustomizationDict.ContainsKey(customizationId) ? UserCustomizationDict[customizationId] : null;
        }

        [Preload]
        public Dictionary<string, UserCustomizationSpot> UserCustomizationSpotDict {
            get{
                if (_UserCustomizationSpotDict == null)
                    _UserCustomizationSpotDict = UserCustomizationSpotDao.GetAll().ToDictionary(x=>x.CustomizationType);

                return _UserCustomizationSpotDict;
            }
        }
        private Dictionary<string, UserCustomizationSpot> _UserCustomizationSpotDict;

        public UserCustomizationSpot GetUserCustomizationSpot(string customizationSpotType)
        {
            return UserCustomizationSpotDict.ContainsKey(customizationSpotType) ? UserCustomizationSpotDict[customizationSpotType] : null;
        }

        /// <summary>
        /// Items not sold for a currency, an event or invites (UnlockType other than Coin, Gem,
        /// Cash, Event, FBInvite) are free and unlocked from the start.
        /// </summary>
        private static bool IsFreeUnlockType(string unlockType)
        {
            return unlockType != "Coin" && unlockType != "Gem" && unlockType != "Cash" && unlockType != "Event" && unlockType != "FBInvite";
        }

        /// <summary>
        /// Creates the missing rows: free customizations unlocked, the ones unlocked above diner
        /// level 1 flagged new; then one spot per customization type, holding the first unlocked
        /// customization of that type (0 if none).
        /// </summary>
        public void InitUserCustomization()
        {
            foreach (Customization customization in CustomizationList)
            {
                if (!UserCustomizationDict.ContainsKey(customization.CustomizationId))
                {
                    UserCustomization userCustomization = new UserCustomization
                    {
                        CustomizationId = customization.CustomizationId,
                        IsUnlocked = IsFreeUnlockType(customization.UnlockType),
                        IsNew = customization.UnlockDinerLevel > 1,
                    };
                    userCustomization.Customization = customization;

                    UserCustomizationDao.Create(userCustomization);

                    UserCustomizationDict.Add(customization.CustomizationId, userCustomization);
                }
            }

            foreach (string customizationType in CustomizationList.Select(x=>x.CustomizationType).Distinct())
            {
                if (!UserCustomizationSpotDict.ContainsKey(customizationType))
                {
                    UserCustomization first = UserCustomizationDict.Values.Where(x=>x.IsUnlocked && x.Customization.CustomizationType == customizationType).OrderBy(x=>x.CustomizationId).FirstOrDefault();
                    UserCustomizationSpot userCustomizationSpot = new UserCustomizationSpot
                    {
                        CustomizationType = customizationType,
                        CustomizationId = first != null ? first.CustomizationId : 0,
                    };

                    UserCustomizationSpotDao.Create(userCustomizationSpot);

                    UserCustomizationSpotDict.Add(customizationType, userCustomizationSpot);
                }
            }
        }

        /// <summary>
        /// The spot of the customization's type takes it, replacing what it held; the gachas'
        /// maximum energy follows its "BonusEnergy".
        /// </summary>
        public void AssignUserCustomization(UserCustomization userCustomization)
        {
            UserCustomizationSpot userCustomizationSpot = GetUserCustomizationSpot(userCustomization.Customization.CustomizationType);
            userCustomizationSpot.CustomizationId = userCustomization.CustomizationId;
            UserCustomizationSpotDao.Save(userCustomizationSpot);
            UpdateShopGachaMaxEnergy();
        }

        /// <summary>
        /// markNew sets IsNew, so the decoration tile and the HUD notice show the item as new.
        /// </summary>
        public void UnlockUserCustomization(UserCustomization userCustomization, bool markNew)
        {
            userCustomization.IsUnlocked = true;
            userCustomization.IsNew = markNew;
            UserCustomizationDao.Save(userCustomization);
        }

        public void ReadUserCustomization(UserCustomization userCustomization)
        {
            // As for player skills, an item stays new until the diner level reaches its unlock level.
            if (userCustomization.IsNew && userCustomization.Customization.UnlockDinerLevel <= UserData.DinerLevel)
            {
                userCustomization.IsNew = false;
                UserCustomizationDao.Save(userCustomization);
            }
        }

        /// <summary>
        /// True when one of the event packs of the customization's event (UnlockReferenceId) grants it.
        /// </summary>
        public bool IsEventPackCustomization(Customization customization)
        {
            return GetEventPackConfigList(customization.UnlockReferenceId).Any(x=>GetRewardList(GetStoreProduct(x.StoreProductId).RewardGroup).Any(y=>y.RewardType == "Customization" && y.RewardReferenceId == customization.CustomizationId));
        }

        /// <summary>
        /// Sums BonusAmount over the customizations held in the spots whose BonusType matches.
        /// </summary>
        public float GetCustomizationBonus(string bonusType)
        {
            return UserCustomizationSpotDict.Values.Select(x=>GetCustomization(x.CustomizationId)).Where(x=>x != null && x.BonusType == bonusType).Sum(x=>x.BonusAmount);
        }
        #endregion
    }
}
