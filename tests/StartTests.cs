/*
 * Drives the game's scenes through the Play harness in xUnit. Each test starts a scene, advances
 * time or taps objects with Play.Run, then checks objects, player prefs, audio and menu state. The
 * tests cover the splash timing, first-run defaults, the sound toggle surviving a scene reload,
 * and the play button reaching gameplay only after a fade.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashMovesTheLogoFadesAndLoadsTheGame()
    {
        Play.Start("splash");
        Play.Run("wait 1.1");
        // After 1.1 seconds the logo must sit at z -1.7, compared to three decimal places.
        Assert.Equal(-1.7f, Play.Find("logo").transform.position.z, 3);
        Play.Run("wait 5.5");
        // At 6.6 seconds in, the splash is still loaded but the fade overlay is past alpha 0.2; by
        // 7.2 seconds the game scene has loaded.
        Assert.Equal("splash", Application.loadedLevelName);
        Assert.True(Play.Find("iTween Camera Fade").GetComponent<SpriteRenderer>().color.a > 0.2f);
        Play.Run("wait 0.6");
        Assert.Equal("game", Application.loadedLevelName);
    }

    [Fact]
    public void MenuStartsWithFirstRunPrefsAdsAndMusic()
    {
        Play.Start();
        string output = Play.Run("wait 0.1");
        Assert.Contains("AdMob banner ad shown", output);
        // On a first run the sound pref starts at 1, and both score keys are created so the menu
        // shows 0.
        Assert.Equal(1, PlayerPrefs.GetInt("gamesound"));
        Assert.True(PlayerPrefs.HasKey("bestscore") && PlayerPrefs.HasKey("totalcoins"));
        Assert.Equal("0", Play.Text("tmScore"));
        Assert.Equal("0", Play.Text("tmCoins"));
        Assert.True(Play.Find("aubgmusic").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("soundon", Play.Find("btnsound").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Menu.Level.menu, Menu.level);
    }

    [Fact]
    public void SoundButtonFlipsAndTheChoiceStays()
    {
        Play.Start();
        Play.Run("tap btnsound");
        Assert.Equal(0, PlayerPrefs.GetInt("gamesound"));
        Assert.Equal(0, AudioListener.volume);
        // Reloading the scene makes the sprite and volume checks read the stored choice rather
        // than in-memory state.
        Engine.Load("game");
        Assert.Equal("soundoff", Play.Find("btnsound").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0, AudioListener.volume);
        Play.Run("tap btnsound");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("soundon", Play.Find("btnsound").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void PlayShowsTheGameplayAfterTheFade()
    {
        Play.Start();
        Play.Run("tap btnplay");
        // The level stays menu right after the tap and only switches once the fade finishes,
        // checked 1.2 seconds later.
        Assert.Equal(Menu.Level.menu, Menu.level);
        Play.Run("wait 1.2");
        Assert.Equal(Menu.Level.gameplay, Menu.level);
        Assert.True(Play.Showing("goGamePlayUI"));
        Assert.False(Play.Showing("goMenuUI"));
        Assert.Equal(7, Engine.Objects.FindAll(go => go.name.StartsWith("coin") && go.activeInHierarchy).Count);
    }
}
