// Stand-in for the SDKBOX IAP plugin (namespace Sdkbox). The real SDK is not here: this is only
// what IAPManager calls, written from its callers. Billing answers unpaid: every purchase fails,
// unless a test sets AnswerPaid.
using System;
using UnityEngine;

namespace Sdkbox
{
    public struct Product
    {
        public string name;
    }

    /// <summary>
    /// The host wires the callbacks as the scene's inspector would (e.g. onFailure +=
    /// IAPManager.On_Failture) and calls Init once at start. onCanceled is never raised here.
    /// </summary>
    public class IAP : MonoBehaviour
    {
        public Action<Product> onSuccess;
        public Action<Product, string> onFailure;
        public Action<Product> onCanceled;
        public Action<bool> onInitialized;

        /// <summary>
        /// False unless a test sets it; then a purchase succeeds.
        /// </summary>
        public bool AnswerPaid;

        public void Init()
        {
            onInitialized?.Invoke(true);
        }

        public void purchase(string name)
        {
            var product = new Product { name = name };
            Console.WriteLine("[Sdkbox.IAP] purchase " + name + (AnswerPaid ? ": paid" : ": failed (unpaid)"));
            if (AnswerPaid)
                onSuccess?.Invoke(product);
            else
                onFailure?.Invoke(product, "unpaid");
        }
    }
}
