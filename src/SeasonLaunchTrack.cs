/*
 * On click, starts a season race: it generates the next race times before loading the current
 * track's scene.
 */
using UnityEngine;

public class SeasonLaunchTrack : MonoBehaviour {

    private void OnClick()
    {
        RunTimeData.Instance.GameMod = RunTimeData.eGameMod.SEASON;
        SeasonData.Instance.GenerateNextRaceTimes();

        RunTimeData.Instance.WasinTrack = true;
        Application.LoadLevel("Track" + SeasonData.Instance.CurrentTrack);
    }
}
