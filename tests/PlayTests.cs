/*
 * xUnit scenarios that play the game scene through Play and Pieces. Each one starts a fresh scene,
 * enters play with Playing, then drives it with text commands such as tap, wait, drag, enter,
 * land, offline and online. It checks scores, coins, prefs, popups and static flags. Lost builds
 * the shared losing position used by the continue and game-over scenarios. DeathTrigger flags such
 * as issquareonly, isfreetime and ispowershow1 are not reset by Play.Start, so they carry from one
 * scenario to the next.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Reads BoxLauncher's private lastUnlockedShape by reflection, from the first active launcher.
    /// </summary>
    static int Unlocked() => (int)typeof(BoxLauncher).GetField("lastUnlockedShape", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Play.Get<BoxLauncher>());

    static void Playing()
    {
        Play.Start();
        Play.Gameplay();
    }

    [Fact]
    public void LauncherFiresEveryThreeSecondsAlongItsUp()
    {
        Playing();
        Play.Run("wait 1");
        GameObject first = Pieces.Get(1);
        Assert.Contains(first.name, new[] { "shape0(Clone)", "shape1(Clone)" });
        Assert.Equal("tag0", first.tag);
        Assert.Equal(3, first.GetComponent<Rigidbody2D>().velocity.y);
        // This is a 90 degree turn about z. With s = w = 0.7071, the stub's quaternion product
        // maps up (0,1,0) to (-2sw, 1 - 2s², 0) = (-1, 0, 0). The next shot at speed 3 therefore
        // leaves with x velocity -3.
        Play.Find("launcher").transform.rotation = new Quaternion(0, 0, 0.7071068f, 0.7071068f);
        Play.Run("wait 2.5");
        // The second launch comes 3 s after the first: it is absent 2.5 s later and present after
        // 0.5 s more.
        Assert.Null(Pieces.Get(2));
        Play.Run("wait 0.5");
        Assert.Equal(-3, Pieces.Get(2).GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void ScoreWindowsUnlockShapesAndALossResetsThem()
    {
        Playing();
        ScoreManager scores = Play.Get<ScoreManager>();
        // Each pair is a score and the unlocked index expected once a short wait lets the launcher
        // react. The loss at the end brings the index back to 1.
        foreach ((int score, int unlocked) in new[] { (5, 1), (6, 3), (8, 3), (10, 4), (15, 6), (20, 8), (21, 8) })
        {
            scores.score = score;
            Play.Run("wait 0.02");
            Assert.Equal(unlocked, Unlocked());
        }
        Play.Run("wait 1");
        Pieces.Lose(1);
        Assert.Equal(1, Unlocked());
    }

    [Fact]
    public void NoLaunchesInFreeTimePauseOrAfterALossAndOnlySquaresInSquareOnly()
    {
        Playing();
        DeathTrigger.issquareonly = true;
        Play.Run("wait 1");
        Assert.Equal("square(Clone)", Pieces.Get(1).name);
        DeathTrigger.issquareonly = false;
        DeathTrigger.isfreetime = true;
        Play.Run("wait 4");
        Assert.Null(Pieces.Get(2));
        DeathTrigger.isfreetime = false;
        Play.Run("tap btnpause", "wait 5");
        Assert.Null(Pieces.Get(2));
        Play.Run("tap btnpauseresume", "wait 1.1");
        Pieces.Lose(1);
        Play.Run("wait 4");
        Assert.Null(Pieces.Get(2));
    }

    [Fact]
    public void DragMovesAPieceAndFreezeKeepsReleasedPiecesStill()
    {
        Playing();
        Play.Run("wait 1", "drag 0 -4 1 2");
        GameObject piece = Pieces.Get(1);
        // The positions are compared as text because the stub's ToString rounds to two decimals,
        // which hides float error below that.
        Assert.Equal(new Vector3(1, 2, 0).ToString(), piece.transform.position.ToString());
        Assert.Equal("taggrabbed", piece.tag);
        Assert.False(MouseManager.istouch);
        Assert.False(piece.GetComponent<Rigidbody2D>().isKinematic);
        PlayerPrefs.SetInt("totalcoins", 70);
        // 70 coins are enough for freeze, while PowersCostCoins shows 69 refused. A piece released
        // under freeze stays kinematic and is counted in freezcnt, and 10 s later freeze is over
        // and the count is back to 0.
        Play.Run("tap btnpowerfreeze", "wait 1.1", "tap btnclosepower", "wait 1.1", "drag 1 2 0 1");
        Assert.True(piece.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(1, Play.Get<MouseManager>().freezcnt);
        Play.Run("wait 10");
        Assert.False(DeathTrigger.isfreez);
        Assert.Equal(0, Play.Get<MouseManager>().freezcnt);
    }

    [Fact]
    public void APieceScoresOnceAndNotAfterALoss()
    {
        Playing();
        Play.Run("wait 4", "enter 1 scorezone", "enter 1 scorezone");
        Assert.Equal("1", Play.Text("tmGPScore"));
        Pieces.Lose(1);
        Play.Run("enter 2 scorezone");
        Assert.Equal(0, Play.Get<ScoreManager>().score);
    }

    [Fact]
    public void CameraFollowsTheStackUpAndGoesBackAfterALoss()
    {
        Playing();
        Play.Run("wait 1", "drag 0 -4 0 6", "land 1");
        CameraMover camera = Play.Get<CameraMover>();
        // targetY follows the landed piece to height 6, and a second later the camera is partway
        // there. A landing while istouch is true leaves the target alone. Once istouch is false,
        // the same landing lifts it to 8, and a loss sends both target and camera to 2.5 at once.
        Assert.Equal(6, camera.targetY, 2);
        Play.Run("wait 1");
        Assert.InRange(Camera.main.transform.position.y, 2.6f, 5.9f);
        Play.Run("wait 3", "drag 0 -4 0 8");
        MouseManager.istouch = true;
        Play.Run("land 2");
        Assert.Equal(6, camera.targetY, 2);
        MouseManager.istouch = false;
        Play.Run("land 2");
        Assert.Equal(8, camera.targetY, 2);
        Pieces.Lose(1);
        Assert.Equal(2.5f, camera.targetY);
        Assert.Equal(2.5f, Camera.main.transform.position.y);
    }

    [Fact]
    public void GrabbedPiecesCollectCoinsUntilTheNextPatternAndALossSavesThem()
    {
        Playing();
        PlayerPrefs.SetInt("totalcoins", 5);
        Play.Run("wait 1");
        CoinsManager coins = Play.Get<CoinsManager>();
        // A coin entered by an ungrabbed piece is not taken, so 7 still show. Once piece 1 is
        // dragged, every coin it enters is taken: 5 saved plus 7 gives 12. The next pattern of 7
        // appears between 9.9 and 10.1 s later.
        Play.Run("enter 1 " + System.Array.Find(coins.tr, coin => coin.gameObject.activeInHierarchy).name);
        Assert.Equal(7, Pieces.Coins);
        Play.Run("drag 0 -4 0 0");
        foreach (Transform coin in coins.tr)
            if (coin.gameObject.activeInHierarchy)
                Play.Run("enter 1 " + coin.name);
        Assert.Equal(0, Pieces.Coins);
        Assert.Equal("7", Play.Text("tmGPCoins"));
        Assert.Equal("12", Play.Text("tmGPTotalCoins"));
        Play.Run("wait 9.9");
        Assert.Equal(0, Pieces.Coins);
        Play.Run("wait 0.2");
        Assert.Equal(7, Pieces.Coins);
        Pieces.Lose(1);
        Assert.Equal(12, PlayerPrefs.GetInt("totalcoins"));
    }

    [Fact]
    public void ALossTakesAPointAndOpensTheContinuePopupWithAnAdEveryThirdTime()
    {
        Playing();
        PlayerPrefs.SetInt("totalcoins", 40);
        Play.Get<ScoreManager>().score = 1;
        Play.Run("wait 4");
        Pieces.Lose(1);
        Assert.Null(Pieces.Get(1));
        Assert.Equal("0", Play.Text("tmGPScore"));
        Assert.True(Play.Showing("popupGamecontinue"));
        Assert.False(Play.Showing("goGamePlayUI"));
        Assert.Equal("40", Play.Text("tmtotalcoins"));
        Pieces.Lose(2);
        Assert.Equal(0, Play.Get<ScoreManager>().score);
        // Each pass continues by video ad, waits for a new piece (number loss + 1) and loses it.
        // Only the pass with loss 3 must print the interstitial line.
        for (int loss = 2; loss <= 4; loss++)
        {
            Play.Run("tap btngbwatchvideoad", "wait 1.1", "wait 3");
            Assert.Equal(loss == 3, Play.Run("enter " + (loss + 1) + " deathzone", "wait 1.1").Contains("AdMob interstitial ad shown"));
        }
    }

    static void Lost(int coins)
    {
        // The 4 s wait covers two launches. Piece 2 is dragged to height 6 and landed, then piece
        // 1 is lost, which leaves the continue popup open.
        Playing();
        PlayerPrefs.SetInt("totalcoins", coins);
        Play.Run("wait 4", "drag 0 -4 0 6", "land 2");
        Pieces.Lose(1);
    }

    [Fact]
    public void ContinueForFiftyCoinsFreezesTheStack()
    {
        Lost(60);
        Play.Run("tap btngbusecoins", "wait 1.1");
        // Continuing with coins costs 50 (60 down to 10). The landed piece 2 loses its
        // Rigidbody2D, the camera keeps height 6, and launches resume within 3 s.
        Assert.Equal(10, PlayerPrefs.GetInt("totalcoins"));
        Assert.False(Play.Get<DeathTrigger>().hasLost);
        Assert.True(Play.Showing("goGamePlayUI"));
        Assert.Null(Pieces.Get(2).GetComponent<Rigidbody2D>());
        Assert.Equal(6, Play.Get<CameraMover>().targetY, 2);
        Play.Run("wait 3");
        Assert.NotNull(Pieces.Get(3));
    }

    [Fact]
    public void TooFewCoinsOpenTheNoCoinsPopupAndItsWayToTheStore()
    {
        Lost(49);
        Play.Run("tap btngbusecoins", "wait 1.1");
        // 49 is one short of the 50 needed, so nothing is taken. The store button then opens the
        // no-internet popup while offline and the store while online.
        Assert.Equal(49, PlayerPrefs.GetInt("totalcoins"));
        Assert.True(Play.Showing("popupNoCoins"));
        Play.Run("tap btnclosenocoins", "wait 1.1");
        Assert.True(Play.Showing("popupGamecontinue"));
        Play.Run("tap btngbusecoins", "wait 1.1", "offline", "tap btnbuycoins", "wait 1.1");
        Assert.True(Play.Showing("popupInternetConnection"));
        Play.Run("tap btnclosenointernet", "wait 1.1", "online", "tap btngbusecoins", "wait 1.1", "tap btnbuycoins", "wait 1.1");
        Assert.True(Play.Showing("popupStore"));
    }

    [Fact]
    public void AVideoAdContinuesAndOfflineShowsTheNoAdsPopup()
    {
        Lost(0);
        // Offline makes the stubbed Advertisement.IsReady false, so the no-ads popup opens. Once
        // online, the stubbed Show prints its line and reports Finished, and play resumes.
        Play.Run("offline", "tap btngbwatchvideoad", "wait 1.1");
        Assert.True(Play.Showing("popupNoAds"));
        Play.Run("tap btnclosenoads", "wait 1.1", "online");
        Assert.True(Play.Showing("popupGamecontinue"));
        Assert.Contains("Unity video ad shown", Play.Run("tap btngbwatchvideoad", "wait 1.1"));
        Assert.False(Play.Get<DeathTrigger>().hasLost);
        Assert.True(Play.Showing("goGamePlayUI"));
    }

    [Fact]
    public void GameOverSavesTheBestScoreReportsItAndRemovesThePieces()
    {
        Lost(0);
        PlayerPrefs.SetInt("bestscore", 2);
        Play.Get<ScoreManager>().score = 3;
        Play.Run("tap btngbskip", "wait 1.1");
        Assert.True(Play.Showing("popupGameover"));
        // Score 3 beats the saved best of 2 and is written to prefs, while a later score of 1
        // leaves the best at 3.
        Assert.Equal("3", Play.Text("tmGameOverScore"));
        Assert.Equal("3", Play.Text("tmGameOverBest"));
        Assert.Equal(3, PlayerPrefs.GetInt("bestscore"));
        Assert.Null(Pieces.Get(2));
        Assert.Contains(": 3", Play.Run("tap btngoleaderboard"));
        Play.Get<ScoreManager>().score = 1;
        Play.Run("tap btngbskip", "wait 1.1");
        Assert.Equal("3", Play.Text("tmGameOverBest"));
    }

    [Fact]
    public void RestartPlaysFromZeroAndHomeReloadsIntoTheMenu()
    {
        Lost(0);
        Play.Get<ScoreManager>().score = 4;
        Play.Run("tap btngbskip", "wait 1.1", "tap btngorestart", "wait 1.1");
        Assert.Equal(0, Play.Get<ScoreManager>().score);
        Assert.True(Play.Showing("goGamePlayUI"));
        Play.Run("wait 3");
        Assert.NotNull(Pieces.Get(3));
        Pieces.Lose(3);
        Play.Run("tap btngbskip", "wait 1.1", "tap btngohome", "wait 1.1");
        // Home reloads the menu, where tmScore shows the last score, 4.
        Assert.Equal(Menu.Level.menu, Menu.level);
        Assert.True(Play.Showing("goMenuUI"));
        Assert.Equal("4", Play.Text("tmScore"));
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 4, 0", Play.Run("tap btnleaderboard"));
    }

    [Fact]
    public void PauseStopsPlayUntilResumeAndHomeClearsARunningPower()
    {
        Playing();
        PlayerPrefs.SetInt("totalcoins", 100);
        DeathTrigger.ispowershow1 = true;
        Play.Run("tap btnpowerfreetime", "tap btnpause", "wait 1.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Showing("goPauseUI"));
        // The handler is called directly with the square button's collider while paused, and the
        // press must have no effect.
        Play.Get<DeathTrigger>().processButtonsUp(new ObserverTouch { TouchCollider = Play.Find("btnpowersquare").GetComponent<Collider2D>() });
        Assert.False(DeathTrigger.issquareonly);
        // With time scale 0, 20 s of frames launch nothing.
        Play.Run("wait 20");
        Assert.Null(Pieces.Get(1));
        Play.Run("tap btnpauseresume", "wait 1.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(DeathTrigger.isfreetime);
        Play.Run("tap btnpause", "wait 1.1", "tap btnpausehome", "wait 1.1");
        Assert.Equal(Menu.Level.menu, Menu.level);
        Assert.Equal(1, Time.timeScale);
        // Home restored time scale 1. The 70 coins left after free time's 30 are enough for square
        // only at 50.
        Play.Gameplay();
        Play.Run("wait 1", "tap btnpowersquare");
        Assert.NotNull(Pieces.Get(1));
        Assert.True(DeathTrigger.issquareonly);
    }

    [Fact]
    public void PowersCostCoinsRunOutAndAreRefusedWhenTheyCannotRun()
    {
        Playing();
        PlayerPrefs.SetInt("totalcoins", 100);
        Play.Run("tap btnpowerfreetime", "wait 1.1");
        // Free time costs 30 and stops time behind its panel. A square tap there does nothing and
        // costs nothing. After the closing tap, the timer is still shown 9.6 s later and hidden by
        // 10.6 s.
        Assert.Equal(70, PlayerPrefs.GetInt("totalcoins"));
        Assert.True(Play.Showing("goFreeTimePower"));
        Assert.Equal(0, Time.timeScale);
        Play.Run("tap btnpowersquare", "tap btnclosepower", "wait 1.1");
        Assert.False(DeathTrigger.issquareonly);
        Assert.Equal(70, PlayerPrefs.GetInt("totalcoins"));
        Assert.Equal(1, Time.timeScale);
        Play.Run("wait 8.5");
        Assert.True(Play.Showing("tmGPTimer"));
        Play.Run("wait 1");
        Assert.False(DeathTrigger.isfreetime);
        Assert.False(Play.Showing("tmGPTimer"));
        PlayerPrefs.SetInt("totalcoins", 69);
        // 69 coins are too few for freeze, yet 50 of them buy square only (69 down to 19). Its
        // timer reads 14 after the closing wait, and the power ends within 14 more seconds.
        Play.Run("tap btnpowerfreeze");
        Assert.False(DeathTrigger.isfreez);
        Play.Run("tap btnpowersquare", "wait 1.1", "tap btnclosepower", "wait 1.1");
        Assert.Equal("14", Play.Text("tmGPTimer"));
        Assert.Equal(19, PlayerPrefs.GetInt("totalcoins"));
        Play.Run("wait 14");
        Assert.False(DeathTrigger.issquareonly);
        PlayerPrefs.SetInt("totalcoins", 30);
        // With 30 coins, free time must be on 0.1 s later with time still running.
        Play.Run("tap btnpowerfreetime", "wait 0.1");
        Assert.True(DeathTrigger.isfreetime);
        Assert.Equal(1, Time.timeScale);
        Play.Run("wait 10");
        PlayerPrefs.SetInt("totalcoins", 100);
        Play.Get<DeathTrigger>().hasLost = true;
        // With hasLost set by hand, freeze is refused and all 100 coins stay.
        Play.Run("tap btnpowerfreeze");
        Assert.Equal(100, PlayerPrefs.GetInt("totalcoins"));
    }
}
