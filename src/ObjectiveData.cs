namespace BlockBlast
{
    /// <summary>
    /// one objective of a level, read from the level json
    /// </summary>
    public class ObjectiveData
    {
        /// <summary>
        /// is this objective used in the level
        /// </summary>
        public bool IsOn;
        /// <summary>
        /// kind of objective
        /// </summary>
        public GameHandler.LevelObjective ObjectiveType;
        /// <summary>
        /// type of the objects to collect
        /// </summary>
        public PlayObject.PlayObjectType mainType;
        /// <summary>
        /// color of the objects to collect, non for any color
        /// </summary>
        public PlayObject.PlayObjectColor subType;
        /// <summary>
        /// how many to collect, and number of types in this objective
        /// </summary>
        public int TotalCount, TotalTypes;
    }
}
