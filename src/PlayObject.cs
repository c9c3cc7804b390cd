using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BlockBlast
{
    /// <summary>
    /// an object on a tile: a color block, a boost, a key, a spreading or a front object
    /// </summary>
    public class PlayObject : MonoBehaviour
    {
        /// <summary>
        /// all the object types, the numbers are used by the level files
        /// </summary>
        public enum PlayObjectType
        {
            Non,
            Normal,
            Vertical,
            Horizontal,
            Bomb,
            ColorSwitch,
            ColorDestroy,
            MissionKey,
            Spreading,
            FallBlock,
            StayBlock,
            TileCollectable,
        }

        /// <summary>
        /// all the object colors, the numbers are used by the level files
        /// </summary>
        public enum PlayObjectColor
        {
            Non,
            Red,
            Green,
            Blue,
            Yellow,
            Purple,
            Orange,
        }

        /// <summary>
        /// raised when the change type animation finished
        /// </summary>
        public event Action OnChangeAnimFinish;

        /// <summary>
        /// type of this object
        /// </summary>
        public PlayObjectType MainType;
        /// <summary>
        /// color of this object
        /// </summary>
        public PlayObjectColor SubType;
        /// <summary>
        /// the tile this object is on
        /// </summary>
        public Tile CurrentTile;
        /// <summary>
        /// visal ref for the object
        /// </summary>
        public SpriteRenderer MainSpriteA;
        /// <summary>
        /// already being destroyed, more hits do nothing
        /// </summary>
        private bool destroying = false;
        /// <summary>
        /// shown color of each object color
        /// </summary>
        private static readonly Color[] colors = new Color[] { Color.gray, Color.red, Color.green, Color.blue, Color.yellow, new Color(0.6f, 0.2f, 0.8f), new Color(1f, 0.5f, 0f) };
        /// <summary>
        /// shown color of each type that is not normal
        /// </summary>
        private static readonly Color[] typeColors = new Color[] { Color.gray, Color.gray, Color.white, Color.white, Color.white, Color.white, Color.white,
            new Color(0.9f, 0.7f, 0.2f), new Color(0.4f, 0.8f, 0.3f), new Color(0.6f, 0.4f, 0.2f), new Color(0.7f, 0.9f, 1f), new Color(1f, 0.6f, 0.8f) };

        /// <summary>
        /// set type and color and show them
        /// </summary>
        /// <param name="type"></param>
        /// <param name="color"></param>
        public void Init(PlayObjectType type, PlayObjectColor color)
        {
            MainType = type;
            SubType = color;

            // normal objects show their color, the others a color of their type
            MainSpriteA.color = type == PlayObjectType.Normal ? colors[(int)color] : typeColors[(int)type];

            if (type == PlayObjectType.MissionKey)
            {
                GameHandler.instance.MissionKeys.Add(this);
            }
        }

        /// <summary>
        /// is this a boost
        /// </summary>
        /// <returns></returns>
        public bool IsBoost() { return MainType >= PlayObjectType.Vertical && MainType <= PlayObjectType.ColorDestroy; }

        /// <summary>
        /// a short shake, a single object can not be selected
        /// </summary>
        public void OnSelectedOneNotification()
        {
            StartCoroutine(Shake());

            IEnumerator Shake()
            {
                var startPos = transform.localPosition;
                for (int i = 0; i < 4; i++)
                {
                    transform.localPosition = startPos + Vector3.right * (i % 2 == 0 ? 0.05f : -0.05f);
                    yield return null;
                }
                transform.localPosition = startPos;
            }
        }

        /// <summary>
        /// change type and color after the delay and a short animation
        /// </summary>
        /// <param name="type"></param>
        /// <param name="counter"></param>
        /// <param name="delay"></param>
        /// <param name="color"></param>
        public void ChangeType(PlayObjectType type, CounterByReferance counter, float delay, PlayObjectColor color)
        {
            counter.counter++;
            StartCoroutine(Change());

            IEnumerator Change()
            {
                yield return new WaitForSeconds(delay);

                // grow and back
                var startScale = transform.localScale;
                for (int i = 1; i < 5; i++)
                {
                    transform.localScale = startScale * (1f + 0.1f * (i < 3 ? i : 4 - i));
                    yield return null;
                }
                transform.localScale = startScale;

                Init(type, color);
                counter.counter--;
                if (OnChangeAnimFinish != null)
                {
                    OnChangeAnimFinish();
                }
            }
        }

        /// <summary>
        /// move this object to the slot of a tile
        /// </summary>
        /// <param name="tile"></param>
        public void TileChanged(Tile tile)
        {
            var oldTile = CurrentTile;
            CurrentTile = tile;

            // front types are the last ones
            if (MainType >= PlayObjectType.FallBlock)
            {
                if (oldTile != null && oldTile.FrontObject == this)
                {
                    oldTile.FrontObject = null;
                }
                tile.FrontObject = this;
                return;
            }

            // the old tile may already hold another object
            if (oldTile != null && oldTile.MainObject == this)
            {
                oldTile.MainObject = null;
                GameHandler.instance.OnTileFree(oldTile, true);

                // a fall block cover comes along
                if (oldTile.FrontObject != null && oldTile.FrontObject.MainType == PlayObjectType.FallBlock)
                {
                    oldTile.FrontObject.TileChanged(tile);
                }
            }
            tile.MainObject = this;
            GameHandler.instance.OnTileFree(tile, false);
        }

        /// <summary>
        /// rest exactly on the tile
        /// </summary>
        public void OnFinishFallDown()
        {
            transform.localPosition = CurrentTile.transform.localPosition - Vector3.forward;

            // the front object rests with it
            if (CurrentTile.FrontObject != null && CurrentTile.FrontObject != this)
            {
                CurrentTile.FrontObject.transform.localPosition = transform.localPosition;
            }
        }

        /// <summary>
        /// destroy this object after the delay and a short animation
        /// </summary>
        /// <param name="counter"></param>
        /// <param name="delay"></param>
        /// <param name="hitTiles">tiles of this hit, never added to</param>
        /// <param name="ignore">skip the boost's own effect and sound</param>
        public void ActDestroy(CounterByReferance counter, float delay, List<Tile> hitTiles, bool ignore)
        {
            if (destroying == true) { return; }
            destroying = true;
            counter.counter++;
            StartCoroutine(Act());

            IEnumerator Act()
            {
                yield return new WaitForSeconds(delay);

                // shrink
                var startScale = transform.localScale;
                for (int i = 1; i < 5; i++)
                {
                    transform.localScale = startScale * (1f - 0.2f * i);
                    yield return null;
                }

                var game = GameHandler.instance;
                var tile = CurrentTile;

                // a normal object breaks the blockers around it
                if (MainType == PlayObjectType.Normal)
                {
                    foreach (var neighbor in tile.Neighbors)
                    {
                        var blocker = neighbor.IsBlocked() == true ? neighbor.FrontObject : neighbor.GetSpreading();
                        if (blocker != null && hitTiles.Contains(neighbor) == false)
                        {
                            blocker.ActDestroy(counter, 0, hitTiles, ignore);
                        }
                    }
                }
                if (MainType == PlayObjectType.Spreading)
                {
                    game.SpreadingTiles.Remove(tile);
                    game.HitSpreading = true;
                }
                if (MainType == PlayObjectType.MissionKey)
                {
                    game.MissionKeys.Remove(this);
                }

                // effects and sounds
                if (ignore == false && (MainType == PlayObjectType.Vertical || MainType == PlayObjectType.Horizontal))
                {
                    var fx = Instantiate(MainType == PlayObjectType.Vertical ? ReferanceHandler.instance.VerticalRocketEffect : ReferanceHandler.instance.HorizontalRocketEffect, transform.position, Quaternion.identity);
                    fx.SetActive(true);
                    Destroy(fx, 1f);
                    Audio.instance.playSound("BlockBlast-Rocket");
                }
                if (ignore == false && MainType == PlayObjectType.Bomb)
                {
                    Audio.instance.playSound("BlockBlast-Bomb");
                }

                game.OnScoreMade(transform.position, 20);
                LevelObjectives.instance.OnObjectDestroyed(MainType, SubType);

                // leave the tile
                if (tile.MainObject == this)
                {
                    tile.MainObject = null;
                    game.OnTileFree(tile, true);
                }
                if (tile.FrontObject == this)
                {
                    tile.FrontObject = null;
                }
                counter.counter--;
                Destroy(gameObject);
            }
        }
    }
}
