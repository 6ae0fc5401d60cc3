/*
 * Activates one camera of the array at a time, moving to the next every delayToChangeView seconds
 * until ChangeView is called by an object named ChangeView, which stops the automatic cycle.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{

	public GameObject[] cameras;
	private uint _idx = 0;
	public float delayToChangeView = 8;

	private float _elapsedTime = 0;
	private bool _automaticChange = true;

	void Start(){}

	// Update is called once per frame
	void Update ()
	{
		if (!_automaticChange)
						return;

		_elapsedTime += Time.deltaTime;
		if (_elapsedTime >= delayToChangeView) {
			ChangeView(gameObject);
			_elapsedTime = 0;
		}
	}

	public void ChangeView(GameObject emitter) {
		_automaticChange = emitter.name != "ChangeView";
		cameras [_idx].SetActive (false);
		_idx++;
		// Wraps the index so three cameras go 0, 1, 2, 0.
		if (_idx == cameras.Length)
						_idx = 0;
		cameras [_idx].SetActive (true);
	}
}
