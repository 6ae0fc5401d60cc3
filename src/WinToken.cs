/*
 * Grants one token per result screen when ResultArray allows it, then clears the flag.
 */
using UnityEngine;

public class WinToken : MonoBehaviour {

	void OnClick()
	{
		if(ResultArray.TokenWin)
		{
			RunTimeData.Instance.Token++;
			ResultArray.TokenWin = false;
		}
	}
}
