// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): coroutines and Invoke; the lifecycle
// calls (Awake, OnEnable, Start, Update, ...) are made by Engine.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal int seq = Engine.nextSeq++;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, r => r.iterator == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopRoutines(this, r => r == routine); }
        public void StopAllCoroutines() { Engine.StopRoutines(this, r => true); }

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine; also what StartCoroutine hands back.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator iterator;
        internal string method;
        internal object waitFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>As in Unity, a scene load stands at 0.9 for a frame before the scene activates.</summary>
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }
}
