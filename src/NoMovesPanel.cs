using BlockBlast;
using UnityEngine;
using UnityEngine.UI;

namespace BubbleShooter
{
    /// <summary>
    /// panel when the player has no more moves
    /// </summary>
    public class NoMovesPanel : MonoBehaviour
    {
        /// <summary>
        /// singleton for this class
        /// </summary>
        public static NoMovesPanel instnace;
        /// <summary>
        /// root of the panel
        /// </summary>
        public GameObject Panel;

        private void Awake() { instnace = this; }

        /// <summary>
        /// open the panel
        /// </summary>
        public void Show()
        {
            Panel.SetActive(true);
            Panel.GetComponent<Text>().text = "No more moves";
            PanelController.instance.CurrentlyIn = Panel;
        }

        /// <summary>
        /// button: continue with 5 more moves
        /// </summary>
        public void PlayOn()
        {
            Panel.SetActive(false);
            PanelController.instance.CurrentlyIn = null;
            GameHandler.instance.OnMoreMoves(5);
        }

        /// <summary>
        /// button: lose the level
        /// </summary>
        public void GiveUp()
        {
            Panel.SetActive(false);
            PanelController.instance.CurrentlyIn = null;
            GameHandler.instance.OnGameLose();
        }
    }
}
