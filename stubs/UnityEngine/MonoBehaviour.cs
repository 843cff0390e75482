// Stand-in for the Unity engine: MonoBehaviour, coroutines (Coroutine, YieldInstruction, WaitForSeconds) and Invoke.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool onEnableCalled;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, new object[0]);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine(methodName, new[] { value });
        }

        private Coroutine StartCoroutine(string methodName, object[] args)
        {
            MethodInfo m = SceneState.FindMethod(GetType(), methodName, args.Length);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, methodName);
            co.stack.Push(routine);
            SceneState.coroutines.Add(co);
            SceneState.Advance(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in SceneState.coroutines)
            {
                if (co.owner == this && co.methodName == methodName)
                {
                    co.done = true;
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            MethodInfo m = SceneState.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            SceneState.invokes.Add(new SceneState.Invocation { owner = this, method = m, due = Time.now + time });
        }

        public void CancelInvoke()
        {
            SceneState.invokes.RemoveAll(i => i.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            SceneState.invokes.RemoveAll(i => i.owner == this && i.method.Name == methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal bool done;
        internal double resumeTime;
        internal int resumeFrame;
        internal Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
        }
    }
}
