// stand-in for the Unity engine (written for this project, not the engine): AudioClip
namespace UnityEngine
{
    /// <summary>a sound, known by its name</summary>
    public class AudioClip : Object
    {
    }
}
