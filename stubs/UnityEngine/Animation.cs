/*
 * Stand-in for Unity's Animator and Animation. The Animator keeps its parameters; its clips are
 * declared by the host as an animator controller asset would hold them: a clip starts when its
 * conditions come to hold (a trigger is used up when it starts) and calls its events' methods on
 * the object's scripts at their times, while the Animator stays enabled. Animation only records
 * the clip it was told to play.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        Dictionary<string, bool> triggers = new Dictionary<string, bool>();
        List<Clip> clips = new List<Clip>();
        // Play state of each clip, index for index: time into the clip (below zero when not playing)
        // and whether its conditions have let go since it last started.
        float[] clipTimes = new float[0];
        bool[] clipArmed = new bool[0];

        sealed class Clip
        {
            internal (string name, bool value)[] conditions;
            internal (float time, string method)[] events;
        }

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            triggers[name] = true;
        }

        internal IEnumerable<string> TrueParameters => parameters.Where(p => p.Value).Select(p => p.Key);

        internal void AddClip(string[] conditions, (float time, string method)[] events)
        {
            clips.Add(new Clip
            {
                conditions = conditions.Select(c => c.StartsWith("!") ? (c.Substring(1), false) : (c, true)).ToArray(),
                events = events.OrderBy(e => e.time).ToArray(),
            });
            clipTimes = clipTimes.Append(-1f).ToArray();
            clipArmed = clipArmed.Append(true).ToArray();
        }

        internal void Step(float dt)
        {
            if (!enabled) return;
            for (int i = 0; i < clips.Count; i++)
            {
                Clip clip = clips[i];
                bool holds = clip.conditions.All(c => GetBool(c.name) == c.value);
                if (!holds) clipArmed[i] = true;
                if (clipTimes[i] < 0 && holds && clipArmed[i])
                {
                    clipArmed[i] = false;
                    clipTimes[i] = 0;
                    foreach (var c in clip.conditions)
                        if (triggers.ContainsKey(c.name)) parameters[c.name] = false;
                    continue;
                }
                if (clipTimes[i] < 0) continue;
                float before = clipTimes[i], after = before + dt;
                clipTimes[i] = after;
                foreach (var e in clip.events.Where(e => e.time > before && e.time <= after))
                {
                    if (!enabled) return;
                    foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
                        if (Scene.Has(mb, e.method)) Scene.Call(mb, e.method);
                }
                if (after >= clip.events.Last().time) clipTimes[i] = -1;
            }
        }
    }

    public class Animation : Behaviour
    {
        internal string playing;

        public bool Play(string name)
        {
            playing = name;
            return true;
        }

        public bool IsPlaying(string name) => playing == name;
    }
}
