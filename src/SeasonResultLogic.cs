/*
 * Passes the result labels to SeasonData to clear the season, then drops SeasonClear so the
 * ranking screen stops redirecting here.
 */
using UnityEngine;

public class SeasonResultLogic : MonoBehaviour {

    public UILabel _first;
    public UILabel _second;
    public UILabel _third;
    public UILabel _reward;

	// Use this for initialization
	void Start () {
        SeasonData.Instance.ClearTheSeason(_first, _second, _third, _reward);
        SeasonData.Instance.SeasonClear = false;
	}
}
