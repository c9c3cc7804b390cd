using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// builds the tiles of the level and answers questions about them
    /// </summary>
    public class Board : MonoBehaviour
    {
        /// <summary>
        /// singleton for this class
        /// </summary>
        public static Board instance;

        /// <summary>
        /// tiles of the level, set before Create
        /// </summary>
        public List<TileData> TileDatas;
        /// <summary>
        /// parent of the tiles and the play objects
        /// </summary>
        public Transform BoardParent;
        /// <summary>
        /// all tiles as [x][y], y 0 at the bottom
        /// </summary>
        public List<List<Tile>> BoardTiles;
        /// <summary>
        /// prefab of a tile
        /// </summary>
        public GameObject TilePrefab;
        /// <summary>
        /// size of a tile in board space
        /// </summary>
        public float TileSize = 1f;

        /// <summary>
        /// set the singleton
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// create the tiles from TileDatas, link them and create their objects
        /// </summary>
        public void Create()
        {
            BoardTiles = new List<List<Tile>>();
            for (int x = 0; x < 9; x++)
            {
                BoardTiles.Add(new List<Tile>(new Tile[9]));
            }

            // create the tiles
            foreach (var data in TileDatas)
            {
                var tile = Instantiate(TilePrefab).GetComponent<Tile>();
                tile.transform.SetParent(BoardParent, false);
                tile.transform.localPosition = new Vector3((data.X - 4) * TileSize, (data.Y - 4) * TileSize, 0);
                tile.X = data.X;
                tile.Y = data.Y;
                tile.Exist = data.Exist;
                BoardTiles[data.X][data.Y] = tile;
            }

            // link them, holes are skipped
            foreach (var tile in BoardTiles.SelectMany(c => c))
            {
                var column = BoardTiles[tile.X];
                tile.Neighbors = new List<Tile> { GetTile(tile.X - 1, tile.Y, true), GetTile(tile.X + 1, tile.Y, true), GetTile(tile.X, tile.Y - 1, true), GetTile(tile.X, tile.Y + 1, true) };
                tile.Neighbors.RemoveAll(n => n == null);
                tile.TileAbove = column.FirstOrDefault(t => t.Y > tile.Y && t.Exist == true);
                tile.IsCreationSpot = tile.TileAbove == null;
                tile.IsBottomSpot = column.Any(t => t.Y < tile.Y && t.Exist == true) == false;
            }

            // main objects first, then what lies over them
            foreach (var data in TileDatas)
            {
                if (data.Exist == false) { continue; }
                BoardTiles[data.X][data.Y].CreatePlayObject(true, data.MainPlayObject);
                if (data.FrontPlayObject != PlayObject.PlayObjectType.Non)
                {
                    BoardTiles[data.X][data.Y].CreatePlayObject(true, data.FrontPlayObject);
                }
            }
        }

        /// <summary>
        /// size of a tile in board space
        /// </summary>
        /// <returns></returns>
        public float GetTileSize() { return TileSize; }

        /// <summary>
        /// size of a tile in world space
        /// </summary>
        /// <returns></returns>
        public float GetWorldTileSize() { return TileSize * BoardParent.lossyScale.x; }

        /// <summary>
        /// return the tile at x, y or null when outside the board
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="onlyExisting">null for a spot that is not part of the board</param>
        /// <returns></returns>
        public static Tile GetTile(int x, int y, bool onlyExisting)
        {
            if (x < 0 || y < 0 || x >= instance.BoardTiles.Count || y >= instance.BoardTiles[x].Count) { return null; }
            var tile = instance.BoardTiles[x][y];
            return onlyExisting == false || tile.Exist == true ? tile : null;
        }

        /// <summary>
        /// the square of tiles around a tile, itself included
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        public List<Tile> GetAroundTiles(Tile tile, int radius)
        {
            return BoardTiles.SelectMany(c => c).Where(t => t.Exist == true && Math.Abs(t.X - tile.X) <= radius && Math.Abs(t.Y - tile.Y) <= radius).ToList();
        }

        /// <summary>
        /// all tiles with a normal object of this color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public List<Tile> GetTilesOfColor(PlayObject.PlayObjectColor color)
        {
            return GetTilesAllColors().Where(t => t.MainObject.SubType == color).ToList();
        }

        /// <summary>
        /// the columns x - width to x + width
        /// </summary>
        /// <param name="x"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public List<Tile> GetRowX(int x, int width = 0) { return BoardTiles.SelectMany(c => c).Where(t => t.Exist == true && Math.Abs(t.X - x) <= width).ToList(); }

        /// <summary>
        /// the rows y - width to y + width
        /// </summary>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public List<Tile> GetRowY(int y, int width = 0) { return BoardTiles.SelectMany(c => c).Where(t => t.Exist == true && Math.Abs(t.Y - y) <= width).ToList(); }

        /// <summary>
        /// all tiles with a normal object
        /// </summary>
        /// <returns></returns>
        public List<Tile> GetTilesAllColors()
        {
            return BoardTiles.SelectMany(c => c).Where(t => t.Exist == true && t.MainObject != null && t.MainObject.MainType == PlayObject.PlayObjectType.Normal).ToList();
        }

        /// <summary>
        /// all tiles with a boost
        /// </summary>
        /// <returns></returns>
        public List<Tile> GetTilesAllBoosts() { return BoardTiles.SelectMany(c => c).Where(t => t.Exist == true && t.MainObject != null && t.MainObject.IsBoost() == true).ToList(); }
    }
}
