/*
 * Emulates a tilt value from the arrow buttons. ArrowButton instances register here and set
 * TouchLeft and TouchRight, while each Update shows the arrows only in ARROWS control mode and
 * moves the value that getEmulatedGyro returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowController : MonoBehaviour
{
	private float _gyro;
	private List<GameObject> _arrows = new List<GameObject>();
	private int _leftCount=0;
	private int _rightCount=0;

	private void Awake(){
		Instance = this;
		TouchLeft = false;
		TouchRight = false;
	}

	public static ArrowController Instance {
		get;
		set;
	}

	public bool TouchLeft {
		get;
		set;
	}

	public bool TouchRight {
		get;
		set;
	}

	public void Register(GameObject arrow){
		_arrows.Add(arrow);
	}

	void Update ()
	{
		setEnable (RunTimeData.Instance.Control == RunTimeData.eControl.ARROWS);
		if (TouchLeft || TouchRight) {
			OnTouch ();
		} else {
			OnUnTouch ();
		}
	}

	/// <summary>
	/// Shows or hides every arrow registered so far.
	/// </summary>
	private void setEnable(bool state){
		foreach (GameObject arrow in _arrows) {
			if(arrow != null){
				arrow.SetActive (state);
			}			
		}
	}

	private void OnTouch ()
	{
		if (TouchLeft) {//rooter
			_gyro -= Time.deltaTime *5;
			_leftCount++;
		} else {//retablissement
			// When left is released while right is still held, the drift from the left presses is
			// added back in one step of 5 times this frame's delta per frame held; e.g. 10 held
			// frames give back 10 × 5 × deltaTime.
			_gyro += Time.deltaTime * 5 * _leftCount;
			_leftCount = 0;
		}
		if (TouchRight) {//rooter
			_rightCount ++;
			_gyro += Time.deltaTime * 5;
		}else{
			_gyro -= Time.deltaTime * _rightCount * 5;
			_rightCount = 0;
		}
	}

	private void OnUnTouch ()
	{
		// With both arrows released the value drops straight to zero and both frame counters
		// clear.
		_gyro = 0;
		_leftCount = 0;
		_rightCount = 0;
	}

	public float getEmulatedGyro(){
		return _gyro;
	}

	public void Restart(){
		TouchLeft = false;
		TouchRight = false;
		OnUnTouch ();
	}
}
