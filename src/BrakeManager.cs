/*
 * Keeps one lazily created brake state and steering direction, and shows or hides two brake
 * buttons to suit the control mode read from RunTimeData. Update polls that mode, and each change
 * goes through the Control setter, which calls Reset to re-apply button visibility. In ARROWS mode
 * the brake and direction come from the OnBrakeLeft and OnBrakeRight flags. In other modes callers
 * set OnBrake and SetDirection directly.
 */
using UnityEngine;

public class BrakeManager
{
	private enum eType{
		LEFT,
		RIGHT
	}

	public bool		OnBrakeLeft;
	public bool		OnBrakeRight;

	private struct	Button
	{
		public BrakeButton button;
		public bool enabled{ get{ return button.gameObject.activeSelf;}}
	}

	private		int				_count;
	private		bool			_onBrake;
	private static BrakeManager _instance;
	//for gyro
	private float				_direction;
	private RunTimeData.eControl _control;

	private Button[] 			_brakeButtons;


	//constructor
	private BrakeManager()
	{
		_count=0;
		_onBrake=false;		

		_brakeButtons = new Button[2];
	}

	public bool OnBrake{
		get{return _onBrake;}

		set{
			// The tilt brakes as the arrows do: the value holds as it is set.
			if(RunTimeData.Instance.Control != RunTimeData.eControl.SLIDER)
			{
				_onBrake = value;
			}
			else if(RunTimeData.Instance.Control == RunTimeData.eControl.SLIDER )
			{
				if(value)
				{
					// In SLIDER mode presses are counted: true, true, false leaves _count at 1 and
					// the brake on, and only a release that brings _count back to 0 turns it off.
					if((++_count)>0)	_onBrake=true;
				}
				else
				{
					if((--_count)==0)	_onBrake=false;
				}
			}
		}
	}

	public static BrakeManager Instance{
		get{ 
			if(_instance == null)
			{
				_instance = new BrakeManager();
			}

			return _instance;
		}
		set{
			_instance = value;
		}
	}

	private RunTimeData.eControl Control{
		get{return _control;}
		// Every assignment runs Reset, so button visibility follows the new mode at once.
		set{_control = value; Reset();}
	}
	public void Update()
	{
		//when changing the mod, control
		if(Control != RunTimeData.Instance.Control)
			Control = RunTimeData.Instance.Control;

		if(_control==RunTimeData.eControl.ARROWS)
		{
			_onBrake = OnBrakeLeft || OnBrakeRight;		

			// Left wins when both are held: gives -1 for left or both, 1 for right only and 0 for
			// neither.
			_direction = _onBrake ? OnBrakeLeft ? -1: 1 : 0;
		}
	}

	//reset state of the brake bashboard
	public void Reset()
	{
		//activate or deactivate them
		Enable (true, _control == RunTimeData.eControl.ARROWS);
		// The left button shows only in ARROWS, while the right one shows in every mode but GYRO.
		Enable (false, _control != RunTimeData.eControl.GYRO);
	}

	//register brake button
	public void Register(BrakeButton b)
	{
		Button button = new Button();
		button.button = b;
		// The slot is chosen by _left, so a second button for the same side replaces the first.
		_brakeButtons[b._left?(int)eType.LEFT : (int)eType.RIGHT] = button;

		Enable (b._left, b._left ? _control == RunTimeData.eControl.ARROWS : _control != RunTimeData.eControl.GYRO );
	}


	//activate or not the brake button
	public void Enable(bool left, bool state)
	{
		// A slot that was never registered holds a default struct with a null button, which the
		// check below skips.
		BrakeButton button = _brakeButtons[left ? (int)eType.LEFT : (int)eType.RIGHT].button;

		if(button != null && button.gameObject != null)
		{
			button.gameObject.SetActive(state);
			button.Reset();
		}
	}

	//for gyro
	public void SetDirection(float gyro)
	{
		_direction=gyro;
	}

	public float GetDirection()
	{
		return _direction;
	}
}
