// Stand-in for the maker's in-app purchases service (the platform store's billing). No store is here:
// prices are unknown, and every purchase and every restore answers at once that it did not succeed.
// Only a test's own call to TestOnlyMarkPaid makes the store answer that a product was paid for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Hive.InAppPurchases
{
    public enum InAppProductType
    {
        Consumable,
        NonConsumable
    }

    public class InAppProduct
    {
        public InAppProduct(string identifier, InAppProductType type)
        {
            Identifier = identifier;
            Type = type;
        }

        public string Identifier { get; private set; }

        public InAppProductType Type { get; private set; }

        /// <summary>The price as the store shows it; null, since no store answers here.</summary>
        public string FormattedPrice { get; internal set; }
    }

    public class InAppProductsCollection : IEnumerable<InAppProduct>
    {
        internal readonly List<InAppProduct> products = new List<InAppProduct>();

        public int Count
        {
            get { return products.Count; }
        }

        public void Add(InAppProduct product)
        {
            products.Add(product);
        }

        public IEnumerator<InAppProduct> GetEnumerator()
        {
            return products.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PurchaseEventArgs : EventArgs
    {
        public bool Succeeded { get; internal set; }

        public string Receipt { get; internal set; }

        public string Signature { get; internal set; }
    }

    public class RestoreEventArgs : EventArgs
    {
        internal readonly List<InAppProduct> restored = new List<InAppProduct>();

        public bool Succeeded { get; internal set; }

        /// <summary>The restored product with the identifier, or null.</summary>
        public InAppProduct FindProduct(string identifier)
        {
            return restored.FirstOrDefault(p => p.Identifier == identifier);
        }
    }

    public static class InAppPurchases
    {
        static readonly InAppProductsCollection products = new InAppProductsCollection();
        static readonly List<InAppProduct> paid = new List<InAppProduct>();

        public static InAppProductsCollection Products
        {
            get { return products; }
        }

        public static void Start()
        {
        }

        /// <summary>The products whose prices were asked for, in order.</summary>
        public static readonly List<InAppProduct> requested = new List<InAppProduct>();

        /// <summary>Asks the store for the products' prices; none answers, so they stay unknown.</summary>
        public static void RequestProductsData(InAppProduct[] products)
        {
            requested.AddRange(products);
        }

        /// <summary>Answers at once: not succeeded, unless a test marked the product paid.</summary>
        public static void PurchaseProduct(InAppProduct product, EventHandler<PurchaseEventArgs> callback)
        {
            var args = new PurchaseEventArgs { Succeeded = paid.Any(p => p.Identifier == product.Identifier) };
            if (args.Succeeded)
            {
                args.Receipt = "test receipt";
                args.Signature = "test signature";
            }
            callback(null, args);
        }

        /// <summary>Answers at once: not succeeded, unless a test marked products paid, which it then restores.</summary>
        public static void RestorePurchases(EventHandler<RestoreEventArgs> callback)
        {
            var args = new RestoreEventArgs { Succeeded = paid.Count > 0 };
            args.restored.AddRange(paid);
            callback(null, args);
        }

        /// <summary>For tests only: the store answers that this product was paid for, to its purchases and to
        /// restores, until Engine.Reset.</summary>
        public static void TestOnlyMarkPaid(InAppProduct product)
        {
            paid.Add(product);
        }

        internal static void Reset()
        {
            products.products.Clear();
            requested.Clear();
            paid.Clear();
        }
    }
}
