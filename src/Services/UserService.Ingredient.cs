/*
 * Caches the ingredient table and the player's ingredient rows, each linked to its ingredient, and
 * saves each row right after its quantity or discovery changes. Storage capacity is the Count of
 * the current inventory level row. CanEarnIngredient compares the sum of all quantities with it,
 * and UpgradeInventory pays for the next level and moves UserData to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Ingredient
        [Preload]
        public List<Ingredient> IngredientList {
            get{
                if (_IngredientList == null)
                    _IngredientList = IngredientDao.GetAll().ToList();

                return _IngredientList;
            }
        }
        private List<Ingredient> _IngredientList;

        public Ingredient GetIngredient(int ingredientId)
        {
            return IngredientList.FirstOrDefault(x=>x.IngredientId == ingredientId);
        }

        public Ingredient GetIngredient(string ingredientType, int rarity)
        {
            // First match in table order; null when no ingredient has that type and rarity.
            return IngredientList.FirstOrDefault(x=>x.IngredientType == ingredientType && x.Rarity == rarity);
        }

        [Preload]
        public List<UserIngredient> UserIngredientList {
            get{
                if (_UserIngredientList == null)
                {
                    _UserIngredientList = UserIngredientDao.GetAll().ToList();
                    foreach (UserIngredient userIngredient in _UserIngredientList)
                    {
                        userIngredient.Ingredient = GetIngredient(userIngredient.IngredientId);
                    }
                }

                return _UserIngredientList;
            }
        }
        private List<UserIngredient> _UserIngredientList;

        public UserIngredient GetUserIngredient(int ingredientId)
        {
            // Linear search over the cached rows; null when the player has no row for the id.
            return UserIngredientList.FirstOrDefault(x=>x.IngredientId == ingredientId);
        }

        /// <summary>
        /// Creates an empty, undiscovered row for every ingredient the player lacks.
        /// </summary>
        public void InitUserIngredient()
        {
            foreach (Ingredient ingredient in IngredientList)
            {
                if (GetUserIngredient(ingredient.IngredientId) == null)
                {
                    UserIngredient userIngredient = new UserIngredient
                    {
                        IngredientId = ingredient.IngredientId,
                        Quantity = 0,
                        IsDiscovered = false,
                    };
                    userIngredient.Ingredient = ingredient;

                    UserIngredientDao.Create(userIngredient);

                    // Added to the cached list too, so GetUserIngredient finds it without a
                    // reload.
                    UserIngredientList.Add(userIngredient);
                }
            }
        }

        /// <summary>
        /// Does not check the capacity; callers ask CanEarnIngredient first.
        /// </summary>
        public void EarnIngredient(int ingredientId, int amount)
        {
            // The row must exist, as InitUserIngredient ensures for every table ingredient; a null
            // row throws on the next line.
            UserIngredient userIngredient = GetUserIngredient(ingredientId);
            userIngredient.Quantity += amount;
            UserIngredientDao.Save(userIngredient);
        }

        /// <summary>
        /// The quantity never goes below 0.
        /// </summary>
        public void SpendIngredient(int ingredientId, int amount)
        {
            UserIngredient userIngredient = GetUserIngredient(ingredientId);
            // Example: quantity 3 with a spend of 5 stores 0.
            userIngredient.Quantity = Math.Max(0, userIngredient.Quantity - amount);
            UserIngredientDao.Save(userIngredient);
        }

        public void DiscoverIngredient(int ingredientId)
        {
            UserIngredient userIngredient = GetUserIngredient(ingredientId);
            // Saves only when the flag changes.
            if (!userIngredient.IsDiscovered)
            {
                userIngredient.IsDiscovered = true;
                UserIngredientDao.Save(userIngredient);
            }
        }

        public bool CanEarnIngredient()
        {
            // Strict less-than: a total of 49 with capacity 50 allows earning and 50 does not. The
            // amount about to be earned is not part of the check.
            return GetTotalIngredientQuantity() < GetCurrentStorageCount();
        }

        public int GetTotalIngredientQuantity()
        {
            return UserIngredientList.Sum(x=>x.Quantity);
        }

        public int GetCurrentStorageCount()
        {
            // Needs CurrentInventoryLevel, which the UserData getter links at load.
            return UserData.CurrentInventoryLevel.Count;
        }

        /// <summary>
        /// Expects a next inventory level (UserData.NextInventoryLevel not null).
        /// </summary>
        public int GetNextStorageCount()
        {
            return UserData.NextInventoryLevel.Count;
        }

        /// <summary>
        /// Pays the next level's cost and raises InventoryLevel; does nothing at the last level or
        /// when the cost cannot be paid.
        /// </summary>
        public void UpgradeInventory()
        {
            InventoryLevel nextLevel = UserData.NextInventoryLevel;
            // CanSpendCurrency is asked first, so SpendCurrency only runs when the cost can be
            // met.
            if (nextLevel == null || !CanSpendCurrency(nextLevel.UpgradeCurrencyType, nextLevel.UpgradeCurrencyAmount))
                return;

            SpendCurrency(nextLevel.UpgradeCurrencyType, nextLevel.UpgradeCurrencyAmount);
            // Moves InventoryLevel and both level rows one step; the save that follows stores the
            // new level.
            UpdateInventoryLevel(nextLevel.Level);
            UserDataDao.Save(UserData);
        }
        #endregion
    }
}
