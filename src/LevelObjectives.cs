using System.Collections.Generic;
using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// keep the level objectives and what was collected for each one
    /// </summary>
    public class LevelObjectives : MonoBehaviour
    {
        /// <summary>
        /// an object the objectives want created
        /// </summary>
        public class ObjectToCreate
        {
            /// <summary>
            /// type of the object
            /// </summary>
            public PlayObject.PlayObjectType Main;
            /// <summary>
            /// color of the object
            /// </summary>
            public PlayObject.PlayObjectColor Sub;
        }

        /// <summary>
        /// singleton for this class
        /// </summary>
        public static LevelObjectives instance;
        /// <summary>
        /// objectives of the level
        /// </summary>
        public List<ObjectiveData> Objectives;
        /// <summary>
        /// collected count per objective
        /// </summary>
        public List<int> Collected;
        /// <summary>
        /// is a bring down objective on
        /// </summary>
        public bool HaveBringDown;

        private void Awake() { instance = this; }

        /// <summary>
        /// set the objectives of the level
        /// </summary>
        public void Init(List<ObjectiveData> objectives)
        {
            Objectives = objectives;
            Collected = new List<int>(new int[objectives.Count]);
            HaveBringDown = objectives.Exists(o => o.IsOn == true && o.ObjectiveType == GameHandler.LevelObjective.BringDown);
        }

        /// <summary>
        /// count a destroyed object for the objectives it matches
        /// </summary>
        public void OnObjectDestroyed(PlayObject.PlayObjectType mainType, PlayObject.PlayObjectColor subType)
        {
            for (int i = 0; i < Objectives.Count; i++)
            {
                var objective = Objectives[i];
                // non color counts any color
                if (objective.IsOn == true && objective.mainType == mainType
                    && (objective.subType == PlayObject.PlayObjectColor.Non || objective.subType == subType))
                {
                    Collected[i]++;
                }
            }
        }

        /// <summary>
        /// all objectives done and the target score reached?
        /// </summary>
        public bool DidWin()
        {
            for (int i = 0; i < Objectives.Count; i++)
            {
                if (Objectives[i].IsOn == true && Collected[i] < Objectives[i].TotalCount) { return false; }
            }
            return GameHandler.instance.ScoreMade >= GameHandler.instance.TargetScore;
        }

        /// <summary>
        /// the key of the bring down objective, null when there is none
        /// </summary>
        public ObjectToCreate GetKeyToCreate()
        {
            var objective = Objectives.Find(o => o.IsOn == true && o.ObjectiveType == GameHandler.LevelObjective.BringDown);
            return objective == null ? null : new ObjectToCreate { Main = PlayObject.PlayObjectType.MissionKey, Sub = objective.subType };
        }

        /// <summary>
        /// a key while the keys on board and brought down are fewer than needed, else null
        /// </summary>
        public ObjectToCreate GetObjectiveObjectToCreate()
        {
            var i = Objectives.FindIndex(o => o.IsOn == true && o.ObjectiveType == GameHandler.LevelObjective.BringDown);
            if (i >= 0 && GameHandler.instance.MissionKeys.Count + Collected[i] < Objectives[i].TotalCount)
            {
                return GetKeyToCreate();
            }
            return null;
        }
    }
}
