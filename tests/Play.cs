using System;
using System.IO;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes as a new program would: a new prefs file, online, time scale 1,
/// and the statics a new program has; then runs the player's commands and returns what they print.
/// </summary>
static class Play
{
    static bool registered;

    public static void Start(string scene = "game")
    {
        if (!registered)
            Scenes.Register();
        registered = true;
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Time.timeScale = 1;
        DeathTrigger.ispause = MouseManager.istouch = NPBinding.Billing.Paid = false;
        CommonFunctions.AdTurn = CommonFunctions.delayCount = 0;
        NPBinding.GameServices = new GameServices();
        Engine.Load(scene);
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static string Run(params string[] commands) => Output(() => Array.ForEach(commands, Commands.Run));

    public static GameObject Find(string name) => Engine.Objects.Find(go => go.name == name);
    public static string Text(string name) => Find(name).GetComponent<TextMesh>().text;
    public static bool Showing(string name) => Find(name).activeInHierarchy;
    public static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // From the menu into play, with the fade done.
    public static void Gameplay() => Run("tap btnplay", "wait 1.2");
}

static class Pieces
{
    public static GameObject Get(int number) => Commands.Piece(number);
    public static int Coins => Engine.Objects.FindAll(go => go.GetComponent<CoinsHandler>() != null && go.activeInHierarchy).Count;

    // Play until piece N is out, then lose it in the death zone and let the fade end.
    public static void Lose(int number) => Play.Run("enter " + number + " deathzone", "wait 1.1");
}
