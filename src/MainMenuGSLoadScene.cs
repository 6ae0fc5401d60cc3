/*
 * Opens _sceneName when signed in to the leaderboard service; otherwise it starts a login.
 */
using UnityEngine;

public class MainMenuGSLoadScene : MonoBehaviour {
    public string   _sceneName;
    public bool     _canByPass;
    private bool    _press = false;

    void OnLogin(bool success)
    {
        Application.LoadLevel(_sceneName);
    }

    void OnClick()
    {
        if (TelritiaTool.LeaderBoardManager.IsSignedIn())
        {
            Application.LoadLevel(_sceneName);
        }
        else if (_canByPass) {
            // With bypass, the first press loads the scene once the login callback arrives,
            // whatever its result; any later press loads it directly.
            if (!_press)
            {
                TelritiaTool.LeaderBoardManager.Login(OnLogin);
            }
            else
            {
                Application.LoadLevel(_sceneName);
            }
        }
        else
        {
            TelritiaTool.LeaderBoardManager.Login();
        }
        _press = true;
    }
}
