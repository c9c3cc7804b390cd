// stand-in for the Unity engine (written for this project, not the engine): UI.Image
namespace UnityEngine.UI
{
    /// <summary>an image on the screen, filled by fillAmount (0..1)</summary>
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}
