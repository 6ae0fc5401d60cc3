/*
 * Holds five skier stats that are loaded from ES2 storage when constructed, falling back to 5 for
 * any missing key, and written back to storage by every property setter.
 */
using UnityEngine;

public class sStats
{
	private int _startSpeed;
	private int _balance;
	private int _technical;
	private int _power;
	private int _maxSpeed;

	public sStats(){
		// Each stat uses its own short storage key, and the matching setter writes to the same key
		// this loader reads.
		if (ES2.Exists("StSp")) {
			_startSpeed = ES2.Load<int>("StSp");
		} else {
			_startSpeed = 5;
		}
		if (ES2.Exists("Blnc")) {
			_balance = ES2.Load<int>("Blnc");
		} else {
			_balance = 5;
		}
		if (ES2.Exists("Tcncl")) {
			_technical = ES2.Load<int>("Tcncl");
		} else {
			_technical = 5;
		}
		if (ES2.Exists("Pwr")) {
			_power = ES2.Load<int>("Pwr");
		} else {
			_power = 5;
		}
		if (ES2.Exists("MxSp")) {
			_maxSpeed = ES2.Load<int>("MxSp");
		} else {
			_maxSpeed = 5;
		}
	}

	public int StartSpeed {
		get {
			return _startSpeed;
		}
		set {
			// Setting a stat saves it at once, even when the value is unchanged.
			_startSpeed = value;
			ES2.Save<int>(_startSpeed,"StSp");
		}
	}

	public int Balance {
		get {
			return _balance;
		}
		set {
			_balance = value;
			ES2.Save<int>(_balance,"Blnc");
		}
	}

	public int Technical {
		get {
			return _technical;
		}
		set {
			_technical = value;
			ES2.Save<int>(_technical,"Tcncl");
		}
	}

	public int Power {
		get {
			return _power;
		}
		set {
			_power = value;
			ES2.Save<int>(_power,"Pwr");
		}
	}

	public int MaxSpeed {
		get {
			return _maxSpeed;
		}
		set {
			_maxSpeed = value;
			ES2.Save<int>(_maxSpeed,"MxSp");
		}
	}
}
