// stand-in for the Unity engine (written for this project, not the engine): Coroutine
using System.Collections;

namespace UnityEngine
{
    /// <summary>a running coroutine</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal bool done;
        IEnumerator routine;
        // what it waits for: a frame, a time
        int frame;
        float time;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Due => done == false && frame <= World.frame && time <= Time.time + World.Epsilon;

        // runs up to the next yield
        internal void Step()
        {
            try
            {
                if (routine.MoveNext() == false)
                {
                    done = true;
                    return;
                }
                frame = World.frame + 1;
                time = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            }
            catch
            {
                done = true;
                throw;
            }
        }
    }
}
