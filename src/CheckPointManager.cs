/*
 * Records the player's progress through numbered checkpoints and the elapsed time at each, and
 * starts the end-of-race screens. Awake sets the singleton, loads the saved split list for the
 * current track from ES2 when one exists, and hides both end boards. Checkpoints add themselves
 * with addCheckPoint, and checkThePoint accepts them in order, appends a time, and shows a split
 * comparison through CheckPointTimeUI. Reaching the last checkpoint schedules arrivalDelayed two
 * seconds later, which picks the finish flow by game mode; crash and crashDelayed end the run with
 * float.MaxValue as its time.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckPointManager : MonoBehaviour {

	public string _iOSLeaderboard;
	public string _androidLeaderboard;
	public string _amazonLeaderboard;
	private string _leaderboardID;
	
	private int _nextCP;
	private List<CheckPoint> _cpList;
	private List<float> _timingList;


	public GameObject _endGameBoard;
	public GameObject _endGamePO;

	private bool _previousSave;
	private List<float> _bestScore;

	private static CheckPointManager _instance;

	public bool PreviousSave{
		get{return _previousSave;}
	}
	public List<float> BestScore{
		get{return _bestScore;}
		set{_bestScore=value;}
	}

	void Awake()
	{
		_instance=this;
		_timingList = new List<float>();

		if(ES2.Exists("BestTime"+RunTimeData.Instance.CurrentTrackNumber.ToString()))
		{
			_previousSave=true;
			_bestScore=ES2.LoadList<float>("BestTime"+RunTimeData.Instance.CurrentTrackNumber.ToString());			
		}

		_endGameBoard.SetActive(false);
		_endGamePO.SetActive(false);
	}

	private float getBestTime ()
	{
		// Reading element 0 needs NextRaceTimes to hold at least one entry; the loop keeps the
		// smallest value.
		float bestTime = RunTimeData.Instance.NextRaceTimes[0].Value;
		for(int i=1;i<RunTimeData.Instance.NextRaceTimes.Count;i++)
		{
			if(RunTimeData.Instance.NextRaceTimes[i].Value<bestTime)
				bestTime = RunTimeData.Instance.NextRaceTimes[i].Value;
		}
		
		return bestTime;
	}

	public static CheckPointManager Instance{
		get{ return _instance;}
	}

	public List<float> TimingList{
		get{return _timingList;}
	}

	public void addCheckPoint(CheckPoint cp)
	{
		if(_cpList == null)	_cpList = new List<CheckPoint>();
		_cpList.Add(cp);
	}

	public bool checkThePoint(CheckPoint cp){

		// Only the expected number moves the race on, and each accepted checkpoint appends one
		// time to _timingList.
		if(cp._number == _nextCP) {
			_nextCP++;
			_timingList.Add(TimerManager.Instance.ElaspedTime);

			if(RunTimeData.Instance.GameMod==RunTimeData.eGameMod.SEASON && cp._timeDisplay)
			{
				// Season rival split is the checkpoint base time plus a random offset in
				// _timeInterval, scaled by level; e.g. 20 + 1.5 with factor 0.9 gives 19.35.
				CheckPointTimeUI.Instance.displayTime(_timingList[_timingList.Count-1],
				                                      (cp._time+Random.Range(cp._timeInterval.x,cp._timeInterval.y))*getLevelFactor()
				                                      );
			}
			else if(_previousSave && RunTimeData.Instance.GameMod == RunTimeData.eGameMod.PLAYONLINE)
			{
				// The saved list is indexed by how many splits are recorded so far, so the third
				// accepted checkpoint compares with _bestScore[2], and the saved list must be at
				// least that long.
				CheckPointTimeUI.Instance.displayTime(_timingList[_timingList.Count-1],
				                                      _bestScore[_timingList.Count-1]);
			}

			// With checkpoints numbered from 0, _nextCP equals the count once the highest number
			// is reached in order, e.g. number 4 of 5.
			if(_nextCP == _cpList.Count) {

				RunTimeData.Instance.TrackDone++;

				Invoke("arrivalDelayed",2f);

				return true;
			}
		}
		else {
			// Hitting the final checkpoint out of order means earlier ones were skipped: practice
			// still counts it as an arrival, and other modes end it as a crash.
			if(cp._number == _cpList.Count-1)
			{
				if(RunTimeData.Instance.GameMod == RunTimeData.eGameMod.PRACTICE)
				{
					Invoke("arrivalDelayed",2f);
				}
				else
				{
					Invoke("crashDelayed",2f);
				}
				return true;
			}
			
			// we may have skip a checkpoint, so refix it
			if(RunTimeData.Instance.GameMod==RunTimeData.eGameMod.SEASON)
			{
				//if skipping, start again from this one
				_nextCP = cp._number;
				return 	checkThePoint(cp);
			}
			
			return false;
		}

		return false;
	}

	private float getLevelFactor ()
	{
		switch(RunTimeData.Instance.Profil.Level)
		{
			case PlayerProfil.eLevel.PRO:{ return SeasonData.Instance._proTimeFactor;}
			case PlayerProfil.eLevel.CHAMPION:{ return SeasonData.Instance._championTimeFactor;}
		}

		// Levels other than PRO and CHAMPION keep the rival time unscaled.
		return 1;
	}

	void arrivalDelayed ()
	{
		if(RunTimeData.Instance.GameMod==RunTimeData.eGameMod.SEASON)
		{
			RunTimeData.Instance.WasinTrack=false;

			// The final split in season mode is compared with the lowest of the next race times.
			CheckPointTimeUI.Instance.displayTime(_timingList[_timingList.Count-1],getBestTime());

			_endGameBoard.SetActive(true);
			_endGameBoard.GetComponent<ResultArray>().init(_timingList[_timingList.Count-1]);
			ResultArray.incrementRanking(false);
		}
		else if(RunTimeData.Instance.GameMod==RunTimeData.eGameMod.PRACTICE)
		{
			Application.LoadLevel("Season");
		}
		else
		{
			// Modes other than season and practice submit the last recorded time to the current
			// leaderboard.
			LeaderboardManagerOverload.submitTime(_timingList[_timingList.Count-1],RunTimeData.Instance.CurrentLeaderboard);

			_endGamePO.SetActive(true);
			_endGamePO.GetComponent<TimeTrialArray>().init(_timingList[_timingList.Count-1]);
		}
	}

	public void crash(){

		Invoke("crashDelayed",1f);
	}

	public void crashDelayed()
	{
		if(RunTimeData.Instance.GameMod==RunTimeData.eGameMod.SEASON)
		{
			_endGameBoard.SetActive(true);
			// float.MaxValue is passed as the run's time when the run ends in a crash.
			_endGameBoard.GetComponent<ResultArray>().init(float.MaxValue);
			ResultArray.incrementRanking(false);
		}
		else
		{
			_endGamePO.SetActive(true);
			_endGamePO.GetComponent<TimeTrialArray>().init(float.MaxValue);
		}
	}

	public void invokeLoadScene()
	{
		// Invoke calls methods by name, so renaming invokedScene or respawnLastCheckpoint leaves
		// these calls with nothing to run.
		Invoke("invokedScene",1.5f);
	}

	private void invokedScene()
	{
		Application.LoadLevel("Season");
	}

	public void invokeLastCheckpoint()
	{
		Invoke("respawnLastCheckpoint",.5f);

	}

	private void respawnLastCheckpoint()
	{
		RespawnManager.Instance.RespawnAtLastCP();
	}
}
