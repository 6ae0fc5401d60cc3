/*
 * Static wrapper that loads leaderboard scores and submits race times. loadScores registers
 * scoresLoaded as the callback, which sets LoadState to LOADED or FAIL. Reading Scores resets the
 * state to NOT_LOADED, so each load result is seen only once. When the player isn't signed in,
 * submitTime keeps a local best per level with ES2 instead.
 */
using UnityEngine;
using System.Collections.Generic;


public static class LeaderboardManagerOverload {

	public enum eScoreStates{ NOT_LOADED, LOADED, FAIL };
	private static List<TelritiaScore> _scores;
	private static eScoreStates		 _loadState = eScoreStates.NOT_LOADED;

	public static eScoreStates LoadState { get { return _loadState; } }
	public static List<TelritiaScore> Scores { get { _loadState = eScoreStates.NOT_LOADED; return _scores; } }

	public static void loadScores( string leaderboardID)
	{	
		TelritiaTool.LeaderBoardManager.retrieveScoresCallBack = scoresLoaded;
		TelritiaTool.LeaderBoardManager.LoadScores(leaderboardID);
	}

	public static long convertToMillisecond( float time )
	{
		return (long) (time * 1000);
	}

	public static void submitTime( float score, string leaderboardID )
	{
		// Times are scaled by 100 here and by 10 more on submission. For example, 12.345 s is sent
		// as 12345 but stored locally as 1234 hundredths.
		score *= 100;

		if(TelritiaTool.LeaderBoardManager.IsSignedIn())
		{
			TelritiaTool.LeaderBoardManager.SubmitScore(leaderboardID, (long) (score*10) );
		}
		else
		{
			// The local record is replaced when the score is below CurrentBestScore or when
			// nothing is yet stored for this level.
			if( RunTimeData.Instance.CurrentBestScore > score ||
			   !ES2.Exists("time"+Application.loadedLevelName))
			   {
				ES2.Save((long) score, "time"+Application.loadedLevelName);
			   }
		}
	}

	// callbacks

	private static void scoresLoaded(List<TelritiaScore> scores)
	{
		if(scores != null)
		{
			_loadState = eScoreStates.LOADED;
			_scores = scores;
			
			foreach(TelritiaScore score in scores)
			{
				UIDebug.Log(score.rank.ToString(), 10f );
			}
		}
		else
		{
			_loadState = eScoreStates.FAIL;
		}
	}
}
