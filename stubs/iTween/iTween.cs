/*
 * Small working replacement for the third-party iTween plugin, written from its callers here:
 * Hash builds the argument table, and MoveTo moves the object through the "path" points over
 * "time" seconds with the "easetype". A new MoveTo on the same object replaces the running one.
 */
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine }

    Vector3[] path;
    float duration, elapsed;
    EaseType ease;
    bool running;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.path = (Vector3[])args["path"];
        tween.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.elapsed = 0;
        tween.running = tween.path != null && tween.path.Length > 0;
        if (tween.running) target.transform.position = tween.path[0];
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        if (ease == EaseType.easeInOutSine) t = -0.5f * ((float)System.Math.Cos(System.Math.PI * t) - 1);
        transform.position = PointAlongPath(t);
        running = elapsed < duration;
    }

    // The point at fraction t of the path's length, along straight segments between its points.
    Vector3 PointAlongPath(float t)
    {
        float total = 0;
        for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
        float wanted = t * total;
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (wanted <= segment && segment > 0) return path[i - 1] + (path[i] - path[i - 1]) * (wanted / segment);
            wanted -= segment;
        }
        return path[path.Length - 1];
    }
}
