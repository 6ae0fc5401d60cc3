/*
 * Keeps the season-mode state: the next track, the difficulty level and each racer's points, all
 * stored in an sSeason that saves and loads itself. On Start it loads a saved season when both
 * "ssninfo" and "ssnrkg" exist, force-finishing the race if WasinTrack is still set; otherwise it
 * generates a new season. Each race, GenerateNextRaceTimes makes the AI times, ResultArray
 * converts the sorted order into points, and RaceFinished or RaceRetry adds or removes them.
 * ClearTheSeason pays the reward and starts a new season.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonData : MonoBehaviour {

	/// <summary>
	/// Season length; CurrentTrack reaching this value sets SeasonClear.
	/// </summary>
	public const int _totalTrackNumber = 12;

	public string[]	_IANames;
	/// <summary>
	/// For each AI racer, x and y are the lower and upper bound of a random offset added to the
	/// base time; indexed like _IANames.
	/// </summary>
	public Vector2[] _IATimeDifference;
	public float[]	_trackTimes;

	//multiplier for time
	public float 	_proTimeFactor;
	public float	_championTimeFactor;

	/// member

	private sSeason _currentSeason;
	
	/// accessors

	public static SeasonData Instance { get; set; }
	public bool SeasonClear { get; set; }


	/// start & initialization methodes
	
	void Awake()
	{
		Instance = this;	
	}

	void Start()
	{
		//initialization
		_currentSeason = new sSeason();

		if(ES2.Exists("ssninfo") && ES2.Exists("ssnrkg"))
		{
			loadSeason();

			if(RunTimeData.Instance.WasinTrack)
			{
				ForceFinished();
			}

			// SeasonClear is recomputed from the loaded track counter.
			if(_currentSeason.CurrentTrack >= _totalTrackNumber)
			{
				SeasonClear = true;
			}
		}
		else
		{
			generateSeason();
		}
	}

	/// save & load methods
	///

	private void loadSeason()
	{
		_currentSeason.load();
	}

	private void saveSeason()
	{
		_currentSeason.save();
	}

	private void rebuildRanking()
	{
		_currentSeason.rebuildRanking();
	}

	/// Season generation

	private void generateSeason()
	{
		_currentSeason.CurrentTrack = 0;
		// Takes the profile's current level, so an upgrade made in ClearTheSeason applies to the
		// next season.
		_currentSeason.Level = RunTimeData.Instance.Profil.Level;

		_currentSeason.initRanking(_IANames);

		saveSeason();
	}

	/// accessors
	public PlayerProfil.eLevel Level
	{
		get
		{
			return _currentSeason.Level;
		}
	}

	public int CurrentTrack
	{
		get
		{
			return _currentSeason.CurrentTrack;
		}
		set
		{
			_currentSeason.CurrentTrack = value;
		}
	}

	public List<KeyValuePair<int, int>> Ranking
	{
		get
		{
			// Every read rebuilds the ranking first, so loops that read it, such as
			// getPointsForPlayer, rebuild it on each access.
			rebuildRanking();
			return _currentSeason.Ranking;
		}
	}

	/// methods

	/// called when a race is finished
	public void RaceFinished( List<KeyValuePair<int, int>> results)
	{
		Skianalytics.Instance.SendProgressionHit(_currentSeason.CurrentTrack);

		foreach(KeyValuePair<int, int> res in results)
		{
			_currentSeason.addPoints(res.Key, res.Value);
		}

		// Increments before comparing; finishing track index 11 makes it 12 and clears the season.
		if(++_currentSeason.CurrentTrack >= _totalTrackNumber)
		{
			SeasonClear = true;
		}

		rebuildRanking();

		saveSeason();
	}

	public int getPointsForPlayer( int playerID, ref int rank)
	{
		// Searches the first 20 places. When the player is found, rank gets the 1-based place;
		// otherwise 0 is returned and rank is left unchanged.
		for (int i = 0; i < 20; i++) {
			if(Ranking[i].Key == playerID)
			{
				rank = i+1;
				return Ranking[i].Value;
			}
		}

		return 0;
	}
	
	public void ForceFinished()
	{
		// Cleared first, so a later Start does not force-finish the same race again.
		RunTimeData.Instance.WasinTrack = false;

		GenerateNextRaceTimes();

		// The player is added with float.MaxValue, as disqualified, so the sort places them last.
		RunTimeData.Instance.NextRaceTimes.Add(new KeyValuePair<int, float>(19, float.MaxValue));
		RunTimeData.Instance.NextRaceTimes.Sort((a, b) => a.Value.CompareTo(b.Value));
		ResultArray.incrementRanking();
	}

	private void UpgradePlayerCategory()
	{
		if(RunTimeData.Instance.Profil.Level == PlayerProfil.eLevel.CHAMPION)
		{
			return;
		}

		// The popup is parented under the object named Camera and reset to unit scale.
		GameObject popupUpgrade = (GameObject) GameObject.Instantiate(Resources.Load("PopupUpgrade"));

		// AMATEUR is the lowest tier; each season win promotes one tier up to CHAMPION.
		if( RunTimeData.Instance.Profil.Level == PlayerProfil.eLevel.AMATEUR )
			RunTimeData.Instance.Profil.Level = PlayerProfil.eLevel.PRO;
		else if( RunTimeData.Instance.Profil.Level == PlayerProfil.eLevel.PRO)
			RunTimeData.Instance.Profil.Level = PlayerProfil.eLevel.CHAMPION;

		popupUpgrade.transform.parent = GameObject.Find("Camera").transform;
		popupUpgrade.transform.localScale = new Vector3(1,1,1);
	}

	public void RaceRetry( List<KeyValuePair<int, int>> results )
	{
		foreach(KeyValuePair<int, int> res in results)
		{
			_currentSeason.removePoints(res.Key, res.Value);
		}
	}

	public void GenerateNextRaceTimes()
	{
		// Base time for the current track, scaled by the level factor; AMATEUR uses it unchanged.
		// For example, base 60 with a factor of 0.9 gives 54, plus each AI's random offset.
		float finalTime = _trackTimes[CurrentTrack];

		// base on the level

		if(RunTimeData.Instance.Profil.Level == PlayerProfil.eLevel.PRO)
		{
			finalTime *= _proTimeFactor;
		}
		else if(RunTimeData.Instance.Profil.Level == PlayerProfil.eLevel.CHAMPION)
		{
			finalTime *= _championTimeFactor;
		}

		// Replaces the list, so the player's entry has to be added after this call.
		RunTimeData.Instance.NextRaceTimes = new List<KeyValuePair<int, float>>();

		for (int i = 0; i < _IANames.Length; i++) {

			RunTimeData.Instance.NextRaceTimes.Add(new KeyValuePair<int, float>(i, finalTime + Random.Range(_IATimeDifference[i].x, _IATimeDifference[i].y)));
		}
	}

	public void ClearTheSeason(UILabel first, UILabel second, UILabel third, UILabel reward)
	{
		rebuildRanking();

		int rank = _currentSeason.getPlayerPosition();

		// Only first place earns the tier upgrade; rewards are 5, 3 and 2 tokens for the podium
		// and 1 for any other place.
		switch(rank)
		{
		case 1:
			UpgradePlayerCategory();
			reward.text = "Reward: 5";
			RunTimeData.Instance.Token += 5;
			break;
		case 2:
			reward.text = "Reward: 3";
			RunTimeData.Instance.Token += 3;
			break;
		case 3:
			reward.text = "Reward: 2";
			RunTimeData.Instance.Token += 2;
			break;
		default:
			reward.text = "Reward: 1";
			RunTimeData.Instance.Token += 1;
			break;
		}

		// The ranking was just rebuilt, so entries 0 to 2 are the podium.
		first.text = ((_currentSeason.Ranking[0].Key == 19 ? "You": _IANames[_currentSeason.Ranking[0].Key])) + "\n" + _currentSeason.Ranking[0].Value.ToString() + " points";
		second.text = ((_currentSeason.Ranking[1].Key == 19 ? "You": _IANames[_currentSeason.Ranking[1].Key])) + "\n" + _currentSeason.Ranking[1].Value.ToString() + " points";
		third.text = ((_currentSeason.Ranking[2].Key == 19 ? "You": _IANames[_currentSeason.Ranking[2].Key])) + "\n" + _currentSeason.Ranking[2].Value.ToString() + " points";

		// The podium has to be read before generateSeason resets the ranking.
		generateSeason();

		saveSeason();

		SkiAchOverload.seasonFinished();

	}
}
