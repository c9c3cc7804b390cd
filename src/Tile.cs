using System.Collections.Generic;
using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// one spot of the board, holds a main object and a front object over it
    /// </summary>
    public class Tile : MonoBehaviour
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
        /// existing tiles left, right, below and above
        /// </summary>
        public List<Tile> Neighbors;
        /// <summary>
        /// nearest existing tile above, null at the top
        /// </summary>
        public Tile TileAbove;
        /// <summary>
        /// new objects are created here (no tile above)
        /// </summary>
        public bool IsCreationSpot;
        /// <summary>
        /// no existing tile below, mission keys leave here
        /// </summary>
        public bool IsBottomSpot;
        /// <summary>
        /// main slot: normal, boost, mission key or spreading
        /// </summary>
        public PlayObject MainObject;
        /// <summary>
        /// front slot: stay block, fall block or collectable
        /// </summary>
        public PlayObject FrontObject;
        /// <summary>
        /// boost type the selected group would make, while selected
        /// </summary>
        public PlayObject.PlayObjectType SelectType;

        /// <summary>
        /// column
        /// </summary>
        /// <returns></returns>
        public int GetX() { return X; }

        /// <summary>
        /// row
        /// </summary>
        /// <returns></returns>
        public int GetY() { return Y; }

        /// <summary>
        /// is this spot part of the board
        /// </summary>
        /// <returns></returns>
        public bool IsExist() { return Exist; }

        /// <summary>
        /// the main object, null when none
        /// </summary>
        /// <returns></returns>
        public PlayObject GetMainObject() { return MainObject; }

        /// <summary>
        /// the stay block that keeps this tile from falling and filling
        /// </summary>
        /// <returns></returns>
        public PlayObject GetUnFallingObject()
        {
            return FrontObject != null && FrontObject.MainType == PlayObject.PlayObjectType.StayBlock ? FrontObject : null;
        }

        /// <summary>
        /// the main object if it can fall down
        /// </summary>
        /// <returns></returns>
        public PlayObject GetFallDownObject()
        {
            return GetUnFallingObject() == null && GetSpreading() == null ? MainObject : null;
        }

        /// <summary>
        /// the main object if it is spreading
        /// </summary>
        /// <returns></returns>
        public PlayObject GetSpreading()
        {
            return MainObject != null && MainObject.MainType == PlayObject.PlayObjectType.Spreading ? MainObject : null;
        }

        /// <summary>
        /// exists and has no main object
        /// </summary>
        /// <returns></returns>
        public bool IsFree() { return Exist == true && MainObject == null; }

        /// <summary>
        /// covered by a stay block or a fall block
        /// </summary>
        /// <returns></returns>
        public bool IsBlocked() { return FrontObject != null && FrontObject.MainType != PlayObject.PlayObjectType.TileCollectable; }

        /// <summary>
        /// can the spreading grow on this tile
        /// </summary>
        /// <returns></returns>
        public bool CanUseForSpreading()
        {
            return Exist == true && IsBlocked() == false && (MainObject == null ||
                (MainObject.MainType != PlayObject.PlayObjectType.Spreading && MainObject.MainType != PlayObject.PlayObjectType.MissionKey));
        }

        /// <summary>
        /// can the shuffle move this tile's object
        /// </summary>
        /// <returns></returns>
        public bool CanUseForShuffle()
        {
            return Exist == true && IsBlocked() == false && MainObject != null && MainObject.MainType == PlayObject.PlayObjectType.Normal;
        }

        /// <summary>
        /// create an object and put it on this tile in the slot its type names
        /// </summary>
        /// <param name="disableObjectiveCreation"></param>
        /// <param name="type"></param>
        public void CreatePlayObject(bool disableObjectiveCreation, PlayObject.PlayObjectType type)
        {
            var obj = GameHandler.instance.GetPlayObjectToCreate(disableObjectiveCreation, type);
            obj.TileChanged(this);
            obj.OnFinishFallDown();
            if (obj.MainType == PlayObject.PlayObjectType.Spreading)
            {
                GameHandler.instance.SpreadingTiles.Add(this);
            }
        }

        /// <summary>
        /// highlight the main object as part of the selected group
        /// </summary>
        /// <param name="type">boost type the group would make</param>
        public void OnSelect(PlayObject.PlayObjectType type)
        {
            // darker than its own color
            MainObject.Init(MainObject.MainType, MainObject.SubType);
            MainObject.MainSpriteA.color = Color.Lerp(MainObject.MainSpriteA.color, Color.black, 0.4f);
            SelectType = type;
        }

        /// <summary>
        /// remove the highlight
        /// </summary>
        public void OnUnSelect()
        {
            MainObject.Init(MainObject.MainType, MainObject.SubType);
            SelectType = PlayObject.PlayObjectType.Non;
        }

        /// <summary>
        /// hit this tile: destroy the cover, or change or destroy the main object
        /// </summary>
        /// <param name="type">boost type to change a normal object into</param>
        /// <param name="counter"></param>
        /// <param name="delay"></param>
        /// <param name="hitTiles">all tiles of this hit</param>
        /// <param name="color">color to change a normal object into</param>
        /// <param name="ignore">skip the boost's own effect</param>
        public void OnDirectHit(PlayObject.PlayObjectType type, CounterByReferance counter, float delay, List<Tile> hitTiles, PlayObject.PlayObjectColor color, bool ignore)
        {
            // the cover takes the hit
            if (IsBlocked() == true)
            {
                FrontObject.ActDestroy(counter, delay, hitTiles, ignore);
                return;
            }

            // keys leave only at the bottom
            if (MainObject.MainType == PlayObject.PlayObjectType.MissionKey) { return; }

            // normal objects change when the hit carries a type or a color
            if (MainObject.MainType == PlayObject.PlayObjectType.Normal && (type != PlayObject.PlayObjectType.Non || color != PlayObject.PlayObjectColor.Non))
            {
                MainObject.ChangeType(type == PlayObject.PlayObjectType.Non ? PlayObject.PlayObjectType.Normal : type, counter, delay, color);
                return;
            }

            // collect what lies on the tile with it
            if (FrontObject != null)
            {
                FrontObject.ActDestroy(counter, delay, hitTiles, ignore);
            }
            MainObject.ActDestroy(counter, delay, hitTiles, ignore);
        }

        /// <summary>
        /// touch down on this tile
        /// </summary>
        private void OnMouseDown() { GameHandler.instance.OnTouchDownTile(this); }

        /// <summary>
        /// touch up on this tile
        /// </summary>
        private void OnMouseUp() { GameHandler.instance.OnTouchUpTile(this); }
    }
}
