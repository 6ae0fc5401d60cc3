/*
 * Opens the leaderboard overlay, or starts a login instead when not signed in.
 */
using UnityEngine;

public class MainMenuLeaderboard : MonoBehaviour {

    void OnClick()
    {
        if (!TelritiaTool.LeaderBoardManager.IsSignedIn()) TelritiaTool.LeaderBoardManager.Login();
        else TelritiaTool.LeaderBoardManager.ShowOverlay();
    }
}
