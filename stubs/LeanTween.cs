// Stand-in for LeanTween, the Unity tweening asset: the calls that the game's scripts make. Engine.Frame advances it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal float time, elapsed = -1;
    internal LTDescr previous;
    internal Action onComplete;

    public LTDescr setOnComplete(Action action)
    {
        onComplete = action;
        return this;
    }
}

public class LTSeq
{
    LTDescr last;

    // One after another, in that order.
    public void append(LTDescr tween)
    {
        tween.previous = last;
        last = tween;
    }
}

public static class LeanTween
{
    internal static readonly List<LTDescr> running = new();

    public static LTSeq sequence() => new LTSeq();

    public static LTDescr move(GameObject target, Vector3 to, float time)
    {
        LTDescr tween = new LTDescr { target = target, to = to, time = time };
        running.Add(tween);
        return tween;
    }

    // A tween begins, from where its object is, once the one before it in its sequence has ended.
    internal static void Advance(float deltaTime)
    {
        foreach (LTDescr tween in running.FindAll(t => !running.Contains(t.previous)))
        {
            if (tween.elapsed < 0)
            {
                tween.from = tween.target.transform.position;
                tween.elapsed = 0;
            }
            tween.elapsed += deltaTime;
            float share = tween.time > 0 ? tween.elapsed / tween.time : 1;
            tween.target.transform.position = share < 1 ? tween.from + (tween.to - tween.from) * share : tween.to;
            if (share < 1)
                continue;
            running.Remove(tween);
            tween.onComplete?.Invoke();
        }
    }
}
