/*
 * Emulates steering from touches when the control mode is SLIDER. A touch that begins in the lower
 * half and left two-thirds of the screen is captured by finger ID. Its horizontal drag builds up
 * _gyro, which getEmulatedGyro returns as _gyro/50, shown clamped to -1..1 on Slider. Schuss turns
 * on when the finger lifts, or after 0.25 s with the value under 0.5. It is cleared while braking
 * with a touch outside the zone.
 */
using UnityEngine;

public class SliderController : MonoBehaviour {

	const float _timeToSchuss = 0.25f;

	bool _onTouch;
	float _gyro;
	int _fingerID;
	float 	_elaspedTime;

	int _screenZone;
	int _screenZoneWidth;

	//accessors
	
	public bool Schuss { get; set; }

	// Use this for initialization
	void Start () {
	
		Schuss = false;
		_elaspedTime = 0;

		// Zones come from the display resolution rather than the window size.
		_screenZone = Screen.currentResolution.height / 2;
		_screenZoneWidth = (int) (Screen.currentResolution.width * 0.66f);
	}

	// Update is called once per frame
	void Update () {
	
		if(RunTimeData.Instance.Control != RunTimeData.eControl.SLIDER)
		{
			Slider.Instance.setEnable(false);
			return;
		}

		foreach( Touch t in Input.touches)
		{
			if( _onTouch) {

				// Only the captured finger is handled, and the loop stops once its Moved, Ended or
				// Canceled event is processed.
				if(IsOnTouch(t)) break;

			}else if(t.position.y < _screenZone && t.position.x < _screenZoneWidth) {

				if(t.phase == TouchPhase.Began)
				{
					OnTouch(t);
					break;
				}
			}
			else if( BrakeManager.Instance.OnBrake )
			{
				_elaspedTime = 0;
				Schuss = false;
			}
			
		}

		// Counts time while not schussing with the value under 0.5; at 60 fps, about 15 frames
		// reach 0.25 s.
		if(!Schuss && _gyro/50 < 0.5f)
		{
			// if the player keeps the finger to the left

			if( (_elaspedTime += Time.deltaTime) >= _timeToSchuss )
			{
				Schuss = true;
			}
		}

	}

	// util

	bool IsOnTouch(Touch t)
	{
		if( t.fingerId == _fingerID)
		{					
			if( t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled )
			{
				OnUnTouch();
				return true;
			}
			else if(t.phase == TouchPhase.Moved)
			{
				OnMove(t);
				return true;
			}
		}
		
		return false;
	}

	void OnMove(Touch t)
	{
		// Each 1.25 px of horizontal drag adds 1, so 62.5 px gives a value of 1.
		_gyro += t.deltaPosition.x / 1.25f;
		
		float val = _gyro/50;
		
		if(val > 1)
		{
			val = 1;
		}
		else if(val < -1)
		{
			val = -1;
		}
		
		Slider.Instance.CurrentGyro = val;
	}
	
	void OnTouch(Touch t)
	{
		if(SkierController.Instance != null)
		{
			_fingerID = t.fingerId;
			_onTouch = true;
			Slider.Instance.setEnable(true);
		}
	}

	void OnUnTouch()
	{
		_onTouch = false;
		Schuss = true;
		_elaspedTime = 0;
		// Releasing the finger recenters steering.
		_gyro = 0;
		Slider.Instance.setEnable(false);
	}

	public float getEmulatedGyro()
	{
		return _gyro/50;
	}
}
