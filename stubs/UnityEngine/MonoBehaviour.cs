// Stand-in for Unity's MonoBehaviour: coroutines (yielding null, WaitForSeconds in scaled time, WWW,
// a nested IEnumerator or Coroutine) and Invoke / InvokeRepeating / CancelInvoke. The host steps
// both once a frame after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly List<Invocation> _invocations = new List<Invocation>();

        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public double repeat;
        }

        // Runs the routine at once up to its first yield; it stops when the object is destroyed or deactivated.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Coroutine.running.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            _invocations.Add(new Invocation { owner = this, method = methodName, due = Time.scaledTime + time, repeat = repeatRate });
        }

        public void CancelInvoke() => _invocations.RemoveAll(i => i.owner == this);

        public void CancelInvoke(string methodName) => _invocations.RemoveAll(i => i.owner == this && i.method == methodName);

        internal static void StepInvokes()
        {
            foreach (Invocation i in _invocations.ToArray())
            {
                if (i.owner.destroyed)
                {
                    _invocations.Remove(i);
                }
                else if (Time.scaledTime >= i.due - Time.Epsilon && _invocations.Contains(i))
                {
                    if (i.repeat > 0)
                    {
                        i.due += i.repeat;
                    }
                    else
                    {
                        _invocations.Remove(i);
                    }
                    Host.Send(i.owner, i.method, null);
                }
            }
        }

        internal static void ResetAll()
        {
            _invocations.Clear();
            Coroutine.running.Clear();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waitingFor;
        private double _resumeAt;
        private int _lastFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        // Runs until the next yield that waits, or to the end.
        internal void Advance()
        {
            _lastFrame = Host.FrameCount;
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Host.Report(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _waitingFor = top.Current;
                if (_waitingFor is WaitForSeconds wait)
                {
                    _resumeAt = Time.scaledTime + wait.seconds;
                }
                return;
            }
            done = true;
        }

        private bool Ready()
        {
            if (_lastFrame == Host.FrameCount)
            {
                return false;
            }
            switch (_waitingFor)
            {
                case WaitForSeconds:
                    return Time.scaledTime >= _resumeAt - Time.Epsilon;
                case WWW www:
                    // The frame waits for the download, so a run does not depend on the network's speed.
                    www.WaitUntilDone();
                    return true;
                case Coroutine other:
                    return other.done;
                default:
                    return true;
            }
        }

        internal static void StepAll()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c._owner.destroyed || !c._owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (c.Ready())
                {
                    c.Advance();
                }
            }
            running.RemoveAll(c => c.done);
        }

        // Unity stops an object's coroutines when it is deactivated.
        internal static void StopAll(GameObject go)
        {
            foreach (Coroutine c in running)
            {
                if (c._owner.gameObject == go)
                {
                    c.done = true;
                }
            }
        }
    }
}
