/*
 * Reads and changes the player's four currency balances on UserData, chosen by a type string, and
 * saves UserData after each change. Spending checks the balance and then adds a negative amount
 * through EarnCurrency.
 */
using QUARENEX.Models;
using UnityEngine;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Currency
        private int GetCurrency(string currencyType)
        {
            switch (currencyType)
            {
                case "Coin": return UserData.UserCoin;
                case "Gem": return UserData.UserGem;
                case "Cash": return UserData.UserCash;
                case "MagicPowder": return UserData.UserMagicPowder;
                default: return 0;
            }
        }

        /// <summary>
        /// Unknown types count as a balance of 0, so only an amount of 0 or less passes for them.
        /// Example: 100 coins and an amount of 120 gives false.
        /// </summary>
        public bool CanSpendCurrency(string currencyType, int amount)
        {
            return GetCurrency(currencyType) >= amount;
        }

        /// <summary>
        /// Refused, with the balance unchanged, when the player holds less than amount.
        /// </summary>
        public void SpendCurrency(string currencyType, int amount)
        {
            // Example: with 50 gems, spending 20 calls EarnCurrency("Gem", -20), which leaves 30
            // and makes one save.
            if (CanSpendCurrency(currencyType, amount))
                EarnCurrency(currencyType, -amount);
        }

        public void EarnCurrency(string currencyType, int amount)
        {
            switch (currencyType)
            {
                case "Coin": UserData.UserCoin += amount; break;
                case "Gem": UserData.UserGem += amount; break;
                case "Cash": UserData.UserCash += amount; break;
                case "MagicPowder": UserData.UserMagicPowder += amount; break;
                default:
                    Debug.LogWarning("Unknown currency type " + currencyType);
                    // Returns before the save, so an unknown type changes and writes nothing.
                    return;
            }
            // The whole UserData is saved on every change.
            UserDataDao.Save(UserData);
        }

        public void EarnCoin(int amount)
        {
            EarnCurrency("Coin", amount);
        }

        public void EarnGem(int amount)
        {
            EarnCurrency("Gem", amount);
        }

        public void EarnCash(int amount)
        {
            EarnCurrency("Cash", amount);
        }

        public void EarnMagicPowder(int amount)
        {
            EarnCurrency("MagicPowder", amount);
        }
        #endregion
    }
}
