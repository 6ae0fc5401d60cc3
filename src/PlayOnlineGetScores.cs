using UnityEngine;
using System.Collections.Generic;

// Récupère le temps à battre pour chaque track 
// et les stocks dans les boutons associés 
public class PlayOnlineGetScores : MonoBehaviour 
{
    public List<string> _trackLBListAndroid;

    public List<string> _trackLBListIOS;
	
    public List<string> _trackLBListAmazon;

    // Nombre de la track actuelle 
    // (celle pour laquelle on charge les scores)
    private int _currentTrackNb;
    
	// Use this for initialization
	void Start () 
    {
		int buttonNb = 1;
        // Quand des score sont récupérés, on les traite avec cette méthode
        TelritiaTool.LeaderBoardManager.retrieveScoresCallBack = scoreHandleCallBack;

        if (this.getLeaderBoardByPlateform().Count > 0)
        {
            foreach (string leaderboard in this.getLeaderBoardByPlateform())
            {
                transform.FindChild("Button" + buttonNb).FindChild("Go").GetComponent<PlayOnlineTrackButton>().LeaderboardID = leaderboard;
                ++buttonNb;
            }
            loadScores();
        }
        
        // A la fin de la saison 1 : 
        //      si le joueur n'a pas noté le jeu 
        // on affiche une popup pour le prier de le faire
        if (RunTimeData.Instance.TrackDone >= 2)
        {
                RunTimeData.Instance.TrackDone = 0;
                if (!RunTimeData.Instance.DidReview)
                {
                    GameObject popup = (GameObject)Instantiate(Resources.Load("Popup"));
                    popup.transform.parent = transform.root.GetChild(0);
                    popup.transform.localScale = new Vector3(1f, 1f, 1f);
                }
        }
        
	}

    // loadScores : récupère le meilleur score du join
    // pour la track associée. 
    // Une fois le score récupéré, charge les scores communautaires
	// en appelant la fonction worldScoreHandleCallBack
	// Si non connecté : lit le score en local
    private void loadScores()
    {
        if (TelritiaTool.LeaderBoardManager.IsSignedIn())
        {
            TelritiaTool.LeaderBoardManager.LoadMyScores(getLeaderBoardByPlateform()[_currentTrackNb]);
        }
        else
        {
            while (_currentTrackNb < getLeaderBoardByPlateform().Count)
            {
                if (ES2.Exists("timeTrack" + _currentTrackNb))
                {
                    long time = ES2.Load<long>("timeTrack" + _currentTrackNb);
                    long seconds = time / 100;
                    long min = seconds / 60;
                    long centiemes = time - seconds * 100;
                    PlayOnlineTrackButton trackButton = transform.FindChild("Button" + (_currentTrackNb + 1)).FindChild("Go").GetComponent<PlayOnlineTrackButton>();
                    trackButton.BestTime = time;
                    seconds -= min * 60;
                    trackButton.FormattedString = min + ":" + ((seconds < 10) ? "0" : string.Empty) + seconds + ":" + ((centiemes < 10) ? "0" : string.Empty) + centiemes;
                }
                ++_currentTrackNb;
            }
        }
    }

    // scoreHandleCallBack : prend une liste de 1 score (celui du joueur) et met à jour le bouton
    // Une fois toutes les tracks traitées, charge les scores communautaires
    private void scoreHandleCallBack(List<TelritiaScore> scoreList)
    {
        ++_currentTrackNb;
        if (scoreList != null && scoreList.Count > 0)
        {
            // The score is submitted in milliseconds: read it as hundredths.
            long score = scoreList[0].score / 10;
            long time = score / 100;
            long min = time / 60;
            long centiemes = score - time * 100;
            PlayOnlineTrackButton trackButton = transform.FindChild("Button" + _currentTrackNb).FindChild("Go").GetComponent<PlayOnlineTrackButton>();
            trackButton.BestTime = score;
            time -= min * 60;
            trackButton.FormattedString = min + ":" + ((time < 10) ? "0" : string.Empty) + time + ":" + ((centiemes < 10) ? "0" : string.Empty) + centiemes;
            trackButton.FormattedRank = "#" + scoreList[0].rank;
        }

        if (_currentTrackNb < getLeaderBoardByPlateform().Count)
        {
            TelritiaTool.LeaderBoardManager.LoadMyScores(getLeaderBoardByPlateform()[_currentTrackNb]);
        }
        else
        {
            _currentTrackNb = 0;
            TelritiaTool.LeaderBoardManager.retrieveScoresCallBack = worldScoreHandleCallBack;
            TelritiaTool.LeaderBoardManager.LoadScores(getLeaderBoardByPlateform()[_currentTrackNb]);
        }
    }
    
    // worldScoreHandleCallBack: prend une liste de 1 score et met à jour les titres
    private void worldScoreHandleCallBack(List<TelritiaScore> scoreList)
    {
        ++_currentTrackNb;
        if (scoreList != null && scoreList.Count > 0)
        {
            long score = scoreList[0].score / 10;
            long time = score / 100;
            long min = time / 60;
            long centiemes = score - time *100;

            time -= min * 60;
            transform.FindChild("Button" + _currentTrackNb).FindChild("BestPlayer").FindChild("Label").GetComponent<UILabel>().text = scoreList[0].playerID;
            transform.FindChild("Button" + _currentTrackNb).FindChild("BestTime").FindChild("Time").GetComponent<UILabel>().text = min + ":" + ((time < 10) ? "0" : string.Empty) + time + ":" + ((centiemes < 10) ? "0" : string.Empty) + centiemes;
        }

        // appel récursif...
        if (_currentTrackNb < getLeaderBoardByPlateform().Count)
        {
            TelritiaTool.LeaderBoardManager.LoadScores(getLeaderBoardByPlateform()[_currentTrackNb]);
        }

    }
// Méthodes qui permettent de retourner un LeaderBoardID 
// en fonction de la track courante
    private List<string> getLeaderBoardByPlateform()
    {
#if UNITY_ANDROID
        return _trackLBListAndroid;
#elif UNITY_IOS
        return _trackLBListIOS;
#elif UNITY_WP8
        return null;
#elif UNITY_AMAZON
        return _trackLBListAmazon;
#else
        return _trackLBListAndroid;
#endif
    }
}
