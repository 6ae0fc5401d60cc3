/*
 * Posts the player's time-trial result as a message through FBManager when clicked. If already
 * connected, it posts at once. Otherwise it starts a login and sets _wantPost, so Update posts
 * when the connection appears; the first time, it also requests publish permission, tracked by the
 * saved "fbpub" flag. After posting it shows _Done and destroys its own object.
 */
using UnityEngine;

public class FBPostScore : MonoBehaviour {


	public GameObject _Done;

	private bool _wantPost = false;

	// Use this for initialization
	void OnEnable () {
		_Done.SetActive(false);
	}
	
	void OnClick () {

		if(TelritiaTool.FBManager.IsConnected())
		{
			PostScore();
			_Done.SetActive(true);
			Destroy(gameObject);
		}
		else
		{
			TelritiaTool.FBManager.Login( new string[] {"basic_info", "email"} );
			_wantPost = true;
		}
	}

	void Update()
	{
		if(_wantPost && TelritiaTool.FBManager.IsConnected())
		{
			if(!ES2.Exists("fbpub"))
			{
				ES2.Save(true,"fbpub");
				FacebookCombo.reauthorizeWithPublishPermissions( new string[] { "publish_actions" }, FacebookSessionDefaultAudience.Friends  );
			}

			PostScore();
			_Done.SetActive(true);
			Destroy(gameObject);
			_wantPost = false;
		}
	}

	private void PostScore()
	{
		// Reads the formatted time from the TimeTrialArray on the parent, so this object must sit
		// under one whose init has already run.
		string time = transform.parent.GetComponent<TimeTrialArray>().PlayerTimeInString;

		TelritiaTool.FBManager.PostMsg("I just did "+time+" on "+RunTimeData.Instance.TrackNames[RunTimeData.Instance.CurrentTrackNumber]+" in Top Ski Racing 2014! Can you do better?",
		                             "https://play.google.com/store/apps/details?id=com.telritia.skiracing",
		                             "https://play.google.com/store/apps/details?id=com.telritia.skiracing");
	}
}
