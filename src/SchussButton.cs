/*
 * Exposes whether the schuss button is held through the static OnSchuss. The flag is cleared on
 * Start and updated on every press and release. WasEnable mirrors its value onto the UIButton's
 * isEnabled.
 */
using UnityEngine;

public class SchussButton : MonoBehaviour {

	private bool 	_wasenable = true;

	public static bool OnSchuss {get;set;}

	bool WasEnable
	{
		get{ return _wasenable; }
		set
		{
			_wasenable = value;

			if(!_wasenable)
			{
				transform.GetComponent<UIButton>().isEnabled = false;
			}
			else
			{
				transform.GetComponent<UIButton>().isEnabled = true;
			}
		}
	}

	// Use this for initialization
	void Start () {

		OnSchuss = false;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnPress(bool isPressed)
	{		
		OnSchuss = isPressed;
	}

}
