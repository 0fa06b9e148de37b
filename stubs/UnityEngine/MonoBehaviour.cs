// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): coroutines and Invoke; the lifecycle
// calls (Awake, OnEnable, Start, Update, ...) are made by Engine.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal int seq = Engine.nextSeq++;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object arg)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            var it = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            return Engine.StartRoutine(this, it, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, r => r.iterator == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopRoutines(this, r => r == routine); }
        public void StopCoroutine(string methodName) { Engine.StopRoutines(this, r => r.method == methodName); }
        public void StopAllCoroutines() { Engine.StopRoutines(this, r => true); }

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public class CustomYieldInstruction : IEnumerator
    {
        public virtual bool keepWaiting { get { return false; } }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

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
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>As in Unity, a scene load stands at 0.9 for a frame before the scene activates.</summary>
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }
}
