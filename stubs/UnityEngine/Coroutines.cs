// Stand-in for the Unity engine (UnityEngine): the yield instructions of coroutines.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine (what StartCoroutine returns; yield it to wait for its end).
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;        // what it waits for: null (next frame), WaitForSeconds, Coroutine
        internal int frame;          // frame of its last yield
        internal double due;         // for WaitForSeconds
        internal bool done;

        internal Coroutine() { }
    }
}
