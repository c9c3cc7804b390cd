using System.Collections;
using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// automatic player to test levels
    /// </summary>
    public class BotTester : MonoBehaviour
    {
        /// <summary>
        /// singleton for this class
        /// </summary>
        public static BotTester instance;
        /// <summary>
        /// set when the result was logged
        /// </summary>
        public bool Finished;

        private void Awake() { instance = this; }

        /// <summary>
        /// is a bot playing
        /// </summary>
        public static bool IsActive() { return instance != null; }

        /// <summary>
        /// play the level until game over, then log the result
        /// </summary>
        public void LevelStarted()
        {
            var over = false;
            GameHandler.instance.OnGameOver += (win) =>
            {
                // only the first game over
                if (over == true) { return; }
                over = true;
                Debug.Log("Level " + GameHandler.LevelNumber + " " + (win == true ? "won" : "lost")
                    + " moves " + GameHandler.instance.MovesUsed + " score " + GameHandler.instance.ScoreMade);
                Finished = true;
            };
            StartCoroutine(Play());

            // tap a random hint whenever taps are taken
            IEnumerator Play()
            {
                // the other parts may not exist yet
                yield return null;
                while (over == false)
                {
                    if (GameHandler.instance.CanClick == true && PanelController.instance.CurrentlyIn == null)
                    {
                        var hints = GameHandler.instance.GetAllHints();
                        var tile = hints[UnityEngine.Random.Range(0, hints.Count)][0];
                        GameHandler.instance.OnTouchDownTile(tile);
                        GameHandler.instance.OnTouchUpTile(tile);
                    }
                    yield return null;
                }
            }
        }
    }
}
