using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Replays the saved best run of the current track as a ghost, in online play only.
/// </summary>
public class Ghost : MonoBehaviour
{
	private bool _initialized = false;
	private bool _run = false;
	private bool _freezed = true;
	private List<Vector3> _positionList;
	private List<Vector3> _angleList;
	private List<Vector2> _animDataList;
	private int _index = 1;
	private float _timeElasped = 0;
	private float _animSpeedBeforePause;
	//-- time between two recorded positions
	public static float _timeBetween2Pos = 0.05f;

	public Animator _anim;


	// Use this for initialization
	void Start () {
		Init(RunTimeData.Instance.CurrentTrackNumber.ToString());
		Launch();
	}

	/// <summary>
	/// All three lists must exist; otherwise the ghost object destroys itself.
	/// </summary>
	public void Init(string levelName){
		if (RunTimeData.Instance.GameMod == RunTimeData.eGameMod.PLAYONLINE
		    && ES2.Exists("GhostPos"+levelName)
		    && ES2.Exists("GhostRot"+levelName)
		    && ES2.Exists("GhostAnim"+levelName)) {
			_positionList = ES2.LoadList<Vector3>("GhostPos"+levelName);
			_angleList = ES2.LoadList<Vector3>("GhostRot"+levelName);
			_animDataList = ES2.LoadList<Vector2>("GhostAnim"+levelName);
			_initialized = true;
			// Animation is frozen until the skier leaves the start, and restored in Update.
			_animSpeedBeforePause = _anim.speed;
			_anim.speed = 0;
		} else {
			Destroy (gameObject);
		}
	}

	public void Launch(){
		if (_initialized) {
			_run = true;
			// Index starts at 1 so lerping always has a previous sample at _index-1.
			transform.position = _positionList[0];
			transform.localEulerAngles = _angleList[0];
			_timeElasped = 0;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Assumes SkierController.Instance exists; only the first frame after the start releases
		// the animator.
		if (_freezed && !SkierController.Instance.OnStart) {
			_freezed = false;
			_anim.speed = _animSpeedBeforePause; 
		}

		if (_run) {
			_timeElasped += Time.deltaTime;
			//-- while the elapsed time is larger than the time between each update, advances the index
			// loop is here to ensure that we're correctly keeping up with the "real" animation time
			while (_timeElasped > _timeBetween2Pos){
				_index ++;
				_timeElasped -= _timeBetween2Pos;

			}

			//-- compute the tween, which represents the percentage between each frame update
			float tween = _timeElasped / _timeBetween2Pos;
			// After the last sample the ghost just stays at its final pose.
			if(_index < _positionList.Count){
				transform.position = Vector3.Lerp(_positionList[_index-1],_positionList[_index],tween);
				// LerpAngle takes the short way round, so 350 to 10 degrees passes through 0
				// rather than 180.
				transform.localEulerAngles = new Vector3(Mathf.LerpAngle(_angleList[_index-1].x,_angleList[_index].x,tween)
				                                         ,Mathf.LerpAngle(_angleList[_index-1].y,_angleList[_index].y,tween)
				                                         ,Mathf.LerpAngle(_angleList[_index-1].z,_angleList[_index].z,tween) );
				_anim.SetFloat("Schuss",_animDataList[_index][0]);
				_anim.SetFloat("Direction",_animDataList[_index][1]);
			}

		}
	}
}
