/*
 * A click opens the achievements overlay of TelritiaTool's AchievementsManager.
 */
using UnityEngine;

public class MainMenuAchievements : MonoBehaviour {

    void OnClick()
    {
        TelritiaTool.AchievementsManager.ShowOverlay();
    }
}
