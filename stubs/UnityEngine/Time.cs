// stand-in for the Unity engine (written for this project, not the engine): Time
namespace UnityEngine
{
    /// <summary>simulated time, advanced by World a fixed step a frame</summary>
    public static class Time
    {
        /// <summary>seconds since the world started</summary>
        public static float time { get; internal set; }
    }
}
