// Stand-in for the Google Play Games plug-in (sign-in, leaderboards, achievements). Signs the local
// player in unless the host set it to refuse; keeps each player's best (lowest) score per
// leaderboard and what was unlocked, incremented and shown.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Sign-in, score submits and score loads answer at once inside the call through GPGManager's
/// events, where the plug-in answers later from the device.
/// </summary>
public enum GPGLeaderboardTimeScope { AllTime }

public class GPGScore
{
    public string displayName;
    public long value;
    public long rank;
}

public class GPGPlayerInfo
{
    public string name;
}

public static class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
    public static event Action<string> authenticationFailedEvent;
    public static event Action<List<GPGScore>> loadScoresSucceededEvent;
    public static event Action<string, string> loadScoresFailedEvent;
    public static event Action<string, object> submitScoreSucceededEvent;
#pragma warning disable 67
    /// <summary>
    /// This event is never raised in this stub, so every submit reports success.
    /// </summary>
    public static event Action<string, string> submitScoreFailedEvent;
#pragma warning restore 67

    internal static void SignedIn(bool success, string player)
    {
        if (success) authenticationSucceededEvent?.Invoke(player);
        else authenticationFailedEvent?.Invoke("refused");
    }

    internal static void ScoresLoaded(string leaderboardId, List<GPGScore> scores)
    {
        if (scores != null) loadScoresSucceededEvent?.Invoke(scores);
        else loadScoresFailedEvent?.Invoke(leaderboardId, "not signed in");
    }

    internal static void ScoreSubmitted(string leaderboardId) { submitScoreSucceededEvent?.Invoke(leaderboardId, null); }
}

public static class PlayGameServices
{
    // Set by the host: the local player's name and whether sign-in is refused.
    public static string playerName = "Player";
    public static bool refuseSignIn;

    static bool _signedIn;
    public static readonly Dictionary<string, Dictionary<string, long>> scores = new Dictionary<string, Dictionary<string, long>>();
    public static readonly List<string> unlocked = new List<string>();
    public static readonly Dictionary<string, int> steps = new Dictionary<string, int>();
    public static readonly List<string> shown = new List<string>();

    public static bool isSignedIn() { return _signedIn; }

    public static void attemptSilentAuthentication()
    {
        _signedIn = !refuseSignIn;
        GPGManager.SignedIn(_signedIn, playerName);
    }

    public static GPGPlayerInfo getLocalPlayerInfo() { return new GPGPlayerInfo { name = playerName }; }

    public static void submitScore(string leaderboardId, long score)
    {
        if (!scores.TryGetValue(leaderboardId, out var board)) scores[leaderboardId] = board = new Dictionary<string, long>();
        if (!board.TryGetValue(playerName, out long best) || score < best) board[playerName] = score;
        GPGManager.ScoreSubmitted(leaderboardId);
    }

    // Answers the leaderboard's scores, lowest first, with their ranks.
    public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
    {
        // timeScope, isSocial and personalWindow are ignored here, where the plug-in filters
        // scores by them.
        if (!_signedIn) { GPGManager.ScoresLoaded(leaderboardId, null); return; }
        scores.TryGetValue(leaderboardId, out var board);
        int rank = 0;
        GPGManager.ScoresLoaded(leaderboardId, (board ?? new Dictionary<string, long>()).OrderBy(s => s.Value)
            .Select(s => new GPGScore { displayName = s.Key, value = s.Value, rank = ++rank }).ToList());
    }

    public static void showLeaderboards() { shown.Add("leaderboards"); }

    public static void showAchievements() { shown.Add("achievements"); }

    public static void unlockAchievement(string achievementId) { unlocked.Add(achievementId); }

    public static void incrementAchievement(string achievementId, int numSteps)
    {
        steps.TryGetValue(achievementId, out int n);
        // Steps add up with no ceiling here, where the service stops at the achievement's step
        // count.
        steps[achievementId] = n + numSteps;
    }
}
