/*
 * Keeps game-wide runtime state in one object that survives scene loads and is reached through
 * Instance, which Awake sets. Awake also builds the player profile and restores saved settings
 * from ES2. Each persisted property's setter writes its value straight back under a short key.
 * Update quits on Escape and sends a one-off play-time analytics hit, and the destroy, pause and
 * quit events all save the profile.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RunTimeData : MonoBehaviour
{
    public enum eGameMod{SEASON, PRACTICE, PLAYONLINE}
    public enum eControl {GYRO, SLIDER, ARROWS}
	
    public static RunTimeData Instance { get; set; }
    public PlayerProfil Profil { get; set; }
    public eGameMod GameMod { get; set; }
    /// <summary>
    /// The setter saves the value as an int under "ctrl"; loadSaves reads it back and defaults to
    /// SLIDER.
    /// </summary>
    public eControl Control
    {
        get { return _control; }
        set
        {
            _control = value;
            ES2.Save((int)_control, "ctrl");
        }
    }
    public List<KeyValuePair<int, float>> NextRaceTimes { get; set; }

    /// <summary>
    /// _aht is kept at double _tokens; they start at 6 and 3, and loadSaves and the setter update
    /// both together.
    /// </summary>
    int _aht = 6;

    int _tokens = 3;
    public int Token
    {
        get
        {
            // If the pair disagree, _tokens is rebuilt from _aht. With _tokens 5 and _aht 6, the
            // getter sets _tokens to 3 and returns 3.
            if (_tokens * 2 != _aht)
                _tokens = _aht / 2;
            return _tokens;
        }
        set
        {
            _tokens = value;
            _aht = _tokens * 2;
            ES2.Save(_tokens, "tks");
        }
    }

    bool _didFbConnect;

    public bool DidFBConnect
    {
        get { return _didFbConnect; }
        set
        {
            _didFbConnect = value;
            ES2.Save(_didFbConnect, "fbc");
        }
    }

    public int CurrentTrackNumber { get; set; }
    public string CurrentLeaderboard { get; set; }

    public float CurrentBestScore { get; set; }

    public string[] TrackNames;

    public PlayerProfil.eNation[] TrackNations;

    public string NextScene { get; set; }

    bool _wasInTrack;

    public bool WasinTrack
    {
        get { return _wasInTrack; }
        set 
        {
            _wasInTrack = value;
            ES2.Save(_wasInTrack, "wit");
        }
    }

	private bool _thirdPerson;

	public bool ThirdPerson
	{
		get { return _thirdPerson; }
		set
		{
			_thirdPerson = value;
			ES2.Save(_thirdPerson, "TPS");
		}
	}

	private bool _didReview;

	public bool DidReview
    {
        get { return _didReview; }
        set
        {
            _didReview = value;
            ES2.Save(_didReview, "review");
        }
    }

    public int TrackDone { get; set; }

    public bool ReplayOn { get; set; }

    eControl _control;

    bool _timeGameSent;

    // Use this for initialization
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // DontDestroyOnLoad keeps this object, and so Instance, alive across scene loads.
        DontDestroyOnLoad(this);
        Instance = this;

        Profil = new PlayerProfil();
        loadSaves();
    }

    void loadSaves()
    {
        if (ES2.Exists("fbc"))
            _didFbConnect = ES2.Load<bool>("fbc");
        if (ES2.Exists("tks"))
        {
            _tokens = ES2.Load<int>("tks");
            _aht = _tokens * 2;
        }

        // Missing keys fall back to defaults: not in track, SLIDER control, third person on and no
        // review.
        _wasInTrack = ES2.Exists("wit") ? ES2.Load<bool>("wit") : false;
        _control = (eControl)(ES2.Exists("ctrl") ? ES2.Load<int>("ctrl") : (int)eControl.SLIDER);
		_thirdPerson = ES2.Exists("TPS") ? ES2.Load<bool>("TPS") : true;
        _didReview = ES2.Exists("review") ? ES2.Load<bool>("review") : false;

        CheckLastLaunch();
    }

    void CheckLastLaunch()
    {
        if (ES2.Exists("lastLaunch"))
        {
            // The date is written with DateTime.ToString and read back with DateTime.Parse, both
            // using the current culture's format.
            string dateString = ES2.Load<string>("lastLaunch");
            DateTime lastlauch = DateTime.Parse(dateString);

            // The current UTC time is compared with the stored UTC time. Days counts whole days,
            // so a gap of 9 days 23 hours sends nothing.
            if ((DateTime.Now.ToUniversalTime() - lastlauch).Days >= 10)
            {
                Skianalytics.Instance.SendLastLaunchHit();
            }
        }
        // The launch time is rewritten on every start, so the gap is measured between consecutive
        // launches.
        ES2.Save(DateTime.Now.ToUniversalTime().ToString(), "lastLaunch");
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
            return;
        }

        // realtimeSinceStartup ignores the time scale, and the flag makes the 600-second hit fire
        // only once per run.
        if (!_timeGameSent && Time.realtimeSinceStartup >= 600)
        {
            _timeGameSent = true;
            Skianalytics.Instance.SendTimeGame();
        }
    }

    void OnDestroy()
    {
        Profil.Destroy();
    }

    void OnApplicationPause()
    {
        Profil.Destroy();
    }

    void OnApplicationQuit()
    {
        Profil.Destroy();
    }
}
