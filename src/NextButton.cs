/*
 * After a race, loads Result once the season is cleared and Season otherwise; outside season mode
 * it loads PlayOnline.
 */
using UnityEngine;

public class NextButton : MonoBehaviour {

	void OnClick()
	{
		if(RunTimeData.Instance.GameMod == RunTimeData.eGameMod.SEASON)
		{
			if(SeasonData.Instance.SeasonClear)
			{
				Application.LoadLevel("Result");
			}
			else
			{
				Application.LoadLevel("Season");
			}
		}
		else
		{
			Application.LoadLevel("PlayOnline");
		}
	}
}
