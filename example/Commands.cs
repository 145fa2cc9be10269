/*
 * Turns one typed line into engine input or a report. Run splits the line on spaces and switches
 * on its first word, driving frames, taps, drags and keys through Engine or sending collision and
 * trigger messages straight to objects. Show prints what is active on screen. Pieces are objects
 * carrying a CollisionHandler, and Run, Piece and Show all first call NumberPieces so that the
 * shared pieces list covers every piece now in Engine.Objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's typed commands. Pieces are numbered 1, 2, … in launch order from the scene's
/// start; a number stays with its piece.
/// </summary>
public static class Commands
{
    /// <summary>
    /// A piece's number is its index plus one. Entries are only appended and never removed here, so
    /// a destroyed piece keeps its number. Scenes.BuildGame empties the list each time a game scene
    /// is built.
    /// </summary>
    public static readonly List<GameObject> pieces = new List<GameObject>();

    public static GameObject Piece(int number)
    {
        NumberPieces();
        // With three listed pieces, Piece(2) returns pieces[1] if it is active in the hierarchy.
        // Piece(0), Piece(4) and inactive pieces give null.
        return number >= 1 && number <= pieces.Count && pieces[number - 1].activeInHierarchy ? pieces[number - 1] : null;
    }

    static void NumberPieces()
    {
        // The Contains check keeps a piece that already has a number from being added a second
        // time.
        foreach (GameObject go in Engine.Objects)
            if (go.GetComponent<CollisionHandler>() != null && !pieces.Contains(go))
                pieces.Add(go);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine. Bad text throws
    /// FormatException, which Program catches and prints.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    public static void Run(string line)
    {
        // A blank line gives no words, so FirstOrDefault yields null and the help line prints. A
        // missing argument throws IndexOutOfRangeException out of Run.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        NumberPieces();
        switch (words.FirstOrDefault())
        {
            case "wait":
                Engine.Wait(Number(words[1]));
                break;
            case "tap":
                GameObject button = GameObject.Find(words[1]);
                if (button != null && button.GetComponent<ObserverCollider>() != null)
                    Engine.Tap(button);
                else
                    Console.WriteLine(words[1] + " is not on screen");
                break;
            case "drag":
                Engine.Drag(new Vector3(Number(words[1]), Number(words[2]), 0), new Vector3(Number(words[3]), Number(words[4]), 0));
                break;
            case "enter":
            case "land":
                // The cast truncates, so "2.7" names piece 2. For land, the piece also stands as
                // the other object, so only the piece can be missing.
                GameObject piece = Piece((int)Number(words[1]));
                GameObject other = words[0] == "land" ? piece : GameObject.Find(words[2]);
                if (piece == null || other == null)
                    Console.WriteLine(piece == null ? "there is no piece " + words[1] : words[2] + " is not showing");
                else
                {
                    // land sends the piece a new Collision2D, as though it had hit something.
                    // enter sends the named object the piece's Collider2D as a trigger entry. The
                    // Frame after either message lets Update and any queued destroys take effect
                    // before the next command.
                    if (words[0] == "land")
                        piece.SendMessage("OnCollisionEnter2D", new Collision2D());
                    else
                        other.SendMessage("OnTriggerEnter2D", piece.GetComponent<Collider2D>());
                    Engine.Frame();
                }
                break;
            case "key":
                Engine.Key(KeyCode.Space);
                break;
            case "offline":
            case "online":
                Application.internetReachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: wait S | tap NAME | drag X1 Y1 X2 Y2 | enter N OBJECT | land N | key space | offline | online | show");
                break;
        }
    }

    static List<GameObject> Showing<T>() => Engine.Objects.FindAll(go => go.activeInHierarchy && go.GetComponent<T>() != null);

    // What a player would see.
    public static void Show()
    {
        NumberPieces();
        GameObject fade = GameObject.Find("iTween Camera Fade"), logo = GameObject.Find("logo");
        AudioSource music = GameObject.Find("aubgmusic")?.GetComponent<AudioSource>();
        Console.WriteLine("scene " + Application.loadedLevelName + ", Menu.level " + Menu.level + ", time scale " + Time.timeScale
            + ", fade " + (fade == null ? 0 : fade.GetComponent<SpriteRenderer>().color.a).ToString("0.##")
            + ", camera y " + Camera.main.transform.position.y.ToString("0.##")
            + ", volume " + AudioListener.volume + (music != null && music.isPlaying ? ", music playing" : ""));
        if (logo != null)
            Console.WriteLine("logo at " + logo.transform.position);
        Console.WriteLine("buttons: " + string.Join(" ", Showing<ObserverCollider>().Select(go =>
            go.name + (go.GetComponent<SpriteRenderer>().sprite == null ? "" : "[" + go.GetComponent<SpriteRenderer>().sprite.name + "]"))));
        // Text under a purchase button prints as parent/name, such as tsm.500/price.
        foreach (GameObject go in Showing<TextMesh>())
            Console.WriteLine((go.transform.parent.gameObject.tag == "tagpurchase" ? go.transform.parent.name + "/" : "")
                + go.name + " = " + go.GetComponent<TextMesh>().text.Replace("\n", " / "));
        foreach (GameObject go in Showing<CollisionHandler>())
            Console.WriteLine("piece " + (pieces.IndexOf(go) + 1) + " " + go.name + " at " + go.transform.position
                + (go.GetComponent<Rigidbody2D>() is Rigidbody2D body ? " velocity " + body.velocity + (body.isKinematic ? " kinematic" : "") : "")
                + " " + go.tag);
        Console.WriteLine("coins: " + string.Join(" ", Showing<CoinsHandler>().Select(go => go.name)));
    }
}
