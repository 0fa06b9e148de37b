// Stand-in for the Unity engine (UnityEngine.Animation, Animator): calls recorded, nothing animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        /// <summary>Recorded: the last clip asked for ("" for the default clip) and how many Play calls.</summary>
        public string lastPlayed;
        public int playCount;
        public bool isPlaying { get { return false; } }
        public bool Play() { return Play(""); }
        public bool Play(string animation) { lastPlayed = animation; playCount++; return true; }
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        /// <summary>Recorded: parameter values set, and the last state played.</summary>
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string lastPlayed;
        public float speed = 1f;
        public void SetBool(string n, bool v) { parameters[n] = v; }
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public void Play(string state) { lastPlayed = state; }
        public void Play(string state, int layer) { lastPlayed = state; }
    }
}
