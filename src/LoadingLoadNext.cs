/*
 * Loads RunTimeData.NextScene once, on the first frame of the Loading scene.
 */
using UnityEngine;

public class LoadingLoadNext : MonoBehaviour {
    private bool done = false;

	void Update () {
        if (!done)
        {
            done = true;
            Application.LoadLevel(RunTimeData.Instance.NextScene);
        }
	}
}
