using UnityEngine;

public class QuitReplay : MonoBehaviour {

	public GameObject	_ghost;
	public GameObject	_recSprite;

	void OnClick() {

		// Both Pause calls toggle, so calling them while paused resumes timer and skier, as PauseButton
		// paused them.
		if(SkierController.Instance.IsPaused())
		{
			TimerManager.Instance.Pause();
			SkierController.Instance.Pause();
		}

		RunTimeData.Instance.ReplayOn = false;

		//Recsprite
		_recSprite.SetActive(false);

		//Ghost
		_ghost.GetComponent<GhostReplay>().QuitReplay();
		_ghost.SetActive(false);

		// Hides the panel that holds this button.
		transform.parent.gameObject.SetActive(false);
	}
}
