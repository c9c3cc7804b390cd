using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BlockBlast
{
    /// <summary>
    /// short message after the level is won, before the end boosts
    /// </summary>
    public class BeforeBoostsMessage : MonoBehaviour
    {
        /// <summary>
        /// root of the panel
        /// </summary>
        public GameObject Panel;

        /// <summary>
        /// open the message, close it after a moment and call the action
        /// </summary>
        public void Show(Action onClose)
        {
            Panel.SetActive(true);
            Panel.GetComponent<Text>().text = "Level complete!";
            PanelController.instance.CurrentlyIn = Panel;
            StartCoroutine(Close());

            // close after a second
            IEnumerator Close()
            {
                yield return new WaitForSeconds(1f);
                Panel.SetActive(false);
                PanelController.instance.CurrentlyIn = null;
                onClose();
            }
        }
    }
}
