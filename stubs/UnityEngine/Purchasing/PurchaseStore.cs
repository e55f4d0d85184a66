// Stand-in for the in-app purchase service's store (no billing): every purchase answers unpaid (failed), unless a test called SucceedNextPurchase for the next one.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class PurchaseStore
    {
        /// <summary>
        /// The price text of every product.
        /// </summary>
        public const string DefaultPriceString = "$0.99";

        private static readonly Dictionary<string, ProductMetadata> _products = new Dictionary<string, ProductMetadata>();
        private static bool _succeedNextPurchase;

        /// <summary>
        /// Registers the products; onInitialized runs once they are known (before this returns).
        /// </summary>
        public static void Initialize(string[] productIds, Action onInitialized)
        {
            _products.Clear();
            for (int i = 0; i < productIds.Length; i++)
            {
                _products[productIds[i]] = new ProductMetadata(DefaultPriceString);
            }
            onInitialized();
        }

        /// <summary>
        /// Null for a product that was not registered.
        /// </summary>
        public static ProductMetadata GetMetadata(string productId)
        {
            ProductMetadata metadata;
            if (_products.TryGetValue(productId, out metadata))
                return metadata;
            return null;
        }

        /// <summary>
        /// The callback gets (paid, productId) before this returns. Nothing is ever paid, so it
        /// answers false, except once after SucceedNextPurchase for a registered product.
        /// </summary>
        public static void Purchase(string productId, Action<bool, string> callback)
        {
            bool success = _succeedNextPurchase && GetMetadata(productId) != null;
            _succeedNextPurchase = false;
            Debug.Log("Purchase " + productId + ": " + (success ? "paid" : "failed (unpaid)"));
            callback(success, productId);
        }

        /// <summary>
        /// For tests only: makes the next Purchase of a registered product succeed, once.
        /// </summary>
        public static void SucceedNextPurchase()
        {
            _succeedNextPurchase = true;
        }
    }
}
