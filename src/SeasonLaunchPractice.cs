/*
 * On click, switches to practice mode and loads the scene of the current season track.
 */
using UnityEngine;

public class SeasonLaunchPractice : MonoBehaviour {
    
    private void OnClick()
    {
        UIDebug.Log("CLICK", 10F);
        RunTimeData.Instance.GameMod = RunTimeData.eGameMod.PRACTICE;
        UIDebug.Log("LOAD Track" + SeasonData.Instance.CurrentTrack, 10F);
        Application.LoadLevel("Track" + SeasonData.Instance.CurrentTrack);
    }
}
