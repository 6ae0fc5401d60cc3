using System.Collections.Generic;

/// <summary>
/// Achievements on Google Play Games: the game's names are turned into the service's ids.
/// </summary>
public class TelritiaGPGAchievements : ITelritiaAchievements
{
    private Dictionary<string, string> _ids;

    public void Start(List<Achievement> achievementList)
    {
        _ids = new Dictionary<string, string>();
        foreach (Achievement a in achievementList)
        {
            _ids[a._name] = a._id;
        }
    }

    // A name missing from the list has nothing to unlock on the service.
    public void Unlock(string name)
    {
        if (_ids.ContainsKey(name))
            PlayGameServices.unlockAchievement(_ids[name]);
    }

    public void Increment(string name, int stepNb)
    {
        if (_ids.ContainsKey(name))
            PlayGameServices.incrementAchievement(_ids[name], stepNb);
    }

    public void ShowOverlay()
    {
        PlayGameServices.showAchievements();
    }
}
