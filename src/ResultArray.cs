/*
 * Builds the race result table and its season scoring. init adds the player under ID 19 to
 * NextRaceTimes and sorts the list by time. It then fills child rows named by index, records the
 * player's place in LastPosition, and allows one token win if the player finished.
 * incrementRanking turns the sorted order into points for SeasonData. OnFinished relabels the
 * table to show season points.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultArray : MonoBehaviour {

	private static int	_lastPosition;
	private static bool	_canWinToken;

	public static int LastPosition { get { return _lastPosition; } set { _lastPosition = value; } }
	public static bool TokenWin { get{return _canWinToken; } set { _canWinToken=value;} }

	public void init(float playerTime)
	{
		// The player always uses ID 19, which the display code shows as "You".
		RunTimeData.Instance.NextRaceTimes.Add(new KeyValuePair<int, float>(19, playerTime));
		RunTimeData.Instance.NextRaceTimes.Sort(sortTimes);

		displayTimes();

		_canWinToken = false;
		// float.MaxValue marks a disqualified run, which gets no ad and no token.
		if(playerTime < float.MaxValue)
		{
			if(TelritiaTool.AdManager != null)
				TelritiaTool.AdManager.showAd(RunTimeData.Instance.TrackDone == 1 ? "race1":"race2");

			_canWinToken = true;
		}
	}

	/// <summary>
	/// Ascending by time, so disqualified float.MaxValue entries end up last.
	/// </summary>
	private int sortTimes(KeyValuePair<int, float> a, KeyValuePair<int, float> b) {
		return a.Value.CompareTo(b.Value);
	}

	private void displayTimes()
	{
		for (int i = 0; i < RunTimeData.Instance.NextRaceTimes.Count; i++) {

			// Row i is the child named by i, so the table needs at least as many children as there
			// are entries.
			Transform tr = transform.FindChild(i.ToString());

			//name
			if(RunTimeData.Instance.NextRaceTimes[i].Key == 19)
			{
				tr.FindChild("Name").GetComponent<UILabel>().text = "You";
			}
			else
			{
				tr.FindChild("Name").GetComponent<UILabel>().text = SeasonData.Instance._IANames[RunTimeData.Instance.NextRaceTimes[i].Key];
			}

			//avatarID
			tr.gameObject.AddComponent<SavePlayerID>().PlayerID = RunTimeData.Instance.NextRaceTimes[i].Key;

			if(RunTimeData.Instance.NextRaceTimes[i].Key == 19)
			{
				// Stores a 1-based place, so index 0 becomes 1.
				_lastPosition = i+1;
			}

			//time
			if(RunTimeData.Instance.NextRaceTimes[i].Value >= float.MaxValue)
			{
				tr.FindChild("Time").GetComponent<UILabel>().text = "disqualified";
			}
			else
			{
				tr.FindChild("Time").GetComponent<UILabel>().text = getTimeInString(RunTimeData.Instance.NextRaceTimes[i].Value);
			}
		}
	}

	public static void incrementRanking( bool decrement = false )
	{
		List<KeyValuePair<int, int>> pointResult = new List<KeyValuePair<int, int>>();

		for (int i = 0; i < RunTimeData.Instance.NextRaceTimes.Count; i++) {
			// Points follow list order, so NextRaceTimes must already be sorted; the entry at
			// index 2 earns 60.
			pointResult.Add(new KeyValuePair<int, int>(RunTimeData.Instance.NextRaceTimes[i].Key, getPointNumberByRanking(i)));
		}

		// With decrement set, the same points are taken back through RaceRetry instead of added.
		if(decrement)
			SeasonData.Instance.RaceRetry(pointResult);
		else
			SeasonData.Instance.RaceFinished(pointResult);
	}

	/// <summary>
	/// Places 1 to 10 score 100 down to 26, and any later index scores 0.
	/// </summary>
	private static int getPointNumberByRanking( int index )
	{
		switch(index)
		{
		case 0:
			return 100;
				
		case 1:
			return 80;

		case 2:
			return 60;

		case 3:
			return 50;

		case 4:
			return 45;

		case 5:
			return 40;

		case 6:
			return 36;

		case 7:
			return 32;

		case 8:
			return 29;

		case 9:
			return 26;
		}
		
		return 0;
	}

	public static string getTimeInString(float time)
	{
		// Example: 83.456 gives 83 s, 1 min and 45 cs, formatted as 01:23:45; the fraction is
		// truncated, not rounded.
		int Secondes = (int) time;
		int Minutes = Secondes / 60;
		int Centisecondes = (int)((time - Secondes) * 100);
		
		string title = Minutes.ToString("00") + ":" + (Secondes - (Minutes * 60)).ToString("00") + ":" + Centisecondes.ToString("00");
		
		return title;
	}

	public static string getTimeInStringInSeconds(float time)
	{
		// Same as above without minutes, so 83.456 gives 83:45.
		int Secondes = (int) time;
		
		int Centisecondes = (int)((time - Secondes) * 100);
		
		string title = Secondes.ToString("00") + ":" + Centisecondes.ToString("00");
		
		return title;
	}

	public void OnFinished()
	{
		transform.FindChild("ResultLine").FindChild("Time").GetComponent<UILabel>().text = "Points";

		// Assumes the ranking holds at least 20 entries; any key above 18 is shown as the player.
		KeyValuePair<int, int>[] keyVals = SeasonData.Instance.Ranking.ToArray();

		for (int i = 0; i < 20; i++) {
			
			Transform tr = transform.FindChild(i.ToString());
			
			//name
			if(keyVals[i].Key > 18)
			{
				tr.FindChild("Name").GetComponent<UILabel>().text = "You";
			}
			else
			{
				tr.FindChild("Name").GetComponent<UILabel>().text = SeasonData.Instance._IANames[keyVals[i].Key];
			}
			
			//time
			tr.FindChild("Time").GetComponent<UILabel>().text = keyVals[i].Value.ToString();
		}
	}
}
