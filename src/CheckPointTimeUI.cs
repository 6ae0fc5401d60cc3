/*
 * Shows the running race time every frame, and on displayTime slides in a comparison panel and a
 * flag for two seconds. Start sets the singleton and caches the label and widget components.
 * Update counts time since launchDisplay and plays the tweens in reverse once _displayingTime has
 * passed.
 */
using UnityEngine;

public class CheckPointTimeUI : MonoBehaviour {

	private const float _displayingTime=2f;

	private static CheckPointTimeUI _instance;

	public GameObject _backTime;
	public GameObject _backCompare;

	public GameObject _labelCompare;
	public GameObject _labelTime;
	
	private UILabel _labelTimeComponent;
	private UILabel _labelCompareComponent;
	private UIWidget _backCompareComponent;


	public GameObject _flag;

	private bool _displaying;
	private float _elaspedTime;

	public static CheckPointTimeUI Instance{
		get{return _instance;}
	}

	// Use this for initialization
	void Start () {
	
		_instance=this;
		_labelTimeComponent=_labelTime.GetComponent<UILabel>();
		_labelCompareComponent=_labelCompare.GetComponent<UILabel>();
		_backCompareComponent=_backCompare.GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () {
	
		//show the time
		_labelTimeComponent.text=ResultArray.getTimeInString(TimerManager.Instance.ElaspedTime);


		//compute time to hide the time displayer
		if(_displaying)
		{
			// The counter is reset in launchDisplay, so a new display during an old one restarts
			// the full two seconds.
			if((_elaspedTime+=Time.deltaTime)>=_displayingTime)
			{
				_displaying=false;
				setActive(false);
			}
		}
	}

	void setActive (bool state)
	{
		// The panel tween is found on the parent of _backCompare.
		TweenPosition backTime = _backCompare.transform.parent.GetComponent<TweenPosition>();
		TweenPosition flag = _flag.GetComponent<TweenPosition>();
		
		if(state)
		{
			backTime.enabled=true;
			backTime.PlayForward();
			
			flag.enabled=true;
			flag.PlayForward();
		}
		else
		{
			backTime.PlayReverse();
			flag.PlayReverse();
		}
	}

	void launchDisplay ()
	{
		setActive(true);

		_displaying=true;
		_elaspedTime=0f;
	}

	public void displayTime (float curValue, float compareValue)
	{
		launchDisplay ();

		float timeV = TimerManager.Instance.ElaspedTime;

		// The gap is taken from the live timer reading. For example, 21.0 against 20.0 shows a red
		// "+" with one second, and equal times fall to the green branch.
		if(timeV>compareValue)
		{
			//display behind 
			float time = timeV - compareValue;
			
			_backCompareComponent.color = Color.red;
			_labelCompareComponent.text="+"+ResultArray.getTimeInStringInSeconds(time);
		}
		else
		{
			//display ahead 
			float time =compareValue - timeV;

			_backCompareComponent.color = Color.green;
			_labelCompareComponent.text="-"+ResultArray.getTimeInStringInSeconds(time);
		}
	}
}
