/*
 * Drives the on-screen slider bar. setEnable shows or hides the bar and recenters the knob.
 * CurrentGyro places the knob at value × 240 on x, so -1..1 maps to -240..240.
 */
using UnityEngine;

public class Slider : MonoBehaviour {

	private GameObject _bar;
	private GameObject _button;

	public Camera	 _NGUICamera;


	/// Instance
	public static Slider Instance { get; set; }
	
	void Start () 
	{
		Instance = this;

		_bar = transform.FindChild("Bar").gameObject;
		_button = _bar.transform.FindChild("Button").gameObject;

		_bar.SetActive(false);
	}


	public void setEnable( bool val )
	{
		// Showing is refused while no skier exists, but hiding always works.
		if(val && SkierController.Instance == null)
		{
			return;
		}

		_bar.SetActive(val);
		
		_button.transform.localPosition = new Vector3(0,0,0);
	}

	public float CurrentGyro
	{
		set
		{
			_button.transform.localPosition = new Vector3(value * 240, 0,0);
		}
	}
}
