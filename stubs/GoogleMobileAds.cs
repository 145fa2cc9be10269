// Stand-in for the AdMob SDK (GoogleMobileAds.Api): loading needs the device online and raises
// OnAdLoaded, or OnAdFailedToLoad offline; showing a loaded ad prints a line and raises
// OnAdOpening and OnAdClosed; a destroyed ad shows nothing.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public enum AdSize { Banner }
    public enum AdPosition { Bottom }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected string kind = "AdMob interstitial";
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>
        /// Loading ends inside this call and ignores the request, so OnAdLoaded or OnAdFailedToLoad
        /// fires before LoadAd returns. The real SDK loads asynchronously and raises these events
        /// later.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = Application.internetReachability != NetworkReachability.NotReachable;
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No network connection" });
        }

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        public void Show()
        {
            if (!loaded)
                return;
            Console.WriteLine(kind + " ad shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : InterstitialAd
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId)
        {
            kind = "AdMob banner";
        }
    }
}
