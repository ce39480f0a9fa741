/*
 * Fixed Unity colours for rarity tiers, currencies and buy buttons, each a get-only static
 * property whose value is built once when the class is first used.
 */
using UnityEngine;

namespace QUARENEX.Managers
{
    /// <summary>Text colours of the rarities and the currencies (Buy: on a buy button).</summary>
    public static class TextColor
    {
        public static Color Common { get; } = new Color(1f, 1f, 1f, 1f);
        public static Color Rare { get; } = new Color(0.25f, 0.6f, 1f, 1f);
        public static Color Epic { get; } = new Color(0.7f, 0.35f, 1f, 1f);

        public static Color Coin { get; } = new Color(1f, 0.8f, 0.2f, 1f);
        public static Color Gem { get; } = new Color(0.3f, 0.85f, 1f, 1f);
        public static Color Cash { get; } = new Color(0.35f, 0.8f, 0.35f, 1f);
        public static Color MagicPowder { get; } = new Color(0.8f, 0.5f, 1f, 1f);

        /// <summary>
        /// Each Buy colour is a darker shade of the matching currency colour, for example CoinBuy
        /// (0.6, 0.4, 0) against Coin (1, 0.8, 0.2); every alpha is 1, fully opaque.
        /// </summary>
        public static Color CoinBuy { get; } = new Color(0.6f, 0.4f, 0f, 1f);
        public static Color GemBuy { get; } = new Color(0.05f, 0.45f, 0.6f, 1f);
        public static Color CashBuy { get; } = new Color(0.15f, 0.45f, 0.15f, 1f);
    }
}
