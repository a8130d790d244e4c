// Stand-in for the game's ad service (GenAdvert and Advertising.AdCernel): ads are outside
// services and are not rebuilt. An ad is always ready, and showing one ends at once; each show is
// kept in a list the host and the tests can read, and printed to the console.
using System;
using System.Collections.Generic;

public class GenAdvert
{
    public static GenAdvert I = new GenAdvert();

    /// <summary> The ads shown so far, as "rewarded/interstitial:place". </summary>
    public readonly List<string> Shown = new List<string>();

    public void ShowAnyAD(bool rewarded, int place)
    {
        string ad = (rewarded ? "rewarded" : "interstitial") + ":" + place;
        Shown.Add(ad);
        Console.WriteLine("[ad] " + ad);
    }
}

namespace Advertising
{
    public static class AdCernel
    {
        public static bool IsLoadedRewardedVideoOrInterstitial() => true;
    }
}
