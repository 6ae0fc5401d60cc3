/*
 * Shows the flag of the current season track's nation on this sprite, using NationManager's
 * mapping.
 */
using UnityEngine;

public class SeasonInitTrackFlag : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        this.transform.GetComponent<UISprite>().spriteName = NationManager.getSpriteNameForNation(RunTimeData.Instance.TrackNations[SeasonData.Instance.CurrentTrack]);
	}
}
