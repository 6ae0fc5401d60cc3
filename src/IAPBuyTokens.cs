/*
 * Buy button for one consumable in-app product: Start shows the price of product _productIndex, a
 * click starts the purchase, and only a successful result sends analytics and adds _tokensGiven
 * tokens.
 */
using UnityEngine;
using static TelritiaTool;

public class IAPBuyTokens : MonoBehaviour {
    public int _tokensGiven;
    public int _productIndex;

	void Start () {
        transform.FindChild("Price").GetComponent<UILabel>().text = IAPManager.getObjectPrice(_productIndex);
	}

    void OnClick()
    {
        IAPManager.purchaseConsumableProduct(_productIndex, completeHandle);
    }

    void completeHandle(bool result)
    {
        if (result)
        {
            Skianalytics.Instance.SendIAPAttempt(_productIndex);
            RunTimeData.Instance.Token += _tokensGiven;
        }
    }
}
