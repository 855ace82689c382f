// Stand-in for the engine's MonoBehaviour: coroutines on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        class Timer { public float at; public IEnumerator routine; }
        /// <summary>
        /// Coroutines of an inactive object only pause here and go on when it is active again,
        /// while Unity stops them.
        /// </summary>
        readonly List<Timer> timers = new List<Timer>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var t = new Timer { routine = routine };
            if (Advance(t)) timers.Add(t);
            return new Coroutine();
        }

        static bool Advance(Timer t)
        {
            if (!t.routine.MoveNext()) return false;
            t.at = t.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            return true;
        }

        /// <summary>Runs the coroutines that are due (called once a frame).</summary>
        internal void RunTimers()
        {
            foreach (var t in timers.ToList())
                if (t.at <= Time.time + 1e-6f && !Advance(t)) timers.Remove(t);
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
