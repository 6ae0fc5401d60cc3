/*
 * On click, and only while _activated is set, starts a consumable or non-consumable purchase of
 * _productID through TelritiaTool.IAPManager. The result is then sent to this object's components
 * as OnSuccessBuy or OnFailBuy.
 */
using UnityEngine;


public class TelritiaClickAndBuy : MonoBehaviour
{
    public int _productID;
    public bool _consumable;
    public bool _activated = true;

    private void OnClick()
    {
        if(_activated)
        {
            if (_consumable)
                TelritiaTool.IAPManager.purchaseConsumableProduct(_productID, purchaseEnded);
            else
                TelritiaTool.IAPManager.purchaseNonConsumableProduct(_productID, purchaseEnded);
        }
    }

    void purchaseEnded(bool result)
    {
        if(result)
        {
            SendMessage("OnSuccessBuy");
        }
        else
        {
            SendMessage("OnFailBuy");
        }
    }
}
