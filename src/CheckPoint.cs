/*
 * Holds a checkpoint's number and timing settings, and registers itself with CheckPointManager on
 * Start.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

	public int		_number;
	public bool		_timeDisplay;
	public float	_time;
	public Vector2  _timeInterval;

	// Use this for initialization
	void Start () {
		CheckPointManager.Instance.addCheckPoint(this);
	}
}
