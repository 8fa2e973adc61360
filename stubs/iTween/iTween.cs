// Stands in for the iTween tween library: a working replacement of the calls the game makes, run by the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        linear,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic,
        punch
    }

    public enum LoopType { none, loop, pingPong }

    // What the tween drives; a new tween of the same type (other than "value") replaces the running one.
    string type, method;
    Dictionary<string, object> args;
    float delay, duration, elapsed;
    bool started, stopped, reverse, local, unscaled;
    EaseType ease;
    LoopType loop;
    float[] from, to;
    Vector3[] path;
    Vector3 origin, amount;

    #region Calls

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        // An odd count of arguments silently drops the last one here, whereas iTween itself logs
        // an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "ValueTo", "value"); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "MoveTo", "move"); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "MoveFrom", "move"); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "MoveAdd", "move"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "ScaleTo", "scale"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "RotateTo", "rotate"); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "RotateAdd", "rotate"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "RotateBy", "rotate"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "ShakePosition", "shake"); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, "PunchScale", "punchscale"); }

    /// <summary>Ends every tween on the object where it stands (a shake or punch goes back to its start).</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
    }

    static void Launch(GameObject target, Hashtable hash, string method, string type)
    {
        var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in hash) args[e.Key.ToString()] = e.Value;
        if (type != "value")
            foreach (iTween old in target.GetComponents<iTween>()) if (old.type == type) old.Kill();
        var t = target.AddComponent<iTween>();
        t.method = method;
        t.type = type;
        t.args = args;
        t.delay = Number("delay", 0f);
        t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        t.unscaled = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        t.ease = args.TryGetValue("easetype", out object e2) && e2 != null
            ? (e2 is EaseType ? (EaseType)e2 : (EaseType)Enum.Parse(typeof(EaseType), e2.ToString(), true))
            : EaseType.easeOutExpo;
        t.loop = args.TryGetValue("looptype", out object l) && l != null
            ? (l is LoopType ? (LoopType)l : (LoopType)Enum.Parse(typeof(LoopType), l.ToString(), true))
            : LoopType.none;

        float Number(string key, float fallback) { return args.TryGetValue(key, out object v) && v != null ? Convert.ToSingle(v) : fallback; }
    }

    void Kill()
    {
        if (stopped) return;
        stopped = true;
        if (started && type == "shake") Position = origin;
        if (started && type == "punchscale") transform.localScale = origin;
        Destroy(this);
    }

    #endregion

    #region Running

    void Update()
    {
        if (stopped) return;
        float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            delay -= dt;
            if (delay > 0f) return;
            started = true;
            Begin();
            Send("onstart", Param("onstartparams"));
        }
        elapsed += dt;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        Apply(reverse ? 1f - t : t);
        if (t < 1f) return;
        if (loop == LoopType.none)
        {
            stopped = true;
            Destroy(this);
            Send("oncomplete", Param("oncompleteparams"));
            return;
        }
        elapsed = duration > 0f ? elapsed - duration : 0f;
        if (loop == LoopType.pingPong) reverse = !reverse;
    }

    /// <summary>Takes the start values when the delay is over and works out the time (from "speed" if no "time").</summary>
    void Begin()
    {
        Vector3 start;
        switch (method)
        {
            case "ValueTo":
                from = Values(args["from"]);
                to = Values(args["to"]);
                break;
            case "MoveTo":
                start = Position;
                if (args.TryGetValue("path", out object p))
                {
                    path = p is Transform[] ts ? Array.ConvertAll(ts, x => local ? x.localPosition : x.position) : (Vector3[])p;
                    break;
                }
                Set(start, Target("position", start));
                break;
            case "MoveFrom":
                start = Position;
                Position = Target("position", start);
                Set(Position, start);
                break;
            case "MoveAdd":
                start = Position;
                Set(start, start + Amount());
                break;
            case "ScaleTo":
                start = transform.localScale;
                Set(start, Target("scale", start));
                break;
            case "RotateTo":
                start = Euler;
                Vector3 goal = Target("rotation", start);
                Set(start, start + new Vector3(DeltaAngle(start.x, goal.x), DeltaAngle(start.y, goal.y), DeltaAngle(start.z, goal.z)));
                break;
            case "RotateAdd":
                start = Euler;
                Set(start, start + Amount());
                break;
            case "RotateBy":
                start = Euler;
                Set(start, start + Amount() * 360f);
                break;
            case "ShakePosition":
                origin = Position;
                amount = Amount();
                break;
            case "PunchScale":
                origin = transform.localScale;
                amount = Amount();
                break;
        }
        if (args.TryGetValue("time", out object time) && time != null) duration = Convert.ToSingle(time);
        else if (args.TryGetValue("speed", out object speed) && speed != null) duration = Distance() / Convert.ToSingle(speed);
        else duration = 1f;
    }

    void Apply(float t)
    {
        float e = Ease(ease, t);
        switch (type)
        {
            case "value":
                float[] v = Lerp(from, to, e);
                Send("onupdate", Value(v));
                return;
            case "move":
                Position = path != null ? PathPoint(e) : Vec(Lerp(from, to, e));
                break;
            case "scale":
                transform.localScale = Vec(Lerp(from, to, e));
                break;
            case "rotate":
                Euler = Vec(Lerp(from, to, e));
                break;
            case "shake":
                float left = 1f - t;
                Position = t >= 1f ? origin : origin + new Vector3(UnityEngine.Random.Range(-1f, 1f) * amount.x, UnityEngine.Random.Range(-1f, 1f) * amount.y, UnityEngine.Random.Range(-1f, 1f) * amount.z) * left;
                break;
            case "punchscale":
                transform.localScale = origin + amount * Punch(t);
                break;
        }
        Send("onupdate", Param("onupdateparams"));
    }

    /// <summary>SendMessage to the "...target" GameObject if given, else to the tweened object; a missing receiver is fine.</summary>
    void Send(string key, object param)
    {
        if (!args.TryGetValue(key, out object name) || name == null) return;
        Receiver(key).SendMessage((string)name, param, SendMessageOptions.DontRequireReceiver);
    }

    GameObject Receiver(string key)
    {
        return args.TryGetValue(key + "target", out object g) && g is GameObject go ? go : gameObject;
    }

    object Param(string key) { return args.TryGetValue(key, out object v) ? v : null; }

    #endregion

    #region Values

    Vector3 Position
    {
        get { return local ? transform.localPosition : transform.position; }
        set { if (local) transform.localPosition = value; else transform.position = value; }
    }

    Vector3 Euler
    {
        get { return local ? transform.localEulerAngles : transform.eulerAngles; }
        set { if (local) transform.localEulerAngles = value; else transform.eulerAngles = value; }
    }

    void Set(Vector3 a, Vector3 b)
    {
        from = new[] { a.x, a.y, a.z };
        to = new[] { b.x, b.y, b.z };
    }

    /// <summary>The Vector3 under the key (else the start), with "x", "y", "z" replacing single axes.</summary>
    Vector3 Target(string key, Vector3 start)
    {
        Vector3 v = args.TryGetValue(key, out object o) && o is Vector3 ? (Vector3)o : start;
        if (args.TryGetValue("x", out object x)) v.x = Convert.ToSingle(x);
        if (args.TryGetValue("y", out object y)) v.y = Convert.ToSingle(y);
        if (args.TryGetValue("z", out object z)) v.z = Convert.ToSingle(z);
        return v;
    }

    Vector3 Amount() { return Target("amount", Vector3.zero); }

    static Vector3 Vec(float[] v) { return new Vector3(v[0], v[1], v[2]); }

    static float[] Values(object o)
    {
        if (o is Vector3 v3) return new[] { v3.x, v3.y, v3.z };
        if (o is Vector2 v2) return new[] { v2.x, v2.y };
        if (o is Color c) return new[] { c.r, c.g, c.b, c.a };
        return new[] { Convert.ToSingle(o) };
    }

    /// <summary>Back to the type of "from"; a number goes as an int when the onupdate receiver takes an int.</summary>
    object Value(float[] v)
    {
        object kind = args["from"];
        if (kind is Vector3) return Vec(v);
        if (kind is Vector2) return new Vector2(v[0], v[1]);
        if (kind is Color) return new Color(v[0], v[1], v[2], v[3]);
        return args.TryGetValue("onupdate", out object name) && TakesInt(Receiver("onupdate"), (string)name) ? (object)Mathf.RoundToInt(v[0]) : v[0];
    }

    static bool TakesInt(GameObject go, string name)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = UnityEngine.StandIn.Engine.FindMethod(mb.GetType(), name, 1);
            if (m != null) return m.GetParameters()[0].ParameterType == typeof(int);
        }
        return false;
    }

    static float[] Lerp(float[] a, float[] b, float t)
    {
        var r = new float[a.Length];
        for (int i = 0; i < a.Length; i++) r[i] = a[i] + (b[i] - a[i]) * t;
        return r;
    }

    float Distance()
    {
        float d = 0f;
        if (path != null)
        {
            for (int i = 1; i < path.Length; i++) d += Vector3.Distance(path[i - 1], path[i]);
            return d;
        }
        if (from == null) return 0f;
        for (int i = 0; i < from.Length; i++) d += (to[i] - from[i]) * (to[i] - from[i]);
        return Mathf.Sqrt(d);
    }

    /// <summary>A Catmull-Rom curve through the path's points, its ends held.</summary>
    Vector3 PathPoint(float t)
    {
        int n = path.Length;
        if (n == 1) return path[0];
        float u = Mathf.Clamp(t, 0f, 1f) * (n - 1);
        int i = Math.Min((int)u, n - 2);
        float s = u - i, s2 = s * s, s3 = s2 * s;
        Vector3 p0 = path[Math.Max(i - 1, 0)], p1 = path[i], p2 = path[i + 1], p3 = path[Math.Min(i + 2, n - 1)];
        return 0.5f * (2f * p1 + (p2 - p0) * s + (2f * p0 - 5f * p1 + 4f * p2 - p3) * s2 + (3f * p1 - p0 - 3f * p2 + p3) * s3);
    }

    static float DeltaAngle(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    #endregion

    #region Ease curves

    /// <summary>Standard curves: the "in" curve of each family, "out" mirrored, "in-out" its two halves.</summary>
    static float Ease(EaseType ease, float t)
    {
        if (ease == EaseType.linear) return t;
        if (ease == EaseType.punch) return Punch(t);
        string name = ease.ToString();
        string family = name.Substring(name.StartsWith("easeInOut") ? 9 : name.StartsWith("easeOut") ? 7 : 6);
        if (name.StartsWith("easeInOut")) return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
        if (name.StartsWith("easeOut")) return 1f - In(family, 1f - t);
        return In(family, t);
    }

    static float In(string family, float t)
    {
        switch (family)
        {
            case "Quad": return t * t;
            case "Cubic": return t * t * t;
            case "Quart": return t * t * t * t;
            case "Quint": return t * t * t * t * t;
            case "Sine": return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case "Expo": return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
            case "Circ": return 1f - Mathf.Sqrt(1f - t * t);
            case "Back": return 2.70158f * t * t * t - 1.70158f * t * t;
            case "Elastic": return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((10f * t - 10.75f) * 2f * Mathf.PI / 3f);
            default: return 1f - BounceOut(1f - t);
        }
    }

    static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }

    /// <summary>A hit out to about the full amount, then shrinking swings back to rest.</summary>
    static float Punch(float t)
    {
        return t <= 0f || t >= 1f ? 0f : Mathf.Sin(t * 6f * Mathf.PI) * (1f - t) * (1f - t);
    }

    #endregion
}
