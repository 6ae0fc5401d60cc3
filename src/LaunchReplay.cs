/*
 * Switches the race screen into replay: it sets ReplayOn, removes the brake and arrow buttons and
 * the speed label, shows the recording sprite, then initializes and launches the ghost's
 * GhostReplay.
 */
using UnityEngine;

public class LaunchReplay : MonoBehaviour {

	public GameObject	_ghost;
	public GameObject	_recSprite;
	public GameObject[]	_brakeButtons;
	public GameObject[]	_arrowButtons;
	public GameObject	_speedLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Accepts a null array and destroys each element immediately rather than at the end of the
	/// frame.
	/// </summary>
	void DestroyObjects( ref GameObject[] obj)
	{
		if(obj != null)
		{
			foreach( GameObject g in obj)
			{
				DestroyImmediate(g);
			}
		}
	}

	void OnClick() {

		RunTimeData.Instance.ReplayOn = true;

		DestroyObjects(ref _brakeButtons);
		DestroyObjects(ref _arrowButtons);
		DestroyImmediate(_speedLabel);

		_recSprite.SetActive(true);

		_ghost.SetActive(true);
		_ghost.GetComponent<GhostReplay>().Initialize();
		_ghost.GetComponent<GhostReplay>().Launch();
	}
}
