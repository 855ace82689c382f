// Stand-in for the engine's MonoBehaviour: Invoke, InvokeRepeating and coroutines on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        class Timer { public string method; public float at, repeat; public IEnumerator routine; }
        readonly List<Timer> timers = new List<Timer>();

        public void Invoke(string method, float delay) { timers.Add(new Timer { method = method, at = Time.time + delay, repeat = -1 }); }
        public void InvokeRepeating(string method, float delay, float rate) { timers.Add(new Timer { method = method, at = Time.time + delay, repeat = rate }); }
        public void CancelInvoke() { timers.RemoveAll(t => t.method != null); }
        public void CancelInvoke(string method) { timers.RemoveAll(t => t.method == method); }
        public bool IsInvoking(string method) { return timers.Any(t => t.method == method); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var t = new Timer { routine = routine };
            if (Advance(t)) timers.Add(t);
            return new Coroutine();
        }
        public void StopAllCoroutines() { timers.RemoveAll(t => t.routine != null); }

        static bool Advance(Timer t)
        {
            if (!t.routine.MoveNext()) return false;
            t.at = t.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            return true;
        }

        /// <summary>Runs the timers and coroutines that are due (called once a frame).</summary>
        internal void RunTimers()
        {
            foreach (var t in timers.ToList())
            {
                if (t.at > Time.time + 1e-6f || !timers.Contains(t)) continue;
                if (t.routine != null)
                {
                    if (!Advance(t)) timers.Remove(t);
                    continue;
                }
                if (t.repeat < 0) timers.Remove(t); else t.at += t.repeat;
                Engine.Call(this, t.method);
            }
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
