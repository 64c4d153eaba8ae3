// Stands in for the engine's MonoBehaviour: scripts with coroutines and timed calls.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A null routine gives null here, unlike Unity, which throws a NullReferenceException.
            if (routine == null)
                return null;
            if (owner == null || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            System.Reflection.MethodInfo method = EngineHost.FindMethod(GetType(), methodName, value != null ? 1 : 0);
            if (method == null)
                return null;
            IEnumerator routine = (IEnumerator)method.Invoke(this, value != null ? new object[] { value } : null);
            Coroutine coroutine = StartCoroutine(routine);
            if (coroutine != null)
                coroutine.methodName = methodName;
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(this, routine, null, null);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, null, routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, null, null, methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutines.Stop(this, null, null, null);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            EngineHost.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.CancelInvokes(this, methodName);
        }

    }
}
