/*
 * Resumes the skier and leaves the race. Season mode first scores the race through ForceFinished
 * and then loads Season. Practice returns to Season, and any other mode goes to PlayOnline.
 */
using UnityEngine;

public class GiveupButton : MonoBehaviour {

	void OnClick()
	{
		SkierController.Instance.Resume();

		if(RunTimeData.Instance.GameMod == RunTimeData.eGameMod.SEASON)
		{
			SeasonData.Instance.ForceFinished();
			Application.LoadLevel("Season");
		}
		else if(RunTimeData.Instance.GameMod == RunTimeData.eGameMod.PRACTICE)
		{
			Application.LoadLevel("Season");
		}
		else
		{
			Application.LoadLevel("PlayOnline");
		}
	}
}
