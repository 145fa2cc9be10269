// Replacement for the iTween tween library, written from its callers: MoveTo, ScaleTo, ColorTo and
// the camera fade (one full-screen overlay per scene, whose alpha is the fade amount). Keys are read
// without regard to case; time defaults to 1 s, delay to 0, easing is linear. At the end the value
// is set and oncomplete is sent; a pingPong loop runs for ever. A new tween of the same kind on an
// object replaces the one running there.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }
    public enum EaseType { linear }

    const string FadeName = "iTween Camera Fade";
    static readonly string[] VectorKeys = { "x", "y", "z" };
    static readonly string[] ColorKeys = { "r", "g", "b", "a" };
    static readonly string[] FadeKeys = { "", "", "", "amount" };

    string kind;
    string[] keys;
    Hashtable args;
    float elapsed;
    float[] from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        // Only the x, y and z keys set the goal. iTween's position argument (scale, for ScaleTo)
        // is not read, so a tween given only that ends where it started.
        Launch(target, "move", VectorKeys, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", VectorKeys, args);
    }

    public static void ColorTo(GameObject target, Hashtable args)
    {
        // Only a SpriteRenderer's colour is tweened. iTween's color argument and its child objects
        // are not read.
        Launch(target, "color", ColorKeys, args);
    }

    public static GameObject CameraFadeAdd()
    {
        GameObject overlay = GameObject.Find(FadeName);
        if (overlay == null)
        {
            overlay = new GameObject(FadeName);
            overlay.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        }
        return overlay;
    }

    public static void CameraFadeTo(Hashtable args)
    {
        GameObject overlay = GameObject.Find(FadeName);
        if (overlay != null)
            Launch(overlay, "color", FadeKeys, args);
    }

    static void Launch(GameObject target, string kind, string[] keys, Hashtable args)
    {
        foreach (Component c in target.components.ToArray())
            if (c is iTween running && running.kind == kind)
                target.components.Remove(c);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.keys = keys;
        tween.args = args;
    }

    float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    float[] Value
    {
        get
        {
            if (kind == "color")
            {
                Color c = GetComponent<SpriteRenderer>().color;
                return new[] { c.r, c.g, c.b, c.a };
            }
            Vector3 v = kind == "move" ? transform.position : transform.localScale;
            return new[] { v.x, v.y, v.z };
        }
        set
        {
            if (kind == "color")
                GetComponent<SpriteRenderer>().color = new Color(value[0], value[1], value[2], value[3]);
            else if (kind == "move")
                transform.position = new Vector3(value[0], value[1], value[2]);
            else
                transform.localScale = new Vector3(value[0], value[1], value[2]);
        }
    }

    void Update()
    {
        elapsed += args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
        // Real iTween eases with easeOutExpo unless told otherwise. Here every tween is linear,
        // and an easetype argument is ignored.
        float t = (elapsed - Number("delay", 0)) / Number("time", 1);
        if (t < 0)
            return;
        if (from == null)
        {
            from = Value;
            to = (float[])from.Clone();
            for (int i = 0; i < keys.Length; i++)
                to[i] = Number(keys[i], to[i]);
        }
        bool pingPong = args.ContainsKey("looptype") && args["looptype"].Equals(LoopType.pingPong);
        if (pingPong)
            t = 1 - Math.Abs(t % 2 - 1);
        float[] now = new float[from.Length];
        for (int i = 0; i < now.Length; i++)
            now[i] = Mathf.Lerp(from[i], to[i], t);
        Value = now;
        if (t >= 1 && !pingPong)
        {
            gameObject.components.Remove(this);
            if (args.ContainsKey("oncomplete"))
            {
                GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
                target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
            }
        }
    }
}
