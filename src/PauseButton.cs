/*
 * Toggles the pause state of the timer and the skier, and shows or hides the pause panel, using
 * the replay version while a replay runs.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public GameObject	_pausePanel;
	public GameObject	_pauseReplayPanel;

	void OnClick()
	{
		// Ignored when no skier exists or while it is still at the start.
		if(SkierController.Instance == null || SkierController.Instance.OnStart)
			return;

		TimerManager.Instance.Pause();
		SkierController.Instance.Pause();

		if(RunTimeData.Instance.ReplayOn)
			_pauseReplayPanel.SetActive(!_pauseReplayPanel.activeInHierarchy);
		else
			_pausePanel.SetActive(!_pausePanel.activeInHierarchy);
	}
}
