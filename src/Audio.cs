using System;
using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// play the sounds of the game
    /// </summary>
    public class Audio : MonoBehaviour
    {
        /// <summary>
        /// singleton for this class
        /// </summary>
        public static Audio instance;
        /// <summary>
        /// source that plays the clips
        /// </summary>
        public AudioSource Source;
        /// <summary>
        /// all the clips by name
        /// </summary>
        public AudioClip[] Clips;

        private void Awake() { instance = this; }

        /// <summary>
        /// play the clip with this name once
        /// </summary>
        public void playSound(string name)
        {
            Source.PlayOneShot(Array.Find(Clips, clip => clip.name == name));
        }
    }
}
