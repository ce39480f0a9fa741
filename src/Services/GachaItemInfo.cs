using QUARENEX.Business;

namespace QUARENEX.Services
{
    /// <summary>
    /// One gacha or match board item: an ingredient with its quantity, or a currency with its
    /// amount.
    /// </summary>
    public class GachaItemInfo
    {
        public Ingredient Ingredient { get; set; }
        public int IngredientQuantity { get; set; }
        public string CurrencyType { get; set; }
        public int CurrencyAmount { get; set; }
    }
}
