// Stand-in for the billing service (UnityEngine.Purchasing): it initialises with the products of
// its catalogue and their prices; every purchase prints "store: ID unpaid" and fails as unpaid,
// unless a test's own call switches the store to paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public class Product
    {
        public string id;
        public ProductType type;
        public decimal price;
    }

    public interface IStoreListener
    {
        void OnInitialized(Store store);
        void OnPurchaseComplete(Product product);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class Store
    {
        // The store's catalogue: the product ids it sells and their prices in yen.
        static readonly Dictionary<string, decimal> catalogue = new Dictionary<string, decimal>
        {
            { "item01", 240 },
            { "item02", 240 },
        };

        static bool paid;

        IStoreListener listener;
        public Product[] products;

        // For tests only: whether purchases are paid.
        public static void SetPaidForTests(bool value) { paid = value; }

        public static void Initialize(IStoreListener listener, params Product[] wanted)
        {
            var store = new Store { listener = listener };
            store.products = wanted.Where(p => catalogue.ContainsKey(p.id))
                .Select(p => new Product { id = p.id, type = p.type, price = catalogue[p.id] }).ToArray();
            listener.OnInitialized(store);
        }

        public void Purchase(string productId)
        {
            var product = products.First(p => p.id == productId);
            System.Console.WriteLine("store: " + productId + (paid ? " paid" : " unpaid"));
            if (paid) listener.OnPurchaseComplete(product);
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
