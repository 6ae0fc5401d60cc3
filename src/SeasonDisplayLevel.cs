/*
 * Writes the player's league name into this object's label when started.
 */
using UnityEngine;

public class SeasonDisplayLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {

        string toDisplay;
        // Any level other than PRO or CHAMPION is shown as ROOKIE.
        switch (RunTimeData.Instance.Profil.Level)
        {
            case PlayerProfil.eLevel.PRO:
                toDisplay = "PRO";
                break;
            case PlayerProfil.eLevel.CHAMPION:
                toDisplay = "CHAMPION";
                break;
            default:
                toDisplay = "ROOKIE";
                break;
        }
        this.transform.GetComponent<UILabel>().text = toDisplay;
	}
}
