/*
 * Fills twenty ranking rows, named 00 to 19, with each entry's name and points from the season
 * ranking.
 */
using UnityEngine;

public class SeasonDisplayRanking : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        // Ranking must hold at least 20 entries, since the loop indexes it without a bound check.
        for (int i = 0; i < 20; ++i)   
        {
            Transform rank = this.transform.FindChild((i<10) ? "0" + i : i.ToString());
            // Key 19 marks the player's own entry, and any other key indexes _IANames.
            if (SeasonData.Instance.Ranking[i].Key == 19)
            {
                rank.FindChild("Name").GetComponent<UILabel>().text = "You";
            }
            else
            {
                rank.FindChild("Name").GetComponent<UILabel>().text = SeasonData.Instance._IANames[SeasonData.Instance.Ranking[i].Key];
            }
             
            rank.FindChild("Points").GetComponent<UILabel>().text = SeasonData.Instance.Ranking[i].Value.ToString();
            
        }
	}
}
