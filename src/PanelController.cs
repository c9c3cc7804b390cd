using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// know which panel is open
    /// </summary>
    public class PanelController : MonoBehaviour
    {
        /// <summary>
        /// singleton for this class
        /// </summary>
        public static PanelController instance;
        /// <summary>
        /// the panel now open, null when none
        /// </summary>
        public GameObject CurrentlyIn;

        private void Awake() { instance = this; }
    }
}
