// Stand-in for the ad service: shows nothing and keeps the placements asked for.
using System.Collections.Generic;

public static class AdService
{
    public static readonly List<string> shown = new List<string>();

    public static void show(string placement) { shown.Add(placement); }
}
