using UnityEngine;

public class SpeedDisplay : MonoBehaviour {

	private UILabel _label;

	// Use this for initialization
	void Start () {
	
		_label = transform.GetComponent<UILabel>();

		_label.text = "0 km/h";
	}
	
	// Update is called once per frame
	void Update () {
		
		if(SkierController.Instance == null)
		{
			// With no skier in the scene the label removes itself.
			Destroy(gameObject);
			return;
		}

		// Displayed km/h is the speed factor times 3, truncated; e.g. 20.9 shows "62 km/h".
		_label.text =  ( (int) (SkierController.Instance._currentSpeedFactor * 3) ).ToString() + " km/h";

	}
}
