// Stand-in for the Google Universal Analytics plug-in: builds each hit and keeps the hits sent.
using System.Collections.Generic;

/// <summary>
/// This stub's HitType has only Event, where the plug-in offers more kinds of hit.
/// </summary>
public class GoogleUniversalAnalytics
{
    public enum HitType { Event }

    public static readonly GoogleUniversalAnalytics Instance = new GoogleUniversalAnalytics();

    public static readonly List<Dictionary<string, string>> sentHits = new List<Dictionary<string, string>>();
    Dictionary<string, string> _hit;

    public void beginHit(HitType hitType) { _hit = new Dictionary<string, string> { ["t"] = hitType.ToString() }; }
    public void addEventCategory(string category) { _hit["ec"] = category; }
    public void addEventAction(string action) { _hit["ea"] = action; }
    public void addEventValue(int value) { _hit["ev"] = value.ToString(); }
    public void addNonInteractionHit() { _hit["ni"] = "1"; }
    public void sendHit() { sentHits.Add(_hit); }
}
