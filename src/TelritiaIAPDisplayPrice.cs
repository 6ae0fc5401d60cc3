/*
 * At Start, fills this object's UILabel with the price for _index.
 */
using UnityEngine;

public class TelritiaIAPDisplayPrice : MonoBehaviour
{
    public int _index;

	private void Start () 
    {
        transform.GetComponent<UILabel>().text = TelritiaTool.IAPManager.getObjectPrice(_index);
	}
}
