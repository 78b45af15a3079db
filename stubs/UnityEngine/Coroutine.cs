// Stand-in for Unity's engine: coroutines and what they can wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        /// <summary>
        /// Unity reports intermediate progress and holds a load with allowSceneActivation false at
        /// 0.9 with isDone false. This stub ignores that flag: progress jumps from 0 to 1, and
        /// Engine.Frame completes a pending additive load at the start of the next frame whatever
        /// the flag says.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
        internal void Complete() { isDone = true; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitingFor;
        int yieldedFrame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine)
        {
            foreach (IEnumerator e in stack) if (e == routine) return true;
            return false;
        }

        /// <summary>Whether what the routine waits for has come, in the main or the end-of-frame phase.</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (waitingFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Engine.frameCount <= yieldedFrame) return false;
            if (waitingFor is WaitForSeconds) return Time.time >= resumeAt;
            if (waitingFor is Coroutine) return ((Coroutine)waitingFor).done;
            if (waitingFor is AsyncOperation) return ((AsyncOperation)waitingFor).isDone;
            if (waitingFor is WWW) return ((WWW)waitingFor).isDone;
            return true;
        }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                waitingFor = y;
                yieldedFrame = Engine.frameCount;
                if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }
    }
}
