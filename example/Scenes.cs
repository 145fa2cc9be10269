/*
 * Builds each scene's objects by hand and wires every script field directly to the objects made
 * for it. Register hands the two builders to Engine in order. Engine.Load then calls one with
 * every earlier object already destroyed, and afterwards sends Awake and OnEnable to the objects
 * that are active. BuildGame first makes the camera and then the menu and gameplay interfaces and
 * popups as children of the camera. After that it adds the scripts Menu, Store, DeathTrigger,
 * ScoreManager, BoxLauncher, CoinsManager and MouseManager, most of them given the buttons, texts
 * and popups they drive. The helpers Obj, Button and Text create named objects under a parent,
 * with the components that the scripts and Commands.Show read.
 */
using UnityEngine;

/// <summary>
/// The engine's part: builds the two scenes with the objects that the scripts reach, each named
/// after the field that holds it, and registers them as 0 "splash" and 1 "game".
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Engine looks scenes up with IndexOf, so this order makes splash level 0 and game level
        // 1.
        Engine.AddScene("splash", BuildSplash);
        Engine.AddScene("game", BuildGame);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Parenting comes before SetActive. An object made with active false keeps every child
        // added to it later out of the active hierarchy, which is how the popups and the gameplay
        // interface start hidden.
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static ObserverCollider Button(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject go = Obj(name, parent);
        go.tag = tag;
        // Every button is half as tall as it is wide. Commands.Show reads each button's sprite
        // from this SpriteRenderer, and Commands.Run only taps objects that carry
        // ObserverCollider.
        go.transform.localScale = new Vector3(1, 0.5f, 1);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Collider2D>();
        return go.AddComponent<ObserverCollider>();
    }

    static TextMesh Text(string name, GameObject parent, string text = "")
    {
        TextMesh tm = Obj(name, parent).AddComponent<TextMesh>();
        tm.text = text;
        return tm;
    }

    static AudioSource Audio(string name, GameObject parent) => Obj(name, parent).AddComponent<AudioSource>();

    static GameObject MainCamera(float y)
    {
        GameObject cam = Obj("Main Camera");
        // Camera.main finds the camera by this tag. Engine.Drag converts points through it, and
        // Commands.Show prints its height.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, y, -10);
        cam.AddComponent<Camera>();
        return cam;
    }

    static void BuildSplash()
    {
        MainCamera(0);
        GameObject logo = Obj("logo");
        logo.AddComponent<SpriteRenderer>();
        Obj("companysplash").AddComponent<companysplash>().go = logo;
    }

    static GameObject Piece(string name)
    {
        // Each template carries the physics, sprite and CollisionHandler components. As a prefab
        // it is kept outside the scene and is never updated.
        GameObject piece = Engine.Prefab(name);
        piece.AddComponent<Rigidbody2D>();
        piece.AddComponent<Collider2D>();
        piece.AddComponent<SpriteRenderer>();
        piece.AddComponent<CollisionHandler>();
        return piece;
    }

    static void BuildGame()
    {
        // The list is cleared before any object of this scene exists, so pieces launched in this
        // game are numbered from 1 again.
        Commands.pieces.Clear();
        GameObject cam = MainCamera(2.5f);
        cam.AddComponent<CameraMover>().targetY = 2.5f;
        Obj("goBg").AddComponent<SpriteRenderer>();
        Obj("goScene").AddComponent<SpriteRenderer>();

        GameObject menuUI = Obj("goMenuUI", cam);
        ObserverCollider[] menuButtons = {
            Button("btnplay", menuUI), Button("btnleaderboard", menuUI), Button("btnmoregames", menuUI),
            Button("btnsound", menuUI), Button("btnrate", menuUI), Button("btnaddcoins", menuUI) };
        TextMesh bestScore = Text("tmScore", menuUI), coins = Text("tmCoins", menuUI);

        // The gameplay interface and every popup below start inactive as children of the camera.
        // They stay out of Commands.Show until a script activates them.
        GameObject gameplayUI = Obj("goGamePlayUI", cam, false);
        ObserverCollider[] gameplayButtons = {
            Button("btnpause", gameplayUI), Button("btnpowerfreetime", gameplayUI),
            Button("btnpowersquare", gameplayUI), Button("btnpowerfreeze", gameplayUI) };
        TextMesh score = Text("tmGPScore", Obj("score", gameplayUI), "0");
        TextMesh runCoins = Text("tmGPCoins", gameplayUI, "0"), totalCoins = Text("tmGPTotalCoins", gameplayUI);
        TextMesh timer = Text("tmGPTimer", gameplayUI);
        // The timer text is itself inactive inside the hidden gameplay interface, so activating
        // that interface alone still leaves the timer off.
        timer.gameObject.SetActive(false);

        GameObject pauseUI = Obj("goPauseUI", cam, false);
        GameObject popupGamecontinue = Obj("popupGamecontinue", cam, false);
        GameObject goTotalCoins = Obj("goTotalCoins", cam, false);
        GameObject popupNoCoins = Obj("popupNoCoins", cam, false);
        GameObject popupNoAds = Obj("popupNoAds", cam, false);
        GameObject popupInternetConnection = Obj("popupInternetConnection", cam, false);
        GameObject popupGameover = Obj("popupGameover", cam, false);
        GameObject popupPower = Obj("popupPower", cam, false);
        ObserverCollider[] popupButtons = {
            Button("btnpauseresume", pauseUI), Button("btnpausehome", pauseUI),
            Button("btngbusecoins", popupGamecontinue), Button("btngbwatchvideoad", popupGamecontinue),
            Button("btngbskip", popupGamecontinue), Button("btnclosenocoins", popupNoCoins),
            Button("btnbuycoins", popupNoCoins), Button("btnclosenoads", popupNoAds),
            Button("btnclosenointernet", popupInternetConnection), Button("btngohome", popupGameover),
            Button("btngorestart", popupGameover), Button("btngoleaderboard", popupGameover),
            Button("btnclosepower", popupPower) };

        GameObject popupStore = Obj("popupStore", cam, false);
        GameObject popupStoreMessage = Obj("popupStoreMessage", cam, false);
        ObserverCollider[] storeButtons = {
            Button("btnStoreBack", popupStore), Button("tsm.500", popupStore, "tagpurchase"),
            Button("tsm.2000", popupStore, "tagpurchase"), Button("tsm.8000", popupStore, "tagpurchase"),
            Button("btnStoreMessageDone", popupStoreMessage) };
        // storeButtons 1 to 3 are the three tagpurchase buttons, and each one gets a title text
        // and a price text.
        for (int i = 1; i <= 3; i++)
        {
            Text("title", storeButtons[i].gameObject);
            Text("price", storeButtons[i].gameObject);
        }

        GameObject menuObject = Obj("Menu");
        AudioSource click = Audio("aubtnclick", menuObject);
        Menu menu = menuObject.AddComponent<Menu>();
        menu.allColliders = menuButtons;
        menu.goMenubUI = menuUI;
        menu.goGamePlayUI = gameplayUI;
        // Index 3 of menuButtons is btnsound.
        menu.gobtnSound = menuButtons[3].gameObject;
        // goBg and goScene were made earlier in this builder as active objects.
        menu.goBg = GameObject.Find("goBg");
        menu.goScene = GameObject.Find("goScene");
        menu.aubtnclick = click;
        menu.aubgmusic = Audio("aubgmusic", menuObject);
        menu.tmCoins = coins;
        menu.tmScore = bestScore;
        menu.tmGPTotalCoins = totalCoins;
        menu.spSoundOn = new Sprite("soundon");
        menu.spSoundOff = new Sprite("soundoff");

        Store store = Obj("_scriptstore").AddComponent<Store>();
        store.allColliders = storeButtons;
        store.popupStore = popupStore;
        store.popupStoreMessage = popupStoreMessage;
        store.btnStoreMessageDone = storeButtons[4].gameObject;
        store.goMenuUI = menuUI;
        store.popupGamecontinue = popupGamecontinue;
        store.goTotalCoins = goTotalCoins;
        store.tmStoreMsg = Text("tmStoreMsg", popupStoreMessage);
        store.auButton = click;

        GameObject deathzone = Obj("deathzone");
        // The death zone lies at y -6, two units under the launcher, and spans 20 units wide.
        deathzone.transform.position = new Vector3(0, -6, 0);
        deathzone.transform.localScale = new Vector3(20, 1, 1);
        deathzone.AddComponent<Collider2D>();
        DeathTrigger death = deathzone.AddComponent<DeathTrigger>();
        // DeathTrigger gets one array holding the 4 gameplay buttons followed by the 13 popup
        // buttons. That makes 17 in all, with allColliders[4] being btnpauseresume.
        death.allColliders = new ObserverCollider[gameplayButtons.Length + popupButtons.Length];
        gameplayButtons.CopyTo(death.allColliders, 0);
        popupButtons.CopyTo(death.allColliders, gameplayButtons.Length);
        death.gocam = cam;
        death.goMenuUI = menuUI;
        death.goGamePlayUI = gameplayUI;
        death.goPauseUI = pauseUI;
        death.popupGameover = popupGameover;
        death.popupGamecontinue = popupGamecontinue;
        death.popupNoAds = popupNoAds;
        death.popupNoCoins = popupNoCoins;
        death.goTotalCoins = goTotalCoins;
        death.popupPower = popupPower;
        death.popupInternetConnection = popupInternetConnection;
        death.tmGameOverScore = Text("tmGameOverScore", popupGameover);
        death.tmGameOverBest = Text("tmGameOverBest", popupGameover);
        death.tmGPScore = score;
        death.tmGPTimer = timer;
        death.tmtotalcoins = Text("tmtotalcoins", goTotalCoins);
        death.tmGPTotalCoins = totalCoins;
        death.goFreeTimePower = Obj("goFreeTimePower", popupPower, false);
        death.goSquareOnlyPower = Obj("goSquareOnlyPower", popupPower, false);
        death.goFreezPower = Obj("goFreezPower", popupPower, false);
        death.aubtnclick = click;

        GameObject scorezone = Obj("scorezone");
        // The score zone is a thin band 0.2 high across y 1, above the launcher at y -4.
        scorezone.transform.position = new Vector3(0, 1, 0);
        scorezone.transform.localScale = new Vector3(20, 0.2f, 1);
        scorezone.AddComponent<Collider2D>();
        ScoreManager scoreManager = scorezone.AddComponent<ScoreManager>();
        scoreManager.tmGPScore = score;
        scoreManager.tmGPCoins = runCoins;

        GameObject launcherObject = Obj("launcher");
        launcherObject.transform.position = new Vector3(0, -4, 0);
        BoxLauncher launcher = launcherObject.AddComponent<BoxLauncher>();
        // There are nine prefabs named shape0 to shape8, plus a separate square prefab.
        launcher.boxPrefabs = new GameObject[9];
        for (int i = 0; i < 9; i++)
            launcher.boxPrefabs[i] = Piece("shape" + i);
        launcher.squareOnlyPrefabs = Piece("square");
        launcher.auboxlauncher = Audio("auboxlauncher", launcherObject);

        GameObject coinsObject = Obj("CoinsManager");
        CoinsManager coinsManager = coinsObject.AddComponent<CoinsManager>();
        coinsManager.tr = new Transform[15];
        for (int i = 0; i < 15; i++)
        {
            GameObject coin = Obj("coin" + i, coinsObject);
            // The 15 coins form a grid three wide. x is i % 3 - 1 (-1, 0 or 1) and y is 2 plus the
            // integer i / 3, so coin7 sits at (0, 4) and the rows run from y 2 to y 6.
            coin.transform.position = new Vector3(i % 3 - 1, 2 + i / 3, 0);
            coin.AddComponent<Collider2D>();
            // Each coin plays its collect sound from its own AudioSource.
            coin.AddComponent<CoinsHandler>().aucoincollect = coin.AddComponent<AudioSource>();
            // The coins start inactive, so Engine.Load does not wake them and Commands.Show lists
            // none until a script activates one.
            coin.SetActive(false);
            coinsManager.tr[i] = coin.transform;
        }

        Obj("MouseManager").AddComponent<MouseManager>();
    }
}
