/*
 * On its first Update, opens MainMenu if the ES2 key "First" exists, else NationChoose; _done
 * stops repeated loads before the switch.
 */
using UnityEngine;

public class GoToMainMenu : MonoBehaviour {
    private bool _done = false;

    void Update() {
        if (!_done)
        {
            _done = true;
            if (ES2.Exists("First"))
            {
                Application.LoadLevel("MainMenu");
            }
            else
            {
                Application.LoadLevel("NationChoose");
            }
        }
    }
}
