namespace BlockBlast
{
    /// <summary>
    /// data of one board spot, read from the level json
    /// </summary>
    public class TileData
    {
        /// <summary>
        /// column and row (row 0 at the bottom)
        /// </summary>
        public int X, Y;
        /// <summary>
        /// is this spot part of the board
        /// </summary>
        public bool Exist;
        /// <summary>
        /// main object of the tile, Non becomes normal
        /// </summary>
        public PlayObject.PlayObjectType MainPlayObject;
        /// <summary>
        /// object over the main one, Non for none
        /// </summary>
        public PlayObject.PlayObjectType FrontPlayObject;
    }
}
