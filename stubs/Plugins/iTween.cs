// Stand-in for the iTween animation plug-in: MoveTo, ScaleTo and FadeTo really move, scale or fade the
// object over "time" seconds with the named ease, then call "oncomplete" by name on "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only two ease types here; the plug-in's enum has many more.
    /// </summary>
    public enum EaseType { easeOutSine, easeOutExpo }

    string kind;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing argument is dropped here, whereas the plug-in logs an error for an odd
        // count and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    static void Add(GameObject target, Hashtable args, string kind, Vector3 from)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.from = from;
        tween.to = kind == "fade" ? new Vector3(Value(args, "a", from.x), 0f, 0f)
            : new Vector3(Value(args, "x", from.x), Value(args, "y", from.y), Value(args, "z", from.z));
        tween.duration = Value(args, "time", 1f);
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
    }

    static float Value(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Add(target, args, "move", target.transform.position);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Add(target, args, "scale", target.transform.localScale);
    }

    // Fades the alpha of the object's UI graphics.
    public static void FadeTo(GameObject target, Hashtable args)
    {
        // The start alpha comes from a UI Graphic. The plug-in's FadeTo works on renderer
        // materials instead and does not fade UI graphics.
        Graphic graphic = target.GetComponent<Graphic>();
        Add(target, args, "fade", new Vector3(graphic ? graphic.color.a : 1f, 0f, 0f));
    }

    static float Ease(EaseType ease, float t)
    {
        if (ease == EaseType.easeOutSine)
            return (float)Math.Sin(t * Math.PI / 2);
        return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
        Vector3 value = Vector3.Lerp(from, to, Ease(ease, t));
        if (kind == "move")
            transform.position = value;
        else if (kind == "scale")
            transform.localScale = value;
        else
            foreach (Component c in gameObject.components)
                if (c is Graphic graphic)
                    graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, value.x);
        if (t < 1f)
            return;
        enabled = false;
        gameObject.components.Remove(this);
        destroyed = true;
        if (oncomplete != null)
            oncompletetarget.SendMessage(oncomplete);
    }
}
