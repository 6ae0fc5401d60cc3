/*
 * Fills up to twenty ranking rows from the season ranking. It then either moves to the result
 * screen when the season is clear, or may show the rating popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonRankingDisplay : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        List<KeyValuePair<int, int>> rankingSorted = SeasonData.Instance.Ranking;
       
        // Both bounds apply, so a ranking of 12 entries fills rows 00 to 11 and leaves the
        // remaining rows untouched.
        for (int i = 0; i < 20 && i < rankingSorted.Count; ++i)
        {
            Transform rank = this.transform.FindChild(((i < 10) ? "0" : string.Empty) + i);
                
            rank.FindChild("Position").GetComponent<UILabel>().text = "#" + (i + 1);
            if (rankingSorted [i].Key == 19)
            {
                rank.FindChild("Name").GetComponent<UILabel>().text = "You";
            } else
            {
                rank.FindChild("Name").GetComponent<UILabel>().text = SeasonData.Instance._IANames[rankingSorted [i].Key];
            }
            rank.FindChild("Points").GetComponent<UILabel>().text = rankingSorted [i].Value.ToString();
        }

        // SeasonResultLogic clears this flag, so coming back here after the result screen does not
        // load it again.
        if (SeasonData.Instance.SeasonClear)
        {
            Application.LoadLevel("Result");
        }
        // A la fin de la saison 1 : 
        //      si le joueur n'a pas noté le jeu 
        // on affiche une popup pour le prier de le faire
        else if (RunTimeData.Instance.TrackDone >= 2)
        {
            // The counter is reset even when the game was already reviewed.
            RunTimeData.Instance.TrackDone = 0;
            if (!RunTimeData.Instance.DidReview)
            {
                GameObject popup = (GameObject)Instantiate(Resources.Load("Popup"));
                popup.transform.parent = transform.root.GetChild(0);
                // Assigning the parent keeps the world scale, so the local scale is set back to 1
                // under the new parent.
                popup.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }
}
