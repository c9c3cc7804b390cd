using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BlockBlast
{
    /// <summary>
    /// show the level objectives at the start of the level
    /// </summary>
    public class UIStartObjectivesPanel : MonoBehaviour
    {
        /// <summary>
        /// singleton for this class
        /// </summary>
        public static UIStartObjectivesPanel instance;
        /// <summary>
        /// root of the panel
        /// </summary>
        public GameObject Panel;

        private void Awake() { instance = this; }

        /// <summary>
        /// open the panel, it closes by itself
        /// </summary>
        public void Show()
        {
            Panel.SetActive(true);
            PanelController.instance.CurrentlyIn = Panel;
            StartCoroutine(Fill());

            // the level is read after show, so fill the text a frame later
            IEnumerator Fill()
            {
                yield return null;
                var text = "Level " + GameHandler.LevelNumber;
                foreach (var objective in LevelObjectives.instance.Objectives)
                {
                    if (objective.IsOn == true)
                    {
                        text += "\n" + objective.ObjectiveType + ": " + objective.mainType + "/" + objective.subType + " x" + objective.TotalCount;
                    }
                }
                Panel.GetComponent<Text>().text = text;

                // close
                yield return new WaitForSeconds(2f);
                Panel.SetActive(false);
                PanelController.instance.CurrentlyIn = null;
            }
        }
    }
}
