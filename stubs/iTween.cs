// Stand-in for the iTween tweening library: MoveTo, MoveFrom, RotateTo, ScaleTo and ValueTo
// over scaled time, with time or speed, delay and three ease types (linear when none is given).
// A new tween of the same kind on an object replaces the old one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear, easeOutBack, easeInBack }

    class Tween
    {
        public GameObject target;
        public string kind;
        public float time, delay, elapsed;
        public EaseType ease;
        public Func<Tween, Action<float>> start;
        public Action<float> apply;
    }

    static List<Tween> tweens = new List<Tween>();

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static void Add(GameObject target, string kind, Hashtable args, Func<Tween, Action<float>> start)
    {
        tweens.RemoveAll(t => t.target == target && t.kind == kind);
        // The linear default differs from iTween, whose default ease is easeOutExpo.
        tweens.Add(new Tween
        {
            target = target,
            kind = kind,
            time = Number(args, "time", 1f),
            delay = Number(args, "delay", 0f),
            ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear,
            start = start
        });
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 to = (Vector3)args["position"];
        Add(target, "move", args, tween =>
        {
            Vector3 from = target.transform.position;
            if (args.Contains("speed")) tween.time = Vector3.Distance(from, to) / Number(args, "speed", 1f);
            return t => target.transform.position = Vector3.Lerp(from, to, t);
        });
    }

    public static void MoveFrom(GameObject target, Vector3 position, float time) { MoveFrom(target, Hash("position", position, "time", time)); }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Vector3 from = (Vector3)args["position"];
        Add(target, "move", args, tween =>
        {
            // A speed entry is ignored here, unlike iTween's MoveFrom, which accepts speed in
            // place of time.
            Vector3 to = target.transform.position;
            return t => target.transform.position = Vector3.Lerp(from, to, t);
        });
    }

    // Each angle turns the short way round.
    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Add(target, "rotate", Hash("time", time), tween =>
        {
            Vector3 from = target.transform.eulerAngles;
            Vector3 turn = new Vector3(Mathf.DeltaAngle(from.x, rotation.x), Mathf.DeltaAngle(from.y, rotation.y), Mathf.DeltaAngle(from.z, rotation.z));
            return t => target.transform.eulerAngles = from + turn * t;
        });
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Add(target, "scale", Hash("time", time), tween =>
        {
            Vector3 from = target.transform.localScale;
            return t => target.transform.localScale = Vector3.Lerp(from, scale, t);
        });
    }

    // Sends each step's value to the onupdate method of onupdatetarget; an int where from and to are ints.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        string method = (string)args["onupdate"];
        var receiver = (GameObject)args["onupdatetarget"];
        float from = Number(args, "from", 0f), to = Number(args, "to", 1f);
        bool ints = args["from"] is int && args["to"] is int;
        Add(target, "value " + method, args, tween => t =>
        {
            float value = from + (to - from) * t;
            foreach (MonoBehaviour b in receiver.GetComponents<MonoBehaviour>())
            {
                b.Send(method, ints ? (object)(int)Math.Round(value) : value);
            }
        });
    }

    static float Ease(EaseType ease, float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case EaseType.easeOutBack:
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            case EaseType.easeInBack:
                return t * t * ((s + 1f) * t - s);
            default:
                return t;
        }
    }

    internal static void Step(float dt)
    {
        if (dt <= 0f) return;
        foreach (Tween tween in tweens.ToArray())
        {
            if (!tween.target)
            {
                tweens.Remove(tween);
                continue;
            }
            if (!tweens.Contains(tween)) continue;
            if (tween.delay > 1e-6f)
            {
                tween.delay -= dt;
                continue;
            }
            if (tween.apply == null) tween.apply = tween.start(tween);
            tween.elapsed += dt;
            float t = tween.time <= 0f ? 1f : Mathf.Clamp01(tween.elapsed / tween.time);
            tween.apply(Ease(tween.ease, t));
            if (t >= 1f) tweens.Remove(tween);
        }
    }
}
