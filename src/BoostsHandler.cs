using System.Collections.Generic;
using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// handle the boosters the player can use
    /// </summary>
    public class BoostsHandler : MonoBehaviour
    {
        /// <summary>
        /// all the boosters
        /// </summary>
        public enum BoostType { Non, Hammer }

        /// <summary>
        /// singleton for this class
        /// </summary>
        public static BoostsHandler instance;
        /// <summary>
        /// booster selected for the next tap
        /// </summary>
        public BoostType BoostActive;

        private void Awake() { instance = this; }

        /// <summary>
        /// button: select the hammer
        /// </summary>
        public void SelectHammer()
        {
            BoostActive = BoostType.Hammer;
        }

        /// <summary>
        /// destroy what is on the tile without using a move
        /// </summary>
        public void UseBoost(Tile tile)
        {
            // the booster is spent
            BoostActive = BoostType.Non;
            GameHandler.instance.StartCoroutine(GameHandler.instance.StartLogic(new List<Tile> { tile }, true));
        }
    }
}
