// Stand-in for the platform's in-app purchase service, which InGameShop asks. Nothing can be paid
// here: it knows no product prices, a purchase fails and a restore finds nothing. Only a test's own
// call to MarkPaid makes one product's purchase succeed. Answers arrive on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppStore
{
    public class Product
    {
        public string productIdentifier, localizedTitle, localizedPrice, currencyCode;
        public float price;
    }

    public class Transaction
    {
        public string transactionIdentifier, productIdentifier;
    }

    public static class Store
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        static readonly List<Transaction> purchases = new List<Transaction>();

        /// <summary>For tests only: the next purchase of this product is paid.</summary>
        public static void MarkPaid(string productIdentifier) { paid.Add(productIdentifier); }

        public static void Clear() { paid.Clear(); purchases.Clear(); }

        public static void RequestProducts(string[] productIdentifiers, Action<List<Product>> onReceived)
        {
            Engine.Schedule(() => onReceived(new List<Product>()));
        }

        public static void Purchase(string productIdentifier, Action<Transaction> onPurchased, Action<string> onFailed)
        {
            Engine.Schedule(() =>
            {
                if (!paid.Remove(productIdentifier)) { onFailed("Payment not made: no store here"); return; }
                var t = new Transaction { productIdentifier = productIdentifier, transactionIdentifier = "T" + (purchases.Count + 1) };
                purchases.Add(t);
                onPurchased(t);
            });
        }

        public static void RestorePurchases(Action<List<Transaction>> onRestored)
        {
            Engine.Schedule(() => onRestored(new List<Transaction>(purchases)));
        }
    }
}
