// Stand-in for the billing service: no store products; a purchase is answered with AnswerPaid (false unless a test sets it).
using System;

namespace QUARENEX.Services
{
    public class IAPService
    {
        /// <summary>The store's answer to every purchase: sku, paid.</summary>
        public event Action<string, bool> PurchaseCompleted;

        public bool AnswerPaid { get; set; }

        public string GetProductLocalizedString(string sku) => "";

        public bool HasIAPProducts() => false;

        public void Purchase(string sku) => PurchaseCompleted?.Invoke(sku, AnswerPaid);

        public void Restore(Action<bool> callback) => callback(false);
    }
}
