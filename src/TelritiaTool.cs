using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The start of the game's services: sits on an object of the first scene, is kept across scenes,
/// and creates and starts the managers that the scripts reach through its static members.
/// </summary>
public class TelritiaTool : MonoBehaviour
{
    public string _androidKey;
    public string[] _androidProductIdentifier;
    public string[] _iOSProductIdentifier;
    public string[] _amazonProductIdentifier;
    public string[] _WP8ProductIdentifier;
    public string[] _fortumoProductIdentifier;
    public string[] _fortumoAppSecrets;
    public List<Achievement> _achievements;

    public static TelritiaIAPManager IAPManager { get; private set; }
    public static TelritiaLeaderBoardManager LeaderBoardManager { get; private set; }
    public static ITelritiaAchievements AchievementsManager { get; private set; }
    public static TelritiaFBManager FBManager { get; private set; }
    public static TelritiaAdManager AdManager { get; private set; }

    void Awake()
    {
        DontDestroyOnLoad(this);

        IAPManager = new TelritiaIAPManager();
        IAPManager.Start(_androidKey, _androidProductIdentifier, _iOSProductIdentifier, _amazonProductIdentifier, _WP8ProductIdentifier, _fortumoProductIdentifier, _fortumoAppSecrets);

        LeaderBoardManager = new TelritiaLeaderBoardManager();
        LeaderBoardManager.Start();

        AchievementsManager = new TelritiaGPGAchievements();
        AchievementsManager.Start(_achievements);

        FBManager = new TelritiaFBManager();
        AdManager = new TelritiaAdManager();
    }
}
