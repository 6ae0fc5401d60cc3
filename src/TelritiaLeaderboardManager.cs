/*
 * Connects to Google Play Games through PlayGameServices calls and GPGManager events, and Start
 * subscribes the score events. LoadScores or LoadMyScores sets _myscore and clears isAvailable.
 * The result is converted to TelritiaScore entries and passed to retrieveScoresCallBack, filtered
 * to the local player when _myscore is set. Login with a handle subscribes the authentication
 * events for a single answer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TelritiaScore
{
    public string playerID;
    public long score;
    public int rank;
}

public class TelritiaLeaderBoardManager
{
    public bool isAvailable { get; set; }
    /// <summary>
    /// Called directly with the results, or with null on failure, so it must be set before any load
    /// finishes.
    /// </summary>
    public Action<List<TelritiaScore>> retrieveScoresCallBack;

	Action<bool> loginHandle;
	
    /// <summary>
    /// Shared by both load methods, so a second load started before the first returns decides how
    /// both results are filtered.
    /// </summary>
    bool _myscore;

    public void Start()
    {
        GPGManager.loadScoresSucceededEvent += retrieveScores;
        GPGManager.loadScoresFailedEvent += failRetrieveScores;
        GPGManager.submitScoreFailedEvent += failSubmit;
        GPGManager.submitScoreSucceededEvent += succeedSubmit;
        isAvailable = true;
    }

    void failSubmit(string obj, string msg)
    {
    }

    void succeedSubmit(string msg, object obj)
    {
    }

    void OnLoginSuccess(string msg)
	{
		// The handle runs before the handlers unsubscribe, then is cleared, so each Login call
		// gets one answer.
		loginHandle( true );
        GPGManager.authenticationFailedEvent -= OnLoginFailed;
        GPGManager.authenticationSucceededEvent -= OnLoginSuccess;
		loginHandle = null;
    }
	
    void OnLoginFailed(string msg)
	{
		loginHandle( false );
        GPGManager.authenticationFailedEvent -= OnLoginFailed;
        GPGManager.authenticationSucceededEvent -= OnLoginSuccess;
		loginHandle = null;
    }
	
	public bool IsSignedIn()
	{
        return PlayGameServices.isSignedIn();
	}

	public void Login( Action<bool> handle )
	{
		loginHandle = handle;

        // Removing the handlers first keeps repeated Login calls from subscribing them twice.
        GPGManager.authenticationSucceededEvent -= OnLoginSuccess;
        GPGManager.authenticationFailedEvent -= OnLoginFailed;
        GPGManager.authenticationSucceededEvent += OnLoginSuccess;
        GPGManager.authenticationFailedEvent += OnLoginFailed;
        Login();
	}
	
    public void Login()
    {
        PlayGameServices.attemptSilentAuthentication();
    }

    public void SubmitScore(string leaderboardID, long score)
    {
        // When the player is not signed in, the score is dropped without an error or a retry.
        if (PlayGameServices.isSignedIn())
		{
            PlayGameServices.submitScore(leaderboardID, score);
		}
    }

    public void LoadScores(string leaderboardID)
    {
        _myscore = false;
        isAvailable = false;
        PlayGameServices.loadScoresForLeaderboard(leaderboardID, GPGLeaderboardTimeScope.AllTime, false, false);
    }

    public void LoadMyScores(string leaderboardID)
    {
        _myscore = true;
        isAvailable = false;
        // Same request as LoadScores, except that the last flag is true.
        PlayGameServices.loadScoresForLeaderboard(leaderboardID, GPGLeaderboardTimeScope.AllTime, false, true);
    }

	public void ShowOverlay()
	{
		PlayGameServices.showLeaderboards();
	}
	
	private void retrieveScores(List<GPGScore> scores)
	{
        List<TelritiaScore> scoreList = new List<TelritiaScore>();
		foreach(GPGScore score in scores)
		{
            TelritiaScore entry = new TelritiaScore();
            entry.playerID = score.displayName;
            entry.score = score.value;
            entry.rank = (int)score.rank;
            scoreList.Add(entry);
		}
        // isAvailable becomes true again before the callback runs, on success and on failure
        // alike.
        isAvailable = true;
        if (_myscore)
        {
            List<TelritiaScore> list = new List<TelritiaScore>();
            TelritiaScore myscore = extractPlayerScore(scoreList);
            // If the local player is not found, the callback receives an empty list rather than
            // null.
            if (myscore != null)
                list.Add(myscore);
            retrieveScoresCallBack(list);
        }
        else
        {
            retrieveScoresCallBack(scoreList);
        }
	}
	
    private void failRetrieveScores(string obj, string msg)
	{
        isAvailable = true;
        retrieveScoresCallBack(null);
	}
	
    private TelritiaScore extractPlayerScore(List<TelritiaScore> scoreList)
	{
        if (scoreList != null)
        {
            foreach (TelritiaScore score in scoreList)
            {
                // Matches on display name, because entries keep only displayName as playerID.
                if (score.playerID == PlayGameServices.getLocalPlayerInfo().name)
                {
                    return score;
                }
            }
        }
		return null;
	}
}
