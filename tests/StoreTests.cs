/*
 * Tests the coin store, the ads and the menu's utility buttons through the Play harness.
 * NPBinding.Billing.Paid decides whether a purchase succeeds. The first store test opens the store
 * from the menu, checks titles and prices, and sees an unpaid buy fail without touching coins. It
 * also sees an offline open show an error. The second buys coins during gameplay and sees every
 * coin display update, with the store's back and done buttons returning to the continue popup. The
 * third calls the Store API directly. AdsTests checks that the two ad networks alternate and that
 * a loss interstitial appears only on every third call. It also checks that the rate button opens
 * the store page and that space clears saved prefs.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Reads the price text from the "price" child of the product object named by its identifier.
    /// </summary>
    static string Price(string product) => Play.Find(product).transform.Find("price").GetComponent<TextMesh>().text;

    [Fact]
    public void TheMenuStoreListsProductsAndAnUnpaidPurchaseFails()
    {
        Play.Start();
        // Coins are set before the store opens so that the check after the failed buy can confirm
        // they stayed at 100.
        PlayerPrefs.SetInt("totalcoins", 100);
        Play.Run("wait 0.1", "tap btnaddcoins", "wait 0.2");
        Assert.False(Play.Showing("goMenuUI"));
        Assert.Equal("2000", Play.Find("tsm.2000").transform.Find("title").GetComponent<TextMesh>().text);
        Assert.Equal("@\n0.99", Price("tsm.500"));
        Assert.Equal("@\n9.99", Price("tsm.8000"));
        Play.Run("tap tsm.2000", "wait 0.2");
        Assert.Equal("Oops!\nPurchase\nfailed", Play.Text("tmStoreMsg"));
        Assert.Equal(100, PlayerPrefs.GetInt("totalcoins"));
        Play.Run("tap btnStoreMessageDone", "wait 0.2");
        Assert.True(Play.Showing("goMenuUI"));
        Assert.False(Play.Showing("popupStoreMessage"));
        // With the network marked offline, opening the store shows an error message instead of the
        // product list.
        Play.Run("offline", "tap btnaddcoins");
        Assert.StartsWith("Ooops...", Play.Text("tmStoreMsg"));
        Play.Run("tap btnStoreMessageDone", "wait 0.2");
        Assert.True(Play.Showing("goMenuUI"));
    }

    [Fact]
    public void APaidPurchaseAddsTheCoinsEverywhereAndDuringPlayTheStoreGoesBackToTheContinuePopup()
    {
        Play.Start();
        Play.Gameplay();
        PlayerPrefs.SetInt("totalcoins", 10);
        Play.Run("wait 1");
        // Losing a piece brings up the continue popup whose use-coins button leads to the
        // buy-coins button and the store.
        Pieces.Lose(1);
        Play.Run("tap btngbusecoins", "wait 1.1", "tap btnbuycoins", "wait 1.1", "tap btnStoreBack", "wait 0.2");
        Assert.True(Play.Showing("popupGamecontinue") && Play.Showing("goTotalCoins"));
        Assert.False(Play.Showing("popupStore"));
        NPBinding.Billing.Paid = true;
        Play.Run("tap btngbusecoins", "wait 1.1", "tap btnbuycoins", "wait 1.1", "tap tsm.2000");
        Assert.StartsWith("Congratulations!", Play.Text("tmStoreMsg"));
        // 10 starting coins plus the 2000 bought gives 2010, shown in the pref and in the three
        // text displays.
        Assert.Equal(2010, PlayerPrefs.GetInt("totalcoins"));
        Assert.Equal("2010", Play.Text("tmCoins"));
        Assert.Equal("2010", Play.Text("tmtotalcoins"));
        Assert.Equal("2010", Play.Text("tmGPTotalCoins"));
        Play.Run("tap btnStoreMessageDone", "wait 0.2");
        Assert.True(Play.Showing("popupGamecontinue") && Play.Showing("goTotalCoins"));
    }

    [Fact]
    public void StoreCallsWalkTheProductsAndReportToTheServices()
    {
        Play.Start();
        Store store = Play.Get<Store>();
        // Three products, and the index wraps: previous from tsm.500 gives tsm.8000, then two
        // nexts go tsm.500 and tsm.2000.
        Assert.Equal(3, store.GetProductsCount());
        Assert.Equal("tsm.500", store.GetCurrentProduct().ProductIdentifier);
        store.GotoPreviousProduct();
        Assert.Equal("tsm.8000", store.GetCurrentProduct().ProductIdentifier);
        store.GotoNextProduct();
        store.GotoNextProduct();
        Assert.Equal("tsm.2000", store.GetCurrentProduct().ProductIdentifier);
        Assert.True(store.IsAvailable() && store.CanMakePayments());
        Assert.False(store.IsProductPurchased(store.GetCurrentProduct()));
        NPBinding.Billing.Paid = true;
        store.PurchaseProducts("tsm.2000");
        Assert.True(store.IsProductPurchased(store.GetCurrentProduct()));
        store.StartFetchProducts();
        Assert.True(Play.Showing("popupStore"));
        // Play.Output captures what the call writes, here the achievement progress report.
        Assert.Contains("Achievement first: 100% reported", Play.Output(() => store.ReportProgressWithAchivementGlobalID("first")));
    }
}

public class AdsTests
{
    [Fact]
    public void MoreGamesAlternatesTheNetworksAndLossAdsShowEveryThirdCall()
    {
        Play.Start();
        Play.Run("wait 0.1");
        // Consecutive taps alternate networks, so the first shows only one network and the second
        // only the other.
        string first = Play.Run("tap btnmoregames"), second = Play.Run("tap btnmoregames");
        Assert.Contains("AdMob interstitial ad shown", first);
        Assert.DoesNotContain("Chartboost", first);
        Assert.Contains("Chartboost interstitial shown", second);
        Assert.DoesNotContain("AdMob interstitial ad shown", second);
        // The first two calls show nothing and the third shows an interstitial.
        Assert.DoesNotContain("ad shown", Play.Output(CommonFunctions.showAdMobWithDelay) + Play.Output(CommonFunctions.showAdMobWithDelay));
        Assert.Contains("AdMob interstitial ad shown", Play.Output(CommonFunctions.showAdMobWithDelay));
        Assert.Contains("AdMob banner ad shown", Play.Output(CommonFunctions.ShowBannerAd));
    }

    [Fact]
    public void SpaceClearsThePrefsAndRateOpensTheStorePage()
    {
        Play.Start();
        PlayerPrefs.SetInt("bestscore", 9);
        Play.Run("wait 0.1");
        Assert.Equal("9", Play.Text("tmScore"));
        Assert.Contains("Opening https://play.google.com/store/apps/details?id=", Play.Run("tap btnrate"));
        // The space key deletes all prefs, so after a reload the best score reads 0 instead of 9.
        Play.Run("key space");
        Assert.False(PlayerPrefs.HasKey("bestscore"));
        Engine.Load("game");
        Play.Run("wait 0.1");
        Assert.Equal("0", Play.Text("tmScore"));
    }
}
