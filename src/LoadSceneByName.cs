/*
 * Sends the player to _sceneName through the Loading scene, which reads NextScene.
 */
using UnityEngine;

public class LoadSceneByName : MonoBehaviour {
    public string _sceneName;

    void OnClick()
    {
        RunTimeData.Instance.NextScene = _sceneName;
        Application.LoadLevel("Loading");
    }
}
