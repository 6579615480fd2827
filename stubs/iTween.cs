// Stand-in for the iTween animation plug-in (a plain replacement, not the plug-in itself):
// MoveTo and ScaleTo move an object's position (localPosition when islocal) or localScale from where
// it is to the target over scaled time, linearly; at the end the value is set exactly and oncomplete
// is sent to oncompletetarget (default: the moved object) with oncompleteparams. pingPong goes back
// and forth without end. A new tween of the same kind on an object replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    class Tween
    {
        public GameObject target;
        public bool scale, local, pingPong;
        public Vector3 from, to;
        public float time, elapsed;
        public string onComplete;
        public GameObject onCompleteTarget;
        public object onCompleteParams;
    }

    static readonly List<Tween> tweens = new List<Tween>();

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var a = new Dictionary<string, object>();
        foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        bool local = a.TryGetValue("islocal", out var l) && (bool)l;
        Add(new Tween
        {
            target = target,
            local = local,
            from = local ? target.transform.localPosition : target.transform.position,
            to = (Vector3)a["position"],
            time = a.TryGetValue("time", out var t) ? Convert.ToSingle(t) : 1f,
            pingPong = a.TryGetValue("looptype", out var loop) && (LoopType)loop == LoopType.pingPong,
            onComplete = a.TryGetValue("oncomplete", out var c) ? (string)c : null,
            onCompleteTarget = a.TryGetValue("oncompletetarget", out var ct) ? (GameObject)ct : target,
            onCompleteParams = a.TryGetValue("oncompleteparams", out var p) ? p : null,
        });
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Add(new Tween { target = target, scale = true, from = target.transform.localScale, to = scale, time = time, onCompleteTarget = target });
    }

    static void Add(Tween tween)
    {
        tweens.RemoveAll(t => t.target == tween.target && t.scale == tween.scale);
        tweens.Add(tween);
    }

    internal static void Reset() { tweens.Clear(); }

    internal static void Tick(float dt)
    {
        foreach (var t in tweens.ToArray())
        {
            if (t.target == null) { tweens.Remove(t); continue; }
            if (!t.target.activeInHierarchy || !tweens.Contains(t)) continue;
            t.elapsed += dt;
            float k = t.time > 0 ? Math.Min(1, t.elapsed / t.time) : 1;
            Set(t, Vector3.Lerp(t.from, t.to, k));
            if (k < 1) continue;
            if (t.pingPong)
            {
                (t.from, t.to) = (t.to, t.from);
                t.elapsed = 0;
                continue;
            }
            tweens.Remove(t);
            if (t.onComplete != null && t.onCompleteTarget != null)
                t.onCompleteTarget.SendMessage(t.onComplete, t.onCompleteParams);
        }
    }

    static void Set(Tween t, Vector3 v)
    {
        if (t.scale) t.target.transform.localScale = v;
        else if (t.local) t.target.transform.localPosition = v;
        else t.target.transform.position = v;
    }
}
