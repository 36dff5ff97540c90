// Stand-ins for the Unity engine's coroutine types: Coroutine, the yield instructions WaitForSeconds,
// WaitForSecondsRealtime and WaitUntil, and CustomYieldInstruction. A yielded IEnumerator runs nested.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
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

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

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

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;

        public WaitForSecondsRealtime(float time)
        {
            until = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < until; }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float waitUntil = -1f;
        Coroutine waitFor;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            stack.Push(routine);
        }

        /// <summary>Runs the routine up to its next yield, unless what it waits for is still pending.</summary>
        internal void MoveNext()
        {
            if (waitUntil >= 0f && Time.time < waitUntil)
                return;
            waitUntil = -1f;
            if (waitFor != null && !waitFor.done)
                return;
            waitFor = null;
            while (stack.Count > 0 && !done)
            {
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    // a finished nested routine or instruction hands over to its parent at once
                    stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds wait:
                        waitUntil = Time.time + wait.seconds;
                        return;
                    case Coroutine other:
                        waitFor = other;
                        return;
                    case IEnumerator nested:
                        stack.Push(nested);
                        if (nested is CustomYieldInstruction)
                            return;
                        continue;
                    // Any other value, null included, waits one frame. So WaitForFixedUpdate and
                    // WaitForEndOfFrame also resume at the next frame's coroutine pass here, not
                    // after the next fixed step or at the end of this frame as in Unity.
                    default:
                        return;
                }
            }
            done = true;
        }
    }
}
