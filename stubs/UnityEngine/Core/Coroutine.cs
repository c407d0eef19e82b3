// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds, AsyncOperation.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A routine resumes no sooner than the next frame, once a yielded WaitForSeconds has passed in
    /// scaled time or a yielded Coroutine or AsyncOperation is done.
    /// </summary>
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        object wait;
        int frame;
        float until;

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                done = true;
                return;
            }
            wait = routine.Current;
            frame = Time.frameCount + 1;
            var w = wait as WaitForSeconds;
            until = w == null ? 0f : Time.time + w.seconds;
        }

        internal bool Ready
        {
            get
            {
                var c = wait as Coroutine;
                var a = wait as AsyncOperation;
                return Time.frameCount >= frame && Time.time >= until && (c == null || c.done) && (a == null || a.isDone);
            }
        }
    }
}
