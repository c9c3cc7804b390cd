// stand-in for the Unity engine (written for this project, not the engine): UI.Image
using System;

namespace UnityEngine.UI
{
    /// <summary>an image on the screen, filled by fillAmount</summary>
    public class Image : Component
    {
        float fill = 1;

        /// <summary>how much of it shows, kept in 0..1</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}
