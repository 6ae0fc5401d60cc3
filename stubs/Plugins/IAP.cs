// Stand-in for the in-app billing plug-in: it holds no products and answers every purchase unpaid,
// unless a test's own call adds products, makes purchases pay or leaves purchases to restore.
using System;
using System.Collections.Generic;
using System.Linq;

public class IAPProduct
{
    public string productId;
    public string price;
}

public static class IAP
{
    public static readonly List<IAPProduct> storeProducts = new List<IAPProduct>();
    public static bool purchasesPay;
    public static readonly List<string> restorable = new List<string>();
    public static readonly List<string> purchased = new List<string>();

    public static void init(string androidPublicKey) { }

    public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
    {
        completionHandler(storeProducts.Where(p => androidSkus.Contains(p.productId)).ToList());
    }

    public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler) { Purchase(productId, completionHandler); }

    public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler) { Purchase(productId, completionHandler); }

    static void Purchase(string productId, Action<bool, string> completionHandler)
    {
        if (purchasesPay) purchased.Add(productId);
        completionHandler(purchasesPay, purchasesPay ? productId : "unpaid");
    }

    public static void restoreCompletedTransactions(Action<string> completionHandler)
    {
        foreach (string productId in restorable) completionHandler(productId);
    }
}
