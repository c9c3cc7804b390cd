// stand-in for the Unity engine (written for this project, not the engine): Coroutine
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>a running coroutine; yield it to wait for it</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal bool done;
        // routines nested by yielding an IEnumerator
        Stack<IEnumerator> stack = new Stack<IEnumerator>();
        // what it waits for: a frame, a time, another coroutine
        int frame;
        float time;
        Coroutine wait;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Due => done == false && frame <= World.frame && time <= Time.time + World.Epsilon && (wait == null || wait.done);

        // runs up to the next yield
        internal void Step()
        {
            try
            {
                while (done == false)
                {
                    var top = stack.Peek();
                    if (top.MoveNext() == false)
                    {
                        stack.Pop();
                        done = stack.Count == 0;
                        continue;
                    }
                    if (top.Current is IEnumerator nested)
                    {
                        stack.Push(nested);
                        continue;
                    }
                    frame = World.frame + 1;
                    time = top.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
                    wait = top.Current as Coroutine;
                    return;
                }
            }
            catch
            {
                done = true;
                throw;
            }
        }
    }
}
