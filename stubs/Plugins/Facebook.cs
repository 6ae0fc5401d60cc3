// Stand-in for the Facebook plug-in: login opens the session at once for the account whose email
// the host set; permissions asked and posts made are kept.
using System;
using System.Collections.Generic;

public enum FacebookSessionDefaultAudience { Friends, Everyone }

public static class FacebookCombo
{
    public static string accountEmail = "player@example.com";
    static bool _session;
    public static readonly List<string> publishPermissions = new List<string>();
    public static readonly List<string[]> posts = new List<string[]>();

    public static void login(string[] permissions) { _session = true; }

    public static void logout() { _session = false; }

    public static bool isSessionValid() { return _session; }

    public static void requestEmail(Action<string> completionHandler)
    {
        if (_session) completionHandler(accountEmail);
    }

    public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
    {
        publishPermissions.AddRange(permissions);
    }

    public static void postMessage(string message, string link, string picture)
    {
        if (_session) posts.Add(new[] { message, link, picture });
    }
}
