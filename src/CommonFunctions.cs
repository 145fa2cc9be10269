/*
 * Static helpers shared across the game: fixed counts, ad handling through Google Mobile Ads,
 * Chartboost and Unity Ads, a screen-space bounding rectangle for a renderer, and a network
 * reachability check. initAds creates the single banner and interstitial kept in static fields and
 * caches a Chartboost interstitial. The show methods then work on those stored objects.
 * getBoundingRect writes into the shared static arrays pos and points on every call.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class CommonFunctions : MonoBehaviour {

    public static int totalPlayerTrucks = 4;
    public static int totalLevels = 20;
    public static int totalLevelPages = 2;

    /// <summary>
    /// Toggles between 0 and 1 in showTurnAds and picks which network shows on the next call.
    /// </summary>
    public static int AdTurn = 0;
    public static int DelayAdTurn = 0;
    /// <summary>
    /// Counts calls to showAdMobWithDelay; an ad shows only when the count is a multiple of 3.
    /// </summary>
    public static int delayCount = 0;
    public static int delayCountTurnsAd = 0;
    public  static int delayCountStartApp=0;

    public static string AdMobAppId = "YOUR_ADMOB_APP_ID";
    public static string AdMobId = "YOUR_ADMOB_BANNER_ID";
    public static string AdMobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";

    public static string LBRatingId = "YOUR_LEADERBOARD_ID";

    public static string CBAppId = "YOUR_CHARTBOOST_APP_ID";
    public static string CBAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
    public static string UnityAdsID="YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// Only one interstitial and one banner exist at a time; the Load methods replace them.
    /// </summary>
    private static InterstitialAd interstitial;
    private static BannerView bannerView;

    /// <summary>
    /// Must run before showTurnAds, showAdMobWithDelay or ShowBannerAd, because those call straight
    /// into the stored interstitial and banner.
    /// </summary>
    public static void initAds()
    {

        Debug.Log("admob inited -------------");

        LoadBannerAd();
        LoadFullScreenAd();
        Chartboost.cacheInterstitial(CBLocation.ItemStore);
    }

    public static void LoadFullScreenAd()
    {
        Debug.Log("Load Full Screen ADS");
        // Each call builds a new interstitial and destroys the previous one, so a loaded but
        // unshown ad is replaced.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(AdMobInterstitialId);

        // The same four handlers are attached to the banner as well; they only log.
        interstitial.OnAdLoaded += HandleOnAdLoaded;

        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;

        interstitial.OnAdOpening += HandleOnAdOpened;

        interstitial.OnAdClosed += HandleOnAdClosed;
        // Load the interstitial with the request.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public static void LoadBannerAd()
    {
        Debug.Log("Banner ADS");
        // A new banner is created on every call and the previous one destroyed, so ShowBannerAd
        // only shows the latest one.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(AdMobId, AdSize.Banner, AdPosition.Bottom);

        bannerView.OnAdLoaded += HandleOnAdLoaded;

        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;

        bannerView.OnAdOpening += HandleOnAdOpened;

        bannerView.OnAdClosed += HandleOnAdClosed;
        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
        // Show is called right after LoadAd, so the banner appears at the bottom as soon as it
        // loads, without a separate ShowBannerAd call.
        bannerView.Show();
    }

    public static void ShowBannerAd()
    {
        bannerView.Show();
    }

    /// <summary>
    /// Shared by banner and interstitial events; logging is its only effect.
    /// </summary>
    public static void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");

        Debug.Log("OnLoaded banner");

    }

    public static void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);

        Debug.Log("OnAdFailedToLoad banner ");
    }

    public static void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");

        Debug.Log("HandleOnAdOpened banner");

    }

    public static void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");

        Debug.Log("HandleOnAdClosed banner ");
    }

	/// <summary>
	/// Alternates networks on each call. With AdTurn 0 it shows the AdMob interstitial if loaded
	/// (otherwise requests one) and caches Chartboost. With AdTurn 1 it requests a fresh AdMob ad
	/// and shows the cached Chartboost ad. So calls go AdMob, Chartboost, AdMob, and so on.
	/// </summary>
	public static void showTurnAds()
    {
        if (AdTurn == 0)
        {
            AdTurn = 1;
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            else
            {
                LoadFullScreenAd();
            }
           
            Chartboost.cacheInterstitial(CBLocation.ItemStore);
        }
        else if (AdTurn == 1)
        {
            AdTurn = 0;
            LoadFullScreenAd();
            Chartboost.showInterstitial(CBLocation.ItemStore);
        }
    }

	
	/// <summary>
	/// Calls 1 and 2 each request a new interstitial, and call 3 shows the one requested on call 2,
	/// without checking IsLoaded. Nothing reloads after a show, so the next request comes on call
	/// 4.
	/// </summary>
	public static void showAdMobWithDelay()
    {
        delayCount++;

        if (delayCount % 3 == 0)
        {
            interstitial.Show();

        }
        else
        {
            LoadFullScreenAd();
        }

    }

    /// <summary>
    /// Uses a zero buffer, so the rectangle fits the projected bounds exactly.
    /// </summary>
    public static Rect getBoundingRect(Transform obj, Camera cam)
    {
        return getBoundingRect(obj, cam, new Rect(0, 0, 0, 0));
    }

    /// <summary>
    /// Projects the eight corners of the renderer's world-space box to the screen and returns the
    /// smallest screen rectangle holding them, with y measured from the top.
    /// </summary>
    public static Rect getBoundingRect(Transform obj, Camera cam, Rect buffer)
    {
        Vector3 center = obj.GetComponent<Renderer>().bounds.center;
        Vector3 extents = obj.GetComponent<Renderer>().bounds.extents;
        // Each corner picks minus or plus extent on x, y and z in turn, covering all eight
        // combinations.
        pos[0] = new Vector3(center.x - extents.x, center.y - extents.y, center.z - extents.z);
        pos[1] = new Vector3(center.x - extents.x, center.y - extents.y, center.z + extents.z);
        pos[2] = new Vector3(center.x - extents.x, center.y + extents.y, center.z - extents.z);
        pos[3] = new Vector3(center.x - extents.x, center.y + extents.y, center.z + extents.z);
        pos[4] = new Vector3(center.x + extents.x, center.y - extents.y, center.z - extents.z);
        pos[5] = new Vector3(center.x + extents.x, center.y - extents.y, center.z + extents.z);
        pos[6] = new Vector3(center.x + extents.x, center.y + extents.y, center.z - extents.z);
        pos[7] = new Vector3(center.x + extents.x, center.y + extents.y, center.z + extents.z);

        for (int i = 0; i < points.Length; i++)
        {
            points[i] = cam.WorldToScreenPoint(pos[i]);
            // WorldToScreenPoint measures y from the bottom of the screen, so y is flipped to
            // measure from the top.
            points[i].y = Screen.height - points[i].y;
        }

        float minX, maxX;
        // Seeding both min and max from the first corner lets the else-if skip the max test once a
        // value has lowered the min.
        minX = maxX = points[0].x;
        float minY, maxY;
        minY = maxY = points[0].y;

        for (int i = 0; i < points.Length; i++)
        {

            if (points[i].x < minX)
            {
                minX = points[i].x;
            }
            else if (points[i].x > maxX)
            {
                maxX = points[i].x;
            }
            if (points[i].y < minY)
            {
                minY = points[i].y;
            }
            else if (points[i].y > maxY)
            {
                maxY = points[i].y;
            }
        }

        // xMin and yMin move the origin left and up, while xMax and yMax are added to width and
        // height. Example: buffer Rect(5,5,10,10) gives xMax 15, so x drops by 5 and the width
        // grows by 15.
        return new Rect(minX - buffer.xMin, minY - buffer.yMin, maxX - minX + buffer.xMax, maxY - minY + buffer.yMax);
    }

    /// <summary>
    /// Only LAN or carrier reachability counts; NotReachable returns false. Reachability only says
    /// a route exists, not that a host answers.
    /// </summary>
    public static bool CheckInternetConnection()
    {
        bool internet = false;
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {

            internet = true;
        }

        return internet;
    }

    

// transorm vector points 
    private const int Size = 8;
    /// <summary>
    /// Scratch arrays overwritten by every getBoundingRect call, so callers must read them before
    /// the next call.
    /// </summary>
    public static Vector3[] points = new Vector3[Size];
    public static Vector3[] pos = new Vector3[Size];

}
