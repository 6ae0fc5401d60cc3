using UnityEngine;

public class QuitReplay : MonoBehaviour {

	public GameObject	_ghost;
	public GameObject	_recSprite;

	void OnClick() {

		// Pause toggles, so calling it while paused unpauses.
		if(SkierController.Instance.IsPaused())
		{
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
