// stand-in for the Unity engine (written for this project, not the engine): AudioSource
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>plays sounds; here it only records them</summary>
    public class AudioSource : Component
    {
        /// <summary>every clip played, in order (stand-in only)</summary>
        public List<AudioClip> Played = new List<AudioClip>();

        /// <summary>plays the clip once</summary>
        public void PlayOneShot(AudioClip clip) => Played.Add(clip);
    }
}
