using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Replays the run just finished from SkierController's recorded lists, hiding the HUD during
/// playback.
/// </summary>
public class GhostReplay : MonoBehaviour
{
	private List<Vector3> _positionList;
	private List<Vector3> _angleList;
	private List<Vector2> _animDataList;
	private int _index = 1;
	private float _timeElasped = 0;
	private float _animSpeedBeforePause;
	private bool _run = false;
	//-- time between two recorded positions
	public static float _timeBetween2Pos = 0.05f;

	public Animator _anim;
	public GameObject _hudTime;
	public GameObject _hudSeason;
	private GameObject _hud;


	/// <summary>
	/// Picks the time HUD in online play and the season HUD otherwise.
	/// </summary>
	void Awake(){
		_hud = RunTimeData.Instance.GameMod == RunTimeData.eGameMod.PLAYONLINE ?
						_hudTime : _hudSeason;
	}
	
	// Update is called once per frame
	void Update () {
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
			if(_index < _positionList.Count){
				transform.position = Vector3.Lerp(_positionList[_index-1],_positionList[_index],tween);
				transform.localEulerAngles = new Vector3(Mathf.LerpAngle(_angleList[_index-1].x,_angleList[_index].x,tween)
				                                         ,Mathf.LerpAngle(_angleList[_index-1].y,_angleList[_index].y,tween)
				                                         ,Mathf.LerpAngle(_angleList[_index-1].z,_angleList[_index].z,tween) );
				_anim.SetFloat("Schuss",_animDataList[_index][0]);
				_anim.SetFloat("Direction",_animDataList[_index][1]);
			}else{
				// The HUD is shown again once the replay runs past the last sample.
				_hud.SetActive(true);
			}
		} 

	}

	/// <summary>
	/// Initialize must run first, since the lists are read here.
	/// </summary>
	public void Launch(){
		_run = true;
		_hud.SetActive (false);
		_index = 1;
		transform.position = _positionList[0];
		transform.localEulerAngles = _angleList[0];
		_timeElasped = 0;
	}

	/// <summary>
	/// Only lists not yet set are fetched, so repeated calls keep the first recording.
	/// </summary>
	public void Initialize(){
		if (_positionList == null) {
			_positionList = SkierController.Instance.GetPosList();	
		}
		if (_angleList == null) {
			_angleList = SkierController.Instance.GetRotList();	
		}
		if (_animDataList == null) {
			_animDataList = SkierController.Instance.GetAnimDataList();	
		}

	}

	public void QuitReplay(){
		_run = false;
		_hud.SetActive (true);
	}
}
