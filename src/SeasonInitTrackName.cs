/*
 * Writes the current season track's name, upper-cased, into this object's label.
 */
using UnityEngine;

public class SeasonInitTrackName : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        this.transform.GetComponent<UILabel>().text = RunTimeData.Instance.TrackNames[SeasonData.Instance.CurrentTrack].ToUpper();
	}
}
