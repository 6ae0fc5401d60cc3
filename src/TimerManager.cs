/*
 * Adds frame time to ElaspedTime once LaunchTimer runs; Pause toggles counting, so a second call
 * resumes it.
 */
using UnityEngine;

public class TimerManager : MonoBehaviour {

	private bool _isStarted;

	/// Instance
	public static TimerManager Instance { get; set; }
	public float ElaspedTime { get; set; }
	
	void Awake() 
	{
		Instance = this;
	}
	
	public void LaunchTimer()
	{
		_isStarted = true;
	}

	void Update()
	{
		if(_isStarted)
		{
			ElaspedTime += Time.deltaTime;
		}
	}

	public void Pause()
	{
		_isStarted = !_isStarted;
	}
}
