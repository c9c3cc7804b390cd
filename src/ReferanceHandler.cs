using System.Collections.Generic;
using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// hold the effect prefabs and colors, and reuse their copies
    /// </summary>
    public class ReferanceHandler : MonoBehaviour
    {
        /// <summary>
        /// singleton for this class
        /// </summary>
        public static ReferanceHandler instance;
        /// <summary>
        /// effect prefabs of the rockets and the floating score text prefab
        /// </summary>
        public GameObject HorizontalRocketEffect, VerticalRocketEffect, ScoreText;
        /// <summary>
        /// colors for the floating score text
        /// </summary>
        public Color[] TextColor;
        /// <summary>
        /// copies made per prefab
        /// </summary>
        private Dictionary<GameObject, List<GameObject>> copies = new Dictionary<GameObject, List<GameObject>>();

        private void Awake() { instance = this; }

        /// <summary>
        /// get an unused copy of a prefab, make one if none
        /// </summary>
        /// <returns>an inactive copy, the caller activates it</returns>
        public static GameObject Get(GameObject prefab)
        {
            if (instance.copies.ContainsKey(prefab) == false)
            {
                instance.copies[prefab] = new List<GameObject>();
            }
            var list = instance.copies[prefab];

            // reuse an inactive copy
            var obj = list.Find(copy => copy.activeSelf == false);
            if (obj == null)
            {
                obj = Instantiate(prefab);
                list.Add(obj);
            }
            return obj;
        }
    }
}
