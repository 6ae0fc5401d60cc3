/*
 * Pairs two view buttons with the ThirdPerson flag: a click stores this button's _tps value and
 * switches the skier's view, and each frame only the button for the other view stays enabled.
 */
using UnityEngine;

public class ChangeViewButton : MonoBehaviour {

	private UIButton _button;

	public bool _tps = false;

	void Start () {
		_button = transform.GetComponent<UIButton>();
		MajButton();
	}
	
	// Update is called once per frame
	void Update () {
		MajButton ();
	}

	void OnClick ()
	{
		RunTimeData.Instance.ThirdPerson = _tps;
		SkierController.Instance.ChangeView ();
		MajButton ();
	}

	private void MajButton ()
	{
		if (_tps) {
			_button.isEnabled = !RunTimeData.Instance.ThirdPerson;
		}else{
			_button.isEnabled = RunTimeData.Instance.ThirdPerson;
		}
	}
}
