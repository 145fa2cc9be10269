/*
 * Drives the main menu. Awake restores the saved sound setting, starts background colour and scene
 * tweens, and clears the static power-up flags on DeathTrigger. Start subscribes every listed
 * collider's touch events to two handlers and shows the saved best score and coin total. Pressing
 * a button hides its renderer, and releasing it shows the renderer again and picks an action by
 * the collider's name. Play runs a camera fade whose completion calls LoadGameplay by name, which
 * swaps the menu UI for the gameplay UI, sets the shared static level, enables coins and fades
 * back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Menu : MonoBehaviour
{
    public ObserverCollider[] allColliders;
    public GameObject goMenubUI, goGamePlayUI, gobtnSound, goBg, goScene;
    public AudioSource aubtnclick, aubgmusic;
    public TextMesh tmCoins, tmScore, tmGPTotalCoins;
    public enum Level { menu, gameplay, gameover };
    /// <summary>
    /// Static so other scripts can read the current screen; Start sets it to menu and LoadGameplay
    /// sets it to gameplay.
    /// </summary>
    public static Level level;
    public Sprite spSoundOn, spSoundOff;
    bool blnSound;
    Store objStore;
    void Awake()
    {
        GoogleMobileAds.Api.MobileAds.Initialize(CommonFunctions.AdMobAppId);
        iTween.ColorTo(goBg, iTween.Hash("R", .8, "G", .8, "B", .8, "time", 20, "looptype", iTween.LoopType.pingPong));

        if (!PlayerPrefs.HasKey("gamesound"))
        {
            PlayerPrefs.SetInt("gamesound", 1);
        }
        // The key is created with 1 just above, so a first run starts with sound on.
        blnSound = (PlayerPrefs.GetInt("gamesound") == 1) ? true : false;

        if (blnSound)
        {
            gobtnSound.GetComponent<SpriteRenderer>().sprite = spSoundOn;
        }
        else
        {
            gobtnSound.GetComponent<SpriteRenderer>().sprite = spSoundOff;
        }

        // The stored 1 or 0 maps directly to full volume or silence.
        AudioListener.volume = PlayerPrefs.GetInt("gamesound");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        DeathTrigger.ispowershow1 = DeathTrigger.ispowershow2 = DeathTrigger.ispowershow3 = false;
        DeathTrigger.isfreez = DeathTrigger.isfreetime = DeathTrigger.issquareonly = false;
        // Throws if the scene has no object named "_scriptstore" carrying a Store, since Find then
        // returns null.
        objStore = GameObject.Find("_scriptstore").GetComponent<Store>();

    }

    void Start()
    {
        CommonFunctions.initAds();

        level = Level.menu;
        foreach (ObserverCollider item in allColliders)
        {
            item.TouchDown += processButtonsDown;
            item.TouchUp += processButtonsUp;
        }
        // Seeds the saved keys with zero so the reads below and in LoadGameplay show 0 on a first
        // run.
        if (!PlayerPrefs.HasKey("bestscore"))
        {
            PlayerPrefs.SetInt("bestscore", 0);
        }
        if (!PlayerPrefs.HasKey("totalcoins"))
        {
            PlayerPrefs.SetInt("totalcoins", 0);
        }

        iTween.MoveTo(goScene, iTween.Hash("x", .5, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "time", 8));

        tmScore.text = PlayerPrefs.GetInt("bestscore").ToString();
        tmCoins.text = PlayerPrefs.GetInt("totalcoins").ToString();
    }
    void Update()
    {
        // Restarts the music whenever it stops while sound is saved as on, so it keeps looping;
        // turning sound off only mutes it through the listener volume.
        if ((!aubgmusic.isPlaying) && PlayerPrefs.GetInt("gamesound") == 1)
        {
            aubgmusic.Play();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayerPrefs.DeleteAll();
        }
    }

    //view delegate for touchDown
    public void processButtonsDown(ObserverTouch source)
    {
        // Hiding the renderer while the button is held gives press feedback; processButtonsUp
        // turns it back on.
        source.TouchCollider.GetComponent<Renderer>().enabled = false;
        aubtnclick.Play();
    }

    //view delegate for touchUp
    public void processButtonsUp(ObserverTouch source)
    {
        source.TouchCollider.GetComponent<Renderer>().enabled = true;
        // Matches on the collider's GameObject name, so a renamed button falls through to default
        // and does nothing.
        switch (source.TouchCollider.name)
        {
            case "btnplay":
                // The method name becomes the fade's onComplete target, so LoadGameplay runs only
                // after the fade reaches half opacity.
                FadeIn("LoadGameplay");
                break;
            case "btnleaderboard":
                Store._instance.ShowLeaderboardUIWithGlobalID();
                break;
            case "btnmoregames":
                CommonFunctions.showTurnAds();
                break;
            case "btnsound":
                SoundOnOff();
                break;
            case "btnrate":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.valvilix.stackermania");
                break;
            case "btnaddcoins":
                // The menu UI is hidden before fetching products, and nothing in this class shows
                // it again.
                goMenubUI.SetActive(false);
                objStore.FetchProducts();
                break;
            default:
                break;
        }
    }

    void LoadGameplay()
    {
        goMenubUI.SetActive(false);
        goGamePlayUI.SetActive(true);

        level = Level.gameplay;
        // Throws if the scene has no CoinsManager, because FindObjectOfType then returns null.
        FindObjectOfType<CoinsManager>().EnableCoins();
        tmGPTotalCoins.text = PlayerPrefs.GetInt("totalcoins").ToString();
        FadeOut();

    }

    public void SoundOnOff()
    {
        // Rereads the saved value instead of trusting blnSound, so the toggle always flips the
        // stored state.
        blnSound = (PlayerPrefs.GetInt("gamesound") == 1) ? true : false;
        if (blnSound)
        {
            blnSound = false;
            PlayerPrefs.SetInt("gamesound", 0);
            gobtnSound.GetComponent<SpriteRenderer>().sprite = spSoundOff;
        }
        else
        {
            blnSound = true;
            PlayerPrefs.SetInt("gamesound", 1);
            gobtnSound.GetComponent<SpriteRenderer>().sprite = spSoundOn;
        }
        // For example, switching from on to off stores 0, so the volume becomes 0.
        AudioListener.volume = PlayerPrefs.GetInt("gamesound");
    }

    void FadeIn(string loadfunction)
    {
        // CameraFadeAdd creates the overlay that CameraFadeTo animates here and in FadeOut.
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 0.5,
                                        "delay", 0,
                                        "onComplete", loadfunction,
                                        "onCompleteTarget", this.gameObject));
    }

    void FadeOut()
    {
        // Animates the same overlay back to fully transparent.
        iTween.CameraFadeTo(iTween.Hash("amount", 0d));
    }
}
