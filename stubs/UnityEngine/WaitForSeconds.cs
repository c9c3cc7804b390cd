// stand-in for the Unity engine (written for this project, not the engine): WaitForSeconds
namespace UnityEngine
{
    /// <summary>yield it to wait simulated seconds (at least one frame)</summary>
    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
