/*
 * Plays the theme when a non-Track scene loads after a race, or on the first load, if music is on,
 * and stops it on entering a scene whose name begins with "Track"; _wasInMenu makes each change
 * happen only when crossing between the two kinds.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour {

    private bool _wasInMenu = false;

    void OnLevelWasLoaded(int level)
    {
        if (_wasInMenu)
        {
            if (string.Compare(Application.loadedLevelName, 0, "Track", 0, 5) == 0)
            {
                _wasInMenu = false;

                AudioController.StopMusic();
            }
        }
        else
        {
            if (string.Compare(Application.loadedLevelName, 0, "Track", 0, 5) != 0)
            {
                _wasInMenu = true;
                if (GameSettings.Instance.IsMusicOn())
                {
                    AudioController.PlayMusic("theme");
                }
            }
        }
    }
}
