/*
 * Holds one track button's best time, leaderboard ID and labels, which PlayOnlineGetScores fills
 * in. On click, it sets up an online run and loads that track's scene.
 */
using UnityEngine;

// Chaque bouton pour démarer une track contient ce script
public class PlayOnlineTrackButton : MonoBehaviour 
{
    // Label montrant le temps à battre
    public UILabel _timeToBeatLabel;

    public UILabel _rankLabel;

    public int _trackNumber;

    /// <summary>
    /// The -1 default is what gets passed as the best score to the run when no time was loaded.
    /// </summary>
    private float _bestTime = -1;
    
    public float BestTime
    {
        set
        {
            _bestTime = value;
        }
    }

    public string LeaderboardID
    {
        get;
        set;
    }

    public string FormattedString
    {
        set
        {
            _timeToBeatLabel.text = value;
        }
    }

    public string FormattedRank
    {
        set
        {
            _rankLabel.text = value;
        }
    }

    private void OnClick()
    {
        RunTimeData.Instance.CurrentTrackNumber = _trackNumber;

        RunTimeData.Instance.CurrentLeaderboard = LeaderboardID;
        RunTimeData.Instance.GameMod = RunTimeData.eGameMod.PLAYONLINE;

        RunTimeData.Instance.CurrentBestScore = _bestTime;
        // Scene names are Track plus the number, so track 3 loads Track3.
        Application.LoadLevel("Track"+_trackNumber);
    }
}
