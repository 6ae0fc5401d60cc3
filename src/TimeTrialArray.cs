/*
 * Fills the time-trial result panel with the player's time, or "disqualified", and the best time.
 * CurrentBestScore is kept in hundredths of a second. If a stored best beats this run, it is shown
 * and the record markers are hidden; otherwise this run becomes the best.
 */
using UnityEngine;

public class TimeTrialArray : MonoBehaviour {

	public UILabel 		_time;
	public UILabel		_bestTime;
	public GameObject[]	_record;

	/// accesseur
	public string PlayerTimeInString { get; set; }

	public void init(float playerTime)
	{
		string time = (playerTime < float.MaxValue ? ResultArray.getTimeInString(playerTime):"disqualified");
		_time.text = time;
		PlayerTimeInString = time;

		//best score
		if(RunTimeData.Instance.CurrentBestScore > 0.1f && RunTimeData.Instance.CurrentBestScore < playerTime*100.0f)
		{
			_bestTime.text = ResultArray.getTimeInString(RunTimeData.Instance.CurrentBestScore/100.0f);
			// distrtoy the record triangle
			foreach(GameObject go in _record)
			{
				go.SetActive(false);
			}
		}
		else
		{
			_bestTime.text = time;
			RunTimeData.Instance.CurrentBestScore = playerTime*100.0f;
		}

		//ad
		if(playerTime < float.MaxValue)
		{
			TelritiaTool.AdManager.showAd(RunTimeData.Instance.TrackDone == 1 ? "race1":"race2");
		}

		if(time == "disqualified")
		{
			foreach(GameObject go in _record)
			{
				go.SetActive(false);
			}
			// A disqualified run also loses the post button, which must be a child named FBPost.
			Destroy(transform.FindChild("FBPost").gameObject);
		}

		SkiAchOverload.timeTrialFinish(playerTime);
	}
}
