/*
 * Starts a leaderboard login when the menu opens unsigned; the static flag limits this to one
 * attempt per app run.
 */
using UnityEngine;


public class MainMenuConnectGameCenter : MonoBehaviour {
    private static bool _done = false;

    // Use this for initialization
    void Start () {
        if (!_done && !TelritiaTool.LeaderBoardManager.IsSignedIn())
        {
            TelritiaTool.LeaderBoardManager.Login();
            _done = true;
        }
    }

}
