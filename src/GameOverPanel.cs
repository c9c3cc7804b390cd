using BlockBlast;
using UnityEngine;
using UnityEngine.UI;

namespace BubbleShooter
{
    /// <summary>
    /// panel at the end of the level
    /// </summary>
    public class GameOverPanel : MonoBehaviour
    {
        /// <summary>
        /// singleton for this class
        /// </summary>
        public static GameOverPanel instnace;
        /// <summary>
        /// root of the panel
        /// </summary>
        public GameObject Panel;

        private void Awake() { instnace = this; }

        /// <summary>
        /// open with won or lost, stars and score
        /// </summary>
        /// <param name="openBoard">a new board was unlocked</param>
        public void SetUp(bool win, bool openBoard)
        {
            Panel.SetActive(true);
            var text = (win == true ? "You won!" : "You lost") + "\nStars: " + GameHandler.instance.GetStarsCount() + "\nScore: " + GameHandler.instance.ScoreMade;
            if (openBoard == true)
            {
                text += "\nNew board unlocked!";
            }
            Panel.GetComponent<Text>().text = text;
            PanelController.instance.CurrentlyIn = Panel;
        }
    }
}
