/*
 * Wraps the IAP plugin. Start stores the per-store product id arrays, loads the owned-id list
 * saved under "PBHT" and requests product data; the callback later fills the price cache.
 * Index-based methods map an index to the Android or iOS id for the running platform. Only one
 * purchase can run at a time, guarded by _lock and _completePurchaseHandle. Successful
 * non-consumable buys and restores append to the owned list and save it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TelritiaIAPManager
{
    /// <summary>
    /// Null until the product data request completes; getObjectPrice returns "---" until then.
    /// </summary>
    private List<IAPProduct> _productsInfo;
    private List<string> _productBought;

    string _androidKey;
    string[] _androidProductIdentifier;
    string[] _iOSProductIdentifier;
    string[] _amazonProductIdentifier;
    string[] _WP8ProductIdentifier;
    string[] _fortumoProductIdentifier;
    string[] _fortumoAppSecrets;

    /// <summary>
    /// The plugin's result callback receives no product id, so the id being bought is kept here for
    /// nonConsumableProductBuyResult.
    /// </summary>
    string _currentNonConsumableProduct;

    Action<bool> _completePurchaseHandle;

    /// <summary>
    /// Set while a purchase is in flight. Purchase calls made meanwhile are ignored and their
    /// handle is never called.
    /// </summary>
    bool _lock;

    public void Start(string androidKey, string[] androidProductIdentifier, string[] iOSProductIdentifier, string[] amazonProductIdentifier, string[] WP8ProductIdentifier, string[] fortumoProductIdentifier, string[] fortumoAppSecrets)
    {
        _androidKey = androidKey;
        _androidProductIdentifier = androidProductIdentifier;
        _iOSProductIdentifier = iOSProductIdentifier;
        _amazonProductIdentifier = amazonProductIdentifier;
        _WP8ProductIdentifier = WP8ProductIdentifier;
        _fortumoProductIdentifier = fortumoProductIdentifier;
        _fortumoAppSecrets = fortumoAppSecrets;

        if(TelritiaSave.Exists("PBHT"))
            _productBought = TelritiaSave.LoadList<string>("PBHT");
        else
            _productBought = new List<string>();
        Init();
	}
	
    public string getObjectPrice(string productID)
    {
        if(_productsInfo == null)
            return "---";
        foreach (IAPProduct p in _productsInfo)
        {
            if (p.productId == productID)
            {
                return p.price;
            }
        }
        // Once the list is loaded, an id that is not in it gives an empty string rather than
        // "---".
        return String.Empty;
    }

    public string getObjectPrice(int index)
    {
        // Every platform other than Android uses the iOS id array.
        if(Application.platform == RuntimePlatform.Android)
            return getObjectPrice(_androidProductIdentifier[index]);
        return getObjectPrice(_iOSProductIdentifier[index]);
    }

    void Init()
	{
        IAP.init(_androidKey);
        // The request is asynchronous, so prices appear only after
        // requestProductDataCompletionHandler runs.
        IAP.requestProductData(_iOSProductIdentifier, _androidProductIdentifier,requestProductDataCompletionHandler);
	}

    public void purchaseConsumableProduct(string productId, Action<bool> handle)
	{
        if (!_lock)
        {
            _lock = true;
            _completePurchaseHandle = handle;
            IAP.purchaseConsumableProduct(productId, consumableProductBuyResult);
        }
	}

    public void  purchaseConsumableProduct(int index, Action<bool> handle)
    {
        // On platforms other than Android and iPhone nothing happens, and handle is never called.
        if (Application.platform == RuntimePlatform.Android)
            purchaseConsumableProduct(_androidProductIdentifier[index], handle);
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            purchaseConsumableProduct(_iOSProductIdentifier[index], handle);
    }

    public void purchaseNonConsumableProduct(string productId, Action<bool> handle)
	{
        if (!_lock)
        {
            _lock = true;
            _completePurchaseHandle = handle;
            _currentNonConsumableProduct = productId;
            IAP.purchaseNonconsumableProduct(productId, nonConsumableProductBuyResult);
        }
	}

    public void purchaseNonConsumableProduct(int index, Action<bool> handle)
    {
        if (Application.platform == RuntimePlatform.Android)
            purchaseNonConsumableProduct(_androidProductIdentifier[index], handle);
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
            purchaseNonConsumableProduct(_iOSProductIdentifier[index], handle);
    }

	public void restorePurchase()
	{
        IAP.restoreCompletedTransactions(purchaseRestored);
	}

    public bool IsItemAlreadyBought(int index)
    {
        // The check uses the id from the current platform's array, and falls back to the iOS array
        // on any platform other than Android.
        if (Application.platform == RuntimePlatform.Android)
            return _productBought.Contains(_androidProductIdentifier[index]);
        else
            return _productBought.Contains(_iOSProductIdentifier[index]);
    }

    public bool IsItemAlreadyBought(string id)
    {
        return _productBought.Contains(id);
    }

    void requestProductDataCompletionHandler( List<IAPProduct> productList )
	{
		_productsInfo = productList;
    }

    void consumableProductBuyResult( bool result, string msg)
    {
		// The lock is released before the handle runs, so the handle may start another purchase.
		_lock = false;
        _completePurchaseHandle(result);
    }

    void nonConsumableProductBuyResult(bool result, string msg)
    {
		_lock = false;
        if (result)
        {
            // Ids are saved only on success; a failed purchase just unlocks and reports false.
            _productBought.Add(_currentNonConsumableProduct);
            TelritiaSave.Save<string>(_productBought, "PBHT");
        }
        _completePurchaseHandle(result);
    }

    void purchaseRestored(string result)
    {
        // Runs once per restored id: the id is appended and the whole list is saved again under
        // "PBHT".
        _productBought.Add(result);
        TelritiaSave.Save<string>(_productBought, "PBHT");
    }
}
