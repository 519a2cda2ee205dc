/*
 * Registers two consumable products with Store in Awake and keeps the initialized store in a
 * static field. IsInitialized, GetPrice and BuyItem depend on that field, which is set when
 * OnInitialized runs. Purchase results arrive through the IStoreListener callbacks and are
 * forwarded to iapDel as an IAPEvents value cast to int, plus the product ID.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

//アプリ内課金
public class IAPManager : MonoBehaviour, IStoreListener
{
    public enum IAPEvents
    {
        Complete,
        Failed
    }

    public delegate void IAPDelegate(int eventid, string itemid);
    public IAPDelegate iapDel;

    //item01: 攻撃アップ30分、item02: 収入アップ30分
    public static readonly string[] ProductIDs = { "item01", "item02" };

    static Store store;

    public static bool IsInitialized
    {
        // True only after OnInitialized has stored the store; BuyItem does nothing until then.
        get { return store != null; }
    }

    void Awake()
    {
        Product[] products = Array.ConvertAll(ProductIDs, id => new Product { id = id, type = ProductType.Consumable });
        Store.Initialize(this, products);
    }

    public static decimal GetPrice(int index)
    {
        // Index 0 or 1 selects item01 or item02 in store.products; the store must already be
        // initialized.
        return Array.Find(store.products, p => p.id == ProductIDs[index]).price;
    }

    public void BuyItem(int index)
    {
        if (IsInitialized)
        {
            store.Purchase(ProductIDs[index]);
        }
    }

    public void OnInitialized(Store initialized)
    {
        store = initialized;
    }

    public void OnPurchaseComplete(Product product)
    {
        // iapDel must be set before a purchase completes or fails, since both callbacks invoke it
        // directly.
        iapDel((int)IAPEvents.Complete, product.id);
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        iapDel((int)IAPEvents.Failed, product.id);
    }
}
