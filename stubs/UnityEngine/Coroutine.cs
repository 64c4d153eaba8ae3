// Stands in for the engine's coroutines: Coroutine, the yield instructions and their scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool finished;
        // What the coroutine waits for before its next step.
        internal object waitingFor;
        internal float resumeTime;
        internal int stepFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // A yield instruction that keeps the coroutine waiting while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float progressValue;

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            get { return done ? 1f : progressValue; }
        }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }
    }

    // Runs the coroutines of all behaviours, each step when what it waits for is over.
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            running.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine coroutine, IEnumerator routine, string methodName)
        {
            foreach (Coroutine each in running.ToArray())
                if (each.owner == (object)owner && (coroutine == null || each == coroutine) && (routine == null || each.routine == routine)
                    && (methodName == null || each.methodName == methodName))
                    Finish(each);
        }

        static void Finish(Coroutine coroutine)
        {
            coroutine.finished = true;
            running.Remove(coroutine);
        }

        // Moves the coroutine to its next yield and notes what it now waits for.
        static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                more = false;
            }
            if (!more)
            {
                Finish(coroutine);
                // A coroutine waiting for this one goes on in the same frame.
                foreach (Coroutine waiting in running.ToArray())
                    if (waiting.waitingFor == coroutine && !waiting.finished)
                        Step(waiting);
                return;
            }
            coroutine.stepFrame = Time.frameCount;
            object current = coroutine.routine.Current;
            if (current is WaitForSeconds wait)
                coroutine.resumeTime = Time.time + wait.seconds;
            else if (current is IEnumerator nested)
                current = Start(coroutine.owner, nested, null);
            coroutine.waitingFor = current;
        }

        // Phase: "fixed" after FixedUpdate, "update" after Update, "end" at the end of the frame.
        internal static void Run(string phase)
        {
            foreach (Coroutine coroutine in running.ToArray())
            {
                if (coroutine.finished)
                    continue;
                if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    Finish(coroutine);
                    continue;
                }
                if (IsReady(coroutine, phase))
                    Step(coroutine);
            }
        }

        static bool IsReady(Coroutine coroutine, string phase)
        {
            object waitingFor = coroutine.waitingFor;
            if (waitingFor is WaitForEndOfFrame)
                return phase == "end";
            if (waitingFor is WaitForFixedUpdate)
                return phase == "fixed";
            if (phase != "update")
                return false;
            if (waitingFor is WaitForSeconds)
                return Time.time >= coroutine.resumeTime;
            if (waitingFor is Coroutine nested)
                return nested.finished;
            if (waitingFor is AsyncOperation operation)
                return operation.isDone;
            return coroutine.stepFrame < Time.frameCount;
        }
    }
}
