// Stand-in for the Chartboost SDK (ChartboostSDK): caching needs the device online; showing a
// cached interstitial prints a line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation { ItemStore }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
                cached.Add(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
                Console.WriteLine("Chartboost interstitial shown at " + location);
        }
    }
}
