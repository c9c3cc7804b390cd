using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BlockBlast
{
    /// <summary>
    /// handle all the logic of this game
    /// </summary>
    public class GameHandler : MonoBehaviour
    {
        /// <summary>
        /// events
        /// </summary>
        public event Action OnMoveStart;
        public event Action OnMoveFinishEvent;
        public event Action OnCanClick;
        public event Action<bool> OnGameOver;

        /// <summary>
        /// this enum represente all the possible objectives
        /// </summary>
        public enum LevelObjective
        {
            BringDown,
            CollectColor,
            CollectJelly,
            CollectIce,
            CollectBox,
        }

        /// <summary>
        /// singleton for this class
        /// </summary>
        public static GameHandler instance;

        /// <summary>
        /// current level json from json manager
        /// </summary>
        public static JSONClass LevelJson;
        /// <summary>
        /// current level number
        /// </summary>
        public static int LevelNumber;

        /// <summary>
        /// apear after level win for a messagee before boosts
        /// </summary>
        public BeforeBoostsMessage BeforeBoostsMessagePanel;
        /// <summary>
        /// for the message before boosts called once.
        /// </summary>
        private bool BeforeBoostsCall = false;

        /// <summary>
        /// visal ref for the three star
        /// </summary>
        public Transform[] StarsUI;
        /// <summary>
        /// visal ref for the moves
        /// </summary>
        public Text MovesText;
        /// <summary>
        /// visal ref for the score bar
        /// </summary>
        public Image ScoreBar;

        /// <summary>
        /// prefab for the play objects
        /// </summary>
        public GameObject PlayObjectPrefab;

        /// <summary>
        /// instant spead of the moving down system
        /// </summary>
        [HideInInspector]
        public float MoveDownSpeed = 0.08f;
        /// <summary>
        /// speed for the spreading effect
        /// </summary>
        [HideInInspector]
        public float DistanceDelay = 0.1f;
        /// <summary>
        /// max moves of this level
        /// </summary>
        public int MaxMoves = 30;
        /// <summary>
        /// number of moves that player used from MaxMoves
        /// </summary>
        public int MovesUsed = 0;
        /// <summary>
        /// target score of the level
        /// </summary>
        public int TargetScore;
        /// <summary>
        /// score that player collected
        /// </summary>
        public int ScoreMade = 0;

        /// <summary>
        /// max colors of this level
        /// </summary>
        public int MaxColor = 4;
        /// <summary>
        /// for spreading blocks effect
        /// </summary>
        public bool HitSpreading = false;
        /// <summary>
        /// can game be clicked?
        /// </summary>
        public bool CanClick;
        /// <summary>
        /// indicate the current hint index.
        /// </summary>
        private int hintCountIndex = 0;
        /// <summary>
        /// last color index used
        /// for the floating text color.
        /// </summary>
        private int mLastColorIndex;

        /// <summary>
        /// selected tiles
        /// </summary>
        List<Tile> SelectedTiles = new List<Tile>();

        /// <summary>
        /// list of tiles that has no object on them
        /// </summary>
        List<Tile> FreeTiles = new List<Tile>();
        /// <summary>
        /// list of tiles that has the spreading effect on them
        /// </summary>
        public List<Tile> SpreadingTiles = new List<Tile>();
        /// <summary>
        /// all mission keys that can be destroyed for bringd down objectibe
        /// </summary>
        public List<PlayObject> MissionKeys = new List<PlayObject>();

        private void Awake()
        {
            // Set in Awake so other components can use the instance from their own Start.
            instance = this;

            // if bot test is running notify it level started.
            if (BotTester.instance != null) { BotTester.instance.LevelStarted(); }
        }

        private void Start()
        {
            // show level objectives
            UIStartObjectivesPanel.instance.Show();

            // read json
            ReadLevelJson();
            // create board and init level
            Create();
            // start first frame to start the flow of the game
            // can do the tile free thing in the start of Create() but some times the board has to fall down to enter tiles free
            // since you dont know the width and the height of the tile automatic
            Invoke("OnMoveFinish", 0.1f);
        }

        /// <summary>
        /// for level building and console building
        /// </summary>
        private void Create()
        {
            CanClick = true;
            UpdateMovesUI();
            Board.instance.Create();
        }

        /// <summary>
        /// get a new playObject to create
        /// </summary>
        /// <param name="disableObjectiveCreation"></param>
        /// <param name="type"></param>
        /// <returns>a playobject</returns>
        public PlayObject GetPlayObjectToCreate(bool disableObjectiveCreation, PlayObject.PlayObjectType type = PlayObject.PlayObjectType.Normal)
        {
            // A Non request is treated as Normal, so every call creates a real object.
            if (type == PlayObject.PlayObjectType.Non)
            {
                type = PlayObject.PlayObjectType.Normal;
            }

            // first asume its normal with random color
            var objectMainType = type;
            var objectSubType = GetRandomColor();

            // for mission keys
            if (type == PlayObject.PlayObjectType.MissionKey)
            {
                // get a key to create from object objectives object
                var objectiveCreation = LevelObjectives.instance.GetKeyToCreate();
                if (objectiveCreation != null)
                {
                    objectMainType = objectiveCreation.Main;
                    objectSubType = objectiveCreation.Sub;
                }
                else
                {
                    objectMainType = PlayObject.PlayObjectType.Normal; // if null creating normal.
                    // no mission key and no bring down but call came from there. random creation of play object
                    objectSubType = GetRandomColor();
                }
            }
            else if (disableObjectiveCreation == false)
            {
                // get a object to create by color from objectives object
                var objectiveCreation = LevelObjectives.instance.GetObjectiveObjectToCreate();
                if (objectiveCreation != null)
                {
                    objectMainType = objectiveCreation.Main;
                    objectSubType = objectiveCreation.Sub;
                }
            }

            // Create the object and set it up
            var obj = Instantiate(PlayObjectPrefab).GetComponent<PlayObject>();
            obj.Init(objectMainType, objectSubType);

            // make sure the scale is right with the tile size
            var tileSize = Board.instance.GetTileSize();
            obj.transform.SetParent(Board.instance.BoardParent, false);
            var myXScale = tileSize / obj.MainSpriteA.sprite.bounds.size.x;
            var myYScale = tileSize / obj.MainSpriteA.sprite.bounds.size.y;
            obj.transform.localScale = new Vector3(myXScale, myYScale, 0);

            // return
            return obj;
        }

        /// <summary>
        /// return a random color
        /// </summary>
        /// <returns></returns>
        private PlayObject.PlayObjectColor GetRandomColor() { return (PlayObject.PlayObjectColor)(UnityEngine.Random.Range(0, MaxColor) + 1); }
        /// <summary>
        /// return a random color that exist on the board
        /// </summary>
        /// <returns></returns>
        public PlayObject.PlayObjectColor GetRandomColorExsiting()
        {
            // Collects the distinct colors of normal objects on the board and stops scanning once
            // all MaxColor colors are found.
            var colors = new List<PlayObject.PlayObjectColor>();

            for (int x = 0; x < Board.instance.BoardTiles.Count; x++)
            {
                for (int y = 0; y < Board.instance.BoardTiles[x].Count; y++)
                {
                    var obj = Board.instance.BoardTiles[x][y].GetMainObject();
                    if (obj != null && obj.MainType == PlayObject.PlayObjectType.Normal)
                    {
                        var objColor = obj.SubType;
                        if (colors.Contains(objColor) == false)
                        {
                            colors.Add(objColor);
                        }
                        // end
                        if (colors.Count >= MaxColor)
                        {
                            break;
                        }
                    }
                }

                if (colors.Count >= MaxColor)
                {
                    break;
                }
            }

            // no object on board?
            if (colors.Count == 0)
            {
                colors.Add((PlayObject.PlayObjectColor)(UnityEngine.Random.Range(0, MaxColor) + 1));
            }

            return colors[UnityEngine.Random.Range(0, colors.Count)];
        }
        /// <summary>
        /// return a color for the switch type.
        /// </summary>
        /// <param name="tileToCheck"></param>
        /// <returns></returns>
        private PlayObject.PlayObjectColor GetSwitchColor(List<Tile> tileToCheck)
        {
            // Picks a new color for a color switch that no targeted normal tile already has; once
            // every color has been tried it gives up and returns the last one drawn, which can be
            // a color already present.
            bool Do = true;
            var usedColors = new List<PlayObject.PlayObjectColor>();
            var color = (PlayObject.PlayObjectColor)(UnityEngine.Random.Range(0, MaxColor) + 1);
            while (Do == true)
            {
                Do = false;
                color = (PlayObject.PlayObjectColor)(UnityEngine.Random.Range(0, MaxColor) + 1);

                // make sure no repeat colors
                while (usedColors.Contains(color) == true && usedColors.Count < MaxColor)
                {
                    color = (PlayObject.PlayObjectColor)(UnityEngine.Random.Range(0, MaxColor) + 1);
                    if (usedColors.Contains(color) == false)
                    {
                        usedColors.Add(color);
                        break;
                    }
                }

                // add color so no repeat
                if (usedColors.Contains(color) == false)
                {
                    usedColors.Add(color);
                }

                // color changed and a color of this type was exist before?
                for (int i = 0; i < tileToCheck.Count; i++)
                {
                    if (tileToCheck[i].GetMainObject().SubType == color && tileToCheck[i].GetMainObject().MainType == PlayObject.PlayObjectType.Normal)
                    {
                        Do = true;
                        break;
                    }
                }

                // all colors were exist?
                if (Do == true && usedColors.Count >= MaxColor)
                {
                    break;
                }
            }
            return color;
        }

        /// <summary>
        /// spawn a new playobject on top of a given tile
        /// </summary>
        /// <param name="tile"></param>
        /// <returns></returns>
        public PlayObject SpawnNewPlayObject(Tile tile)
        {
            var obj = GetPlayObjectToCreate(false, PlayObject.PlayObjectType.Normal);
            // New objects start one tile above their tile and one unit toward the camera, so they
            // fall in from above and draw over tiles.
            obj.transform.localPosition = tile.transform.localPosition + (Vector3.up * (Board.instance.GetTileSize())) - Vector3.forward;
            return obj;
        }

        /// <summary>
        /// only for boosts that destroy colors now became horizontal or vertical
        /// </summary>
        /// <returns></returns>
        private PlayObject.PlayObjectType GetVerticalHorizontal()
        {
            int random = UnityEngine.Random.Range(0, 2);
            return random == 1 ? PlayObject.PlayObjectType.Vertical : PlayObject.PlayObjectType.Horizontal;
        }

        /// <summary>
        /// when a tile is selected for destroy by user
        /// </summary>
        /// <param name="tile"></param>
        public void OnTouchDownTile(Tile tile)
        {
            // inside a panel?
            if (PanelController.instance.CurrentlyIn != null) { return; }

            List<Tile> connected = null;

            // you can click click?
            if (CanClick && BoostsHandler.instance.BoostActive == BoostsHandler.BoostType.Non)
            {
                // A blocked tile is treated as no tile, which clears any highlight.
                if (tile != null && tile.IsBlocked())
                {
                    tile = null;
                }

                // tile is not null? get his neaighbors & length check
                if (tile != null)
                {
                    connected = GetConnectedTiles(tile);
                }
            }

            // update list of tiles
            OnSelectedTilesChanged(connected);
        }

        /// <summary>
        /// when mouse up in unity
        /// usually destroys the selected tiles.
        /// </summary>
        /// <param name="tile"></param>
        public void OnTouchUpTile(Tile tile)
        {
            // check for nulls
            if (tile == null || PanelController.instance.CurrentlyIn != null) { return; }

            // on boost?
            if (CanClick && BoostsHandler.instance.BoostActive != BoostsHandler.BoostType.Non)
            {
                CanClick = false;
                BoostsHandler.instance.UseBoost(tile);
            }
            else if (tile.IsBlocked() == false)
            {
                // copy it and sent it to the lofic with 0 seconds
                List<Tile> CopyOfSelect = new List<Tile>();
                if (SelectedTiles != null)
                {
                    for (int i = 0; i < SelectedTiles.Count; i++)
                    {
                        CopyOfSelect.Add(SelectedTiles[i]);
                    }
                }

                // remove highlight
                OnSelectedTilesChanged(null);

                // selected tiles is only 1 meaning he didnt have neighbors of same color and not boost, no action will be done then!
                // lets check how many tiles selected
                bool go = false;
                if (CopyOfSelect.Count == 1 && CopyOfSelect[0].GetMainObject().IsBoost())
                {
                    go = true; // if its a boost we alow 1 tile selection
                }
                else if (CopyOfSelect.Count > 1)
                {
                    go = true; // any other normal color we need more then 1 tile selection for start the logic
                }

                // start logic if go alowd
                if (go == true)
                {
                    StartCoroutine(StartLogic(CopyOfSelect));
                }
            }
        }

        /// <summary>
        /// update the selected tiles and their highlight
        /// </summary>
        /// <param name="tiles">new selection, null or empty to clear</param>
        private void OnSelectedTilesChanged(List<Tile> tiles)
        {
            // Null or empty clears every highlight; SelectedTiles then ends up as the passed
            // value.
            if (tiles == null || tiles.Count == 0)
            {
                // unselect all the old tiles
                if (SelectedTiles != null)
                {
                    for (int i = 0; i < SelectedTiles.Count; i++)
                    {
                        SelectedTiles[i].OnUnSelect();
                    }
                }
            }
            else
            {
                // a different group was selected? unselect the old one
                if (SelectedTiles != null && SelectedTiles.Contains(tiles[0]) == false)
                {
                    for (int i = 0; i < SelectedTiles.Count; i++)
                    {
                        SelectedTiles[i].OnUnSelect();
                    }
                }

                if (tiles.Count > 1)
                {
                    // show what will be created from this group
                    var creationType = GetCreateSpecialType(tiles.Count, tiles[0].GetMainObject().IsBoost());
                    for (int i = 0; i < tiles.Count; i++)
                    {
                        tiles[i].OnSelect(creationType);
                    }
                }
                else
                {
                    var mainObject = tiles[0].GetMainObject();
                    if (mainObject.IsBoost() == false)
                    {
                        // a single normal object can not be selected
                        tiles[0].GetMainObject().OnSelectedOneNotification();
                        tiles = null;
                    }
                    else
                    {
                        var creationType = GetCreateSpecialType(tiles.Count, true);
                        tiles[0].OnSelect(creationType);
                    }
                }
            }

            SelectedTiles = tiles;
        }

        /// <summary>
        /// return the boost type that will be created from a group of this size
        /// </summary>
        /// <param name="tilesCount"></param>
        /// <param name="ignore">no creation at all</param>
        /// <returns></returns>
        private PlayObject.PlayObjectType GetCreateSpecialType(int tilesCount, bool ignore)
        {
            var type = PlayObject.PlayObjectType.Non;
            // Groups of boosts never create a new boost from their size alone.
            if (ignore) { return type; }

            // Group size thresholds: 5-6 give a missile, 7-8 a bomb, 9-10 a color switch, 11 and
            // more a color destroy; anything below 5 creates nothing.
            type = tilesCount >= 5 ? PlayObject.PlayObjectType.Vertical : type;
            type = tilesCount >= 7 ? PlayObject.PlayObjectType.Bomb : type;
            type = tilesCount >= 9 ? PlayObject.PlayObjectType.ColorSwitch : type;
            type = tilesCount >= 11 ? PlayObject.PlayObjectType.ColorDestroy : type;
            return type;
        }

        /// <summary>
        /// get all tiles connected to this tile with the same object
        /// </summary>
        /// <param name="tile"></param>
        /// <returns>null if the tile has no object</returns>
        private List<Tile> GetConnectedTiles(Tile tile)
        {
            var connected = new List<Tile>();
            var mainObject = tile.GetMainObject();
            if (mainObject == null) { return null; }

            var type = mainObject.MainType;
            var color = mainObject.SubType;
            SearchRecrusive(color, type, tile, connected);
            return connected;
        }

        /// <summary>
        /// search the neighbors for same color normals, or any boosts for boosts
        /// </summary>
        /// <param name="color"></param>
        /// <param name="type"></param>
        /// <param name="tileToSearch"></param>
        /// <param name="connectedTiles"></param>
        private void SearchRecrusive(PlayObject.PlayObjectColor color, PlayObject.PlayObjectType type, Tile tileToSearch, List<Tile> connectedTiles)
        {
            // already checked
            if (connectedTiles.Contains(tileToSearch)) { return; }

            bool found = false;
            if (type == PlayObject.PlayObjectType.Normal)
            {
                var obj = tileToSearch.GetMainObject();
                if (obj != null && obj.MainType == type && obj.SubType == color)
                {
                    connectedTiles.Add(tileToSearch);
                    found = true;
                }
            }
            else
            {
                var obj = tileToSearch.GetMainObject();
                if (obj != null && obj.IsBoost())
                {
                    connectedTiles.Add(tileToSearch);
                    found = true;
                }
            }

            // continue to the neighbors
            if (found)
            {
                for (int i = 0; i < tileToSearch.Neighbors.Count; i++)
                {
                    SearchRecrusive(color, type, tileToSearch.Neighbors[i], connectedTiles);
                }
            }
        }

        /// <summary>
        /// start the flow of the game
        /// </summary>
        /// <param name="tilesSelected">tiles to start with</param>
        /// <param name="ignoreCreationAndMove">can create and update move used ?</param>
        /// <returns></returns>
        public IEnumerator StartLogic(List<Tile> tilesSelected, bool ignoreCreationAndMove = false)
        {
            // flag to stop the game the player cant tough anymore
            CanClick = false;

            // count moves
            // 1 move
            if (ignoreCreationAndMove == false)
            {
                MovesUsed++;
            }
            // Updated even when no move is counted, so the label always matches MovesUsed.
            UpdateMovesUI();

            //  call event
            if (OnMoveStart != null)
            {
                OnMoveStart();
            }

            // hold counter
            var counter = new CounterByReferance();

            // destroy the tiles
            StartCoroutine(StartDestroy(tilesSelected, counter, 0, new List<Tile>(), ignoreCreationAndMove));

            // wait till all destroyed objects are collect
            while (counter.IsFinish() == false) { yield return null; }

            // remove mission keys if they are on the bottom. NOTICE! this has to be before movment 
            // cause the movment is dependent on is bottom spot
            var missionKeysRemove = false;
            // Falling and mission key removal repeat until no key is removed, because removing a
            // key at the bottom frees a spot that needs another fall; keys are removed only after
            // movement, since being on a bottom spot depends on where objects come to rest.
            do
            {
                // start movment of objects that need to fall down
                StartMovment(counter);

                // wait till all moved on the board
                while (counter.IsFinish() == false) { yield return null; }

                // remove mission keys
                RemoveMissionKeys(counter, ref missionKeysRemove);

                // wait till all removed
                while (counter.IsFinish() == false) { yield return null; }
            } while (missionKeysRemove);

            // spread spreading effect
            Spread(counter);

            // wait
            while (counter.IsFinish() == false) { yield return null; }

            // finish
            OnMoveFinish();
        }

        /// <summary>
        /// on move finish call
        /// </summary>
        private void OnMoveFinish()
        {
            // call event
            if (OnMoveFinishEvent != null)
            {
                OnMoveFinishEvent();
            }

            // level objectives win/lose check
            bool stopGame = false;
            if (LevelObjectives.instance.DidWin())
            {
                // call event
                if (OnGameOver != null)
                {
                    OnGameOver(true);
                }

                // game win
                stopGame = true;

                // The message before boosts appears only the first time; later calls, which come
                // from the end-of-level boost chain, go straight to the next round of boosts.
                if (BeforeBoostsCall == false)
                {
                    BeforeBoostsCall = true;
                    BeforeBoostsMessagePanel.Show(() =>
                    {
                        StartCoroutine(GameEndBoosts());
                    });
                }
                else
                {
                    StartCoroutine(GameEndBoosts());
                }
            }
            else if (MovesUsed >= MaxMoves)
            {
                // no more moves
                if (OnGameOver != null)
                {
                    OnGameOver(false);
                }
                OnNoMoreMoves();

                stopGame = true;
            }
            // win or lose
            if (stopGame == true) { return; }

            // did the player finish his logic? no moves left?
            var hint = GetHint();

            // shuffle
            if (hint == null)
            {
                StartCoroutine(Shuffle());
            }

            // really no hint? meaning
            // no more objects on board or lose
            if (hint == null) { stopGame = true; }

            // stop
            if (stopGame == true) { return; }

            // show hint
            StartCoroutine(ShowHint(GetHint()));
            CanClick = true;

            // can clicked event call
            if (OnCanClick != null)
            {
                OnCanClick();
            }
        }

        /// <summary>
        /// on win the game
        /// </summary>
        public void OnGameWin()
        {
            if (LevelObjectives.instance.HaveBringDown == true && PlayerPrefs.GetInt("winBringd") != 1)
            {
                PlayerPrefs.SetInt("winBringd", 1);
            }

            // is most level count
            int mostLevelCount = PlayerPrefs.GetInt("mlc");
            // Every third level unlocks a board, but only the first time it is beaten, because mlc
            // holds the highest level reached.
            bool OpenBoard = LevelNumber % 3 == 0 && LevelNumber > mostLevelCount;
            if (mostLevelCount < LevelNumber)
            {
                PlayerPrefs.SetInt("mlc", LevelNumber);
            }

            // is most stars count
            int levelStarsCount = PlayerPrefs.GetInt("lsta" + LevelNumber);
            int levelScoreCount = PlayerPrefs.GetInt("lsco" + LevelNumber);
            if (levelStarsCount < GetStarsCount())
            {
                PlayerPrefs.SetInt("lsta" + LevelNumber, GetStarsCount());
            }
            if (levelScoreCount < ScoreMade)
            {
                PlayerPrefs.SetInt("lsco" + LevelNumber, ScoreMade);
            }

            BubbleShooter.GameOverPanel.instnace.SetUp(true, OpenBoard);
        }

        /// <summary>
        /// on no more moves to the player
        /// </summary>
        private void OnNoMoreMoves()
        {
            BubbleShooter.NoMovesPanel.instnace.Show();
        }

        /// <summary>
        /// on lose the game
        /// </summary>
        public void OnGameLose()
        {
            if (OnGameOver != null)
            {
                OnGameOver(false);
            }
            BubbleShooter.GameOverPanel.instnace.SetUp(false, false);
        }

        /// <summary>
        /// on more extra moves
        /// reduce the moves used by amount
        /// </summary>
        /// <param name="amount"></param>
        public void OnMoreMoves(int amount)
        {
            // Gives moves back and reruns the end-of-move checks, so the game goes on and the
            // hint, input and events come back.
            MovesUsed = MovesUsed - amount;
            UpdateMovesUI();
            OnMoveFinish();
        }

        /// <summary>
        /// start the destroy flow
        /// </summary>
        /// <param name="tiles"></param>
        /// <param name="counter"></param>
        /// <param name="startDelay"></param>
        /// <param name="ignoreTiles"></param>
        /// <param name="ignoreCreation">create special boosts ?</param>
        private IEnumerator StartDestroy(List<Tile> tiles, CounterByReferance counter, float startDelay, List<Tile> ignoreTiles, bool ignoreCreation = false)
        {
            // keep a reference to we know if we finish everything.
            counter.counter++;

            // list to hit
            var tilesToHit = new List<Tile>();

            // take the first tile (the one the player selected).
            var tileClicked = tiles[0];

            // used for switch color
            var changeToColor = PlayObject.PlayObjectColor.Non;

            // check if its a boost
            var isBoost = tileClicked.GetMainObject() == null ? false : tileClicked.GetMainObject().IsBoost();

            // create type of current list.
            var creationType = GetCreateSpecialType(tiles.Count, isBoost || ignoreCreation);

            // type that not create
            var nonType = PlayObject.PlayObjectType.Non;

            // these are flags to do some logic thats comes from the tiles selected
            var ignoreAllMembers = false;
            var changeType = false;
            var changeAndDestroy = false;
            var changeOrigionalToNormal = false;

            // if the object selected is not a boost destroy all tiles
            if (tiles[0].GetMainObject() == null || tiles[0].GetMainObject().IsBoost() == false)
            {
                // all tiles needs to be destroyed
                tilesToHit = tiles;
            }
            else if (tiles.Count == 1 || ignoreCreation == true)
            {
                switch (tiles[0].GetMainObject().MainType)
                {
                    case PlayObject.PlayObjectType.Bomb:
                        // get 8 tiles around
                        tilesToHit = Board.instance.GetAroundTiles(tiles[0], 1);
                        break;
                    case PlayObject.PlayObjectType.ColorDestroy:
                        // random color from existing colors
                        tilesToHit = Board.instance.GetTilesOfColor(GetRandomColorExsiting());
                        break;
                    case PlayObject.PlayObjectType.Vertical:
                        // column of this tile
                        tilesToHit = Board.instance.GetRowX(tiles[0].GetX());
                        break;
                    case PlayObject.PlayObjectType.Horizontal:
                        // row of this tile
                        tilesToHit = Board.instance.GetRowY(tiles[0].GetY());
                        break;
                    case PlayObject.PlayObjectType.ColorSwitch:
                        // get a color of a random object that exist on board
                        tilesToHit = Board.instance.GetTilesOfColor(GetRandomColorExsiting());
                        // and change the tiles we get to another color
                        changeToColor = GetSwitchColor(tilesToHit);
                        // also flag we need to change type of tiles not destroy it
                        changeType = true;
                        break;
                }
            }
            else if (ignoreCreation == false)
            {
                // this is cases where we create a new boost

                // set the flag, this is a big switch case flags. of 2 - 3 or more boosts combine
                ignoreAllMembers = true;

                // count boosts for indicate what to do.
                var missleCount = 0;
                var bombCount = 0;
                var colorDestroyCount = 0;
                var colorSwitchCount = 0;

                // get a reference tile for type to use as tile clicked in case the one was selected is not the type were looking for
                // to make sure animation looks good and easy to do. 
                var colorSwitchRefTile = (Tile)null;
                var colorDestroyRefTile = (Tile)null;

                // count all the boosts
                for (int i = 0; i < tiles.Count; i++)
                {
                    var obj = tiles[i].GetMainObject();

                    // missle
                    missleCount += obj.MainType == PlayObject.PlayObjectType.Horizontal ||
                                    obj.MainType == PlayObject.PlayObjectType.Vertical ? 1 : 0;
                    // bomb
                    bombCount += obj.MainType == PlayObject.PlayObjectType.Bomb ? 1 : 0;
                    // color destroy
                    colorDestroyCount += obj.MainType == PlayObject.PlayObjectType.ColorDestroy ? 1 : 0;
                    // color switch
                    colorSwitchCount += obj.MainType == PlayObject.PlayObjectType.ColorSwitch ? 1 : 0;

                    if (obj.MainType == PlayObject.PlayObjectType.ColorDestroy)
                    {
                        colorDestroyRefTile = tiles[i];
                    }

                    if (obj.MainType == PlayObject.PlayObjectType.ColorSwitch)
                    {
                        colorSwitchRefTile = tiles[i];
                    }
                }

                // logics
                var twoSmallMissles = missleCount > 1 && bombCount == 0 && colorDestroyCount == 0 && colorSwitchCount == 0;
                var twoBigMissles = missleCount > 0 && bombCount > 0 && colorDestroyCount == 0 && colorSwitchCount == 0;
                var twoBombs = bombCount > 1 && colorDestroyCount == 0 && colorSwitchCount == 0;
                var colorDestroyAndMissle = missleCount > 0 && bombCount == 0 && colorDestroyCount == 1 && colorSwitchCount == 0;
                var colorDestroyAndBomb = bombCount > 0 && colorDestroyCount == 1 && colorSwitchCount == 0;
                var colorSwitchAndMissle = missleCount > 0 && bombCount == 0 && colorDestroyCount == 0 && colorSwitchCount > 0;
                var colorSwitchAndBomb = bombCount > 0 && colorDestroyCount == 0 && colorSwitchCount > 0;
                var twoColorDestroy = colorDestroyCount > 1 && colorSwitchCount == 0;
                var colorSwitchAndColorDestroy = colorDestroyCount > 0 && colorSwitchCount > 0;
                var twoColorSwitch = colorSwitchCount > 1;

                // for all
                if (twoColorSwitch == true)
                {
                    changeType = true;
                    changeAndDestroy = false;
                    tilesToHit = Board.instance.GetTilesAllColors();
                    changeToColor = GetSwitchColor(tilesToHit);
                    // change origional ? to make sure ColorSwitch is the origional
                    if (tileClicked.GetMainObject().MainType != PlayObject.PlayObjectType.ColorSwitch)
                    {
                        tileClicked = colorSwitchRefTile;
                    }
                }
                else if (colorSwitchAndColorDestroy == true)
                {
                    changeType = false;
                    changeAndDestroy = false;
                    tilesToHit = Board.instance.GetTilesAllColors();
                    // change origional ? to make sure ColorDestroy is the origional
                    if (tileClicked.GetMainObject().MainType != PlayObject.PlayObjectType.ColorDestroy)
                    {
                        tileClicked = colorDestroyRefTile;
                    }
                }
                else if (twoColorDestroy == true)
                {
                    changeType = false;
                    changeAndDestroy = false;
                    tilesToHit = Board.instance.GetTilesAllColors();
                    // change origional ? to make sure ColorDestroy is the origional
                    if (tileClicked.GetMainObject().MainType != PlayObject.PlayObjectType.ColorDestroy)
                    {
                        tileClicked = colorDestroyRefTile;
                    }
                }
                // middle switch
                else if (colorSwitchAndBomb == true)
                {
                    changeType = true;
                    changeAndDestroy = false;
                    creationType = PlayObject.PlayObjectType.Bomb;
                    tilesToHit = Board.instance.GetTilesOfColor(GetRandomColorExsiting());
                    // change origional ? to make sure ColorSwitch is the origional
                    if (tileClicked.GetMainObject().MainType != PlayObject.PlayObjectType.ColorSwitch)
                    {
                        tileClicked = colorSwitchRefTile;
                    }
                }
                else if (colorSwitchAndMissle == true)
                {
                    changeType = true;
                    changeAndDestroy = false;
                    creationType = PlayObject.PlayObjectType.Vertical;
                    tilesToHit = Board.instance.GetTilesOfColor(GetRandomColorExsiting());
                    // change origional ? to make sure ColorSwitch is the origional
                    if (tileClicked.GetMainObject().MainType != PlayObject.PlayObjectType.ColorSwitch)
                    {
                        tileClicked = colorSwitchRefTile;
                    }
                }
                else if (colorDestroyAndBomb == true)
                {
                    changeType = false;
                    changeAndDestroy = true;
                    creationType = PlayObject.PlayObjectType.Bomb;
                    tilesToHit = Board.instance.GetTilesOfColor(GetRandomColorExsiting());
                    // change origional ? to make sure ColorDestroy is the origional
                    if (tileClicked.GetMainObject().MainType != PlayObject.PlayObjectType.ColorDestroy)
                    {
                        tileClicked = colorDestroyRefTile;
                    }
                }
                else if (colorDestroyAndMissle == true)
                {
                    changeType = false;
                    changeAndDestroy = true;
                    creationType = PlayObject.PlayObjectType.Vertical;
                    tilesToHit = Board.instance.GetTilesOfColor(GetRandomColorExsiting());
                    // change origional ? to make sure ColorDestroy is the origional
                    if (tileClicked.GetMainObject().MainType != PlayObject.PlayObjectType.ColorDestroy)
                    {
                        tileClicked = colorDestroyRefTile;
                    }
                }
                else if (twoBombs == true)
                {
                    changeOrigionalToNormal = true;
                    changeType = false;
                    changeAndDestroy = false;
                    tilesToHit = Board.instance.GetAroundTiles(tiles[0], 3);
                    Audio.instance.playSound("BlockBlast-Bomb");
                }
                else if (twoBigMissles == true)
                {
                    changeOrigionalToNormal = true;
                    changeType = false;
                    changeAndDestroy = false;
                    // 3 columns, and 3 rows
                    tilesToHit = CombineTiles(tilesToHit, Board.instance.GetRowX(tiles[0].GetX(), 1));
                    tilesToHit = CombineTiles(tilesToHit, Board.instance.GetRowY(tiles[0].GetY(), 1));

                    // add some effects to the play.
                    var center = tiles[0].transform.position;
                    var tileSize = Board.instance.GetWorldTileSize();
                    var verticalPositions = new Vector3[] { center + new Vector3(-tileSize, 0, 0), center, center + new Vector3(tileSize, 0, 0) };
                    var horizontalPositions = new Vector3[] { center + new Vector3(0, -tileSize, 0), center, center + new Vector3(0, tileSize, 0) };

                    Instantiate(ReferanceHandler.instance.HorizontalRocketEffect, horizontalPositions[0], ReferanceHandler.instance.HorizontalRocketEffect.transform.rotation).SetActive(true);
                    Instantiate(ReferanceHandler.instance.HorizontalRocketEffect, horizontalPositions[1], ReferanceHandler.instance.HorizontalRocketEffect.transform.rotation).SetActive(true);
                    Instantiate(ReferanceHandler.instance.HorizontalRocketEffect, horizontalPositions[2], ReferanceHandler.instance.HorizontalRocketEffect.transform.rotation).SetActive(true);

                    Instantiate(ReferanceHandler.instance.VerticalRocketEffect, verticalPositions[0], ReferanceHandler.instance.VerticalRocketEffect.transform.rotation).SetActive(true);
                    Instantiate(ReferanceHandler.instance.VerticalRocketEffect, verticalPositions[1], ReferanceHandler.instance.VerticalRocketEffect.transform.rotation).SetActive(true);
                    Instantiate(ReferanceHandler.instance.VerticalRocketEffect, verticalPositions[2], ReferanceHandler.instance.VerticalRocketEffect.transform.rotation).SetActive(true);

                    // sound
                    Audio.instance.playSound("BlockBlast-Rocket");

                }
                else if (twoSmallMissles == true)
                {
                    changeOrigionalToNormal = true;
                    changeType = false;
                    changeAndDestroy = false;
                    // 1 column, and 1 row
                    tilesToHit = CombineTiles(tilesToHit, Board.instance.GetRowX(tiles[0].GetX(), 0));
                    tilesToHit = CombineTiles(tilesToHit, Board.instance.GetRowY(tiles[0].GetY(), 0));

                    // add some effects to the play.
                    var center = tiles[0].transform.position;

                    Instantiate(ReferanceHandler.instance.HorizontalRocketEffect, center, ReferanceHandler.instance.HorizontalRocketEffect.transform.rotation).SetActive(true);
                    Instantiate(ReferanceHandler.instance.VerticalRocketEffect, center, ReferanceHandler.instance.VerticalRocketEffect.transform.rotation).SetActive(true);

                    // sound
                    Audio.instance.playSound("BlockBlast-Rocket");
                }
            }

            // copy origional selected tiles
            var origionalTiles = new List<Tile>();
            for (int i = 0; i < tiles.Count; i++)
            {
                // save after origional selected tiles
                if (origionalTiles.Contains(tiles[i]) == false)
                {
                    origionalTiles.Add(tiles[i]);
                }

                // change type to normal in a boost to boost combination.
                if (changeOrigionalToNormal == true)
                {
                    // set object type to normal
                    tiles[i].GetMainObject().MainType = PlayObject.PlayObjectType.Normal;
                    // set color to nothing
                    tiles[i].GetMainObject().SubType = PlayObject.PlayObjectColor.Non;
                }
            }
            // combine between tiles selected and tiles to hit to make one big list.
            for (int i = 0; i < tilesToHit.Count; i++)
            {
                if (tiles.Contains(tilesToHit[i]) == false)
                {
                    tiles.Add(tilesToHit[i]);
                }
            }

            // check to destroy against the tiles that already destroyed before at this action
            var myTilesToHit = new List<Tile>();
            // ignoreTiles is shared by every nested StartDestroy in one move, so a tile hit by one
            // boost is not hit again by another; without this, boosts that reach each other would
            // start each other again and again.
            for (int i = 0; i < tiles.Count; i++)
            {
                if (ignoreTiles.Contains(tiles[i]))
                {
                    continue;
                }
                else
                {
                    ignoreTiles.Add(tiles[i]);
                }
                myTilesToHit.Add(tiles[i]);
            }

            // count of tilesClicked
            if (myTilesToHit.Contains(tileClicked) == false)
            {
                myTilesToHit.Add(tileClicked);
            }

            // on change and destroy
            if (changeAndDestroy == true)
            {
                // counter for change type
                var changeCounter = new CounterByReferance();

                for (int i = 0; i < myTilesToHit.Count; i++)
                {
                    // calculate delay
                    var delay = Vector2.Distance(new Vector2(myTilesToHit[i].GetX(), myTilesToHit[i].GetY()), new Vector2(tileClicked.GetX(), tileClicked.GetY())) * DistanceDelay;

                    // play change to missle or other if not destroy color.
                    if (myTilesToHit[i].GetMainObject() != null && myTilesToHit[i].GetMainObject().MainType != PlayObject.PlayObjectType.ColorDestroy && myTilesToHit[i] != tileClicked)
                    {
                        // change creation object type if needed
                        if (creationType == PlayObject.PlayObjectType.Horizontal || creationType == PlayObject.PlayObjectType.Vertical) { creationType = GetVerticalHorizontal(); }

                        // change type
                        myTilesToHit[i].GetMainObject().ChangeType(creationType, changeCounter, delay + startDelay, changeToColor);
                    }
                }

                // wait till all finsihed changing
                while (changeCounter.IsFinish() == false)
                {
                    yield return null;
                }
            }

            // destroy all tiles
            for (int i = 0; i < myTilesToHit.Count; i++)
            {
                // calculate delay
                var delay = Vector2.Distance(new Vector2(myTilesToHit[i].GetX(), myTilesToHit[i].GetY()), new Vector2(tileClicked.GetX(), tileClicked.GetY())) * DistanceDelay;

                // destory main object?
                if (myTilesToHit[i].GetMainObject() != null || myTilesToHit[i].GetUnFallingObject() != null)
                {
                    // ignore sub destroy if had only one color and need to be destroyed by another boost
                    // dont destroy other boost that was selected at first because this will loop infinity
                    bool ignore = false;
                    // A boost caught in the blast starts its own StartDestroy unless it was one of
                    // the combined boosts the player selected, which are already counted in this
                    // combination.
                    if (myTilesToHit[i] != tileClicked && myTilesToHit[i].GetMainObject() != null && myTilesToHit[i].GetMainObject().IsBoost())
                    {
                        if (ignoreAllMembers == true)
                        {
                            for (int e = 0; e < origionalTiles.Count; e++)
                            {
                                if (myTilesToHit[i] == origionalTiles[e])
                                {
                                    ignore = true;
                                    break;
                                }
                            }
                        }

                        if (ignore == false)
                        {
                            var boostTiles = new List<Tile>();
                            boostTiles.Add(myTilesToHit[i]);
                            StartCoroutine(StartDestroy(boostTiles, counter, delay + startDelay, ignoreTiles));
                        }
                    }

                    // change creation object type if needed
                    if (creationType == PlayObject.PlayObjectType.Horizontal || creationType == PlayObject.PlayObjectType.Vertical) { creationType = GetVerticalHorizontal(); }

                    // destroy with 1 type only if flag not on for multi type creation
                    var localType = changeType == true ? creationType : (i == 0 ? creationType : nonType);

                    // do direct destroy
                    myTilesToHit[i].OnDirectHit(localType, counter, delay + startDelay, myTilesToHit, changeToColor, ignore);
                }
            }

            // decrease counter
            counter.counter--;
        }

        /// <summary>
        /// start the movment of objects
        /// </summary>
        /// <param name="counter"></param>
        private void StartMovment(CounterByReferance counter)
        {
            // Builds the fall plan column by column, repeating until a pass moves nothing; each
            // pass picks the lowest free tile per column and pulls the nearest object above it
            // down, so one move can shift an object several rows before any animation starts.
            var allMostDown = new Dictionary<int, Tile>(); // up tiles
            var allMostDownNoObj = new List<Tile>(); // down tiles
            var relatedTiles = new List<Tile>(); // already moved tiles
            var movedObjects = new List<PlayObject>(); // all play objects that moved
            var tilesGaps = new Dictionary<int, int>(); // gaps for the top pos
            var delays = new Dictionary<int, List<PlayObject>>(); // delays for movment

            var did = false;
            do
            {
                did = false;
                allMostDown.Clear();
                allMostDownNoObj.Clear();
                // get all down tiles that needs to be filled
                for (int i = 0; i < FreeTiles.Count; i++)
                {
                    // already filled meaning moved ? skip
                    if (relatedTiles.Contains(FreeTiles[i])) { continue; }

                    // for every column record the most down one, always its kind of the bigger free tile
                    if (allMostDown.ContainsKey(FreeTiles[i].GetX()) == false)
                    {
                        allMostDown.Add(FreeTiles[i].GetX(), FreeTiles[i]);
                    }

                    // for every column get the most down tile free (order may vary becuase the way free tiles list is set)
                    if (FreeTiles[i].IsFree() == true && allMostDown[FreeTiles[i].GetX()].GetY() > FreeTiles[i].GetY())
                    {
                        allMostDown[FreeTiles[i].GetX()] = FreeTiles[i];
                    }
                }
                foreach (var tile in allMostDown.Values)
                {
                    allMostDownNoObj.Add(tile);
                }

                // loop that for every column records: both tiles - the first one a free 1 and above tile if its not free yet. 
                for (int i = 0; i < allMostDownNoObj.Count; i++)
                {
                    // order of columns not matters
                    var x = allMostDownNoObj[i].GetX();

                    // current highest tile in this colum. will be used to check if is a creation spot or an object is within its range
                    var curretHighest = (Tile)null;

                    // newTileThatShouldHaveObject is used as a flag for x
                    var newTileThatShouldHaveObject = (Tile)null;

                    // r for record, start from the specific tile
                    for (int r = allMostDownNoObj[i].GetY(); r < Board.instance.BoardTiles[x].Count; r++)
                    {
                        // record
                        var obj = (PlayObject)null;

                        // recode a tile that exist
                        newTileThatShouldHaveObject = Board.GetTile(x, r - 1, false);
                        // chck just in-case
                        if (newTileThatShouldHaveObject == null) { continue; }

                        // assign the flag to the most high up tile
                        curretHighest = newTileThatShouldHaveObject.TileAbove == null ? newTileThatShouldHaveObject : newTileThatShouldHaveObject.TileAbove;
                        if (curretHighest == null) { Debug.LogError("current highest is null " + x + " " + r); continue; }

                        var doNotLoopAgain = false;
                        // check if newTileThatShouldHaveObject is a creation spot and have space for a new object below
                        if (curretHighest.IsCreationSpot == true)
                        {
                            if (curretHighest.IsFree() == true && curretHighest.GetUnFallingObject() == null)
                            {
                                // new tile now is current tile since we want to get the new object forom it 
                                newTileThatShouldHaveObject = curretHighest;
                                // check just in-case
                                if (newTileThatShouldHaveObject.IsExist() == false) { continue; }

                                // create a new object for this tile.
                                obj = SpawnNewPlayObject(curretHighest);

                                // make sure the top pos is for a value were making sure the object already created may be is not seen yet 1 time ehighstt
                                var addTop = tilesGaps.ContainsKey(newTileThatShouldHaveObject.GetX()) ? tilesGaps[newTileThatShouldHaveObject.GetX()] : 1;
                                // put the object on top of the creation tile with the addTop offset.
                                obj.transform.localPosition = newTileThatShouldHaveObject.transform.localPosition + (Vector3.up * (Board.instance.GetTileSize() * 0.5f)) + (Vector3.up * (Board.instance.GetTileSize() * addTop)) - Vector3.forward;

                                // keep track of current Top offset, for next objects that comes down
                                if (tilesGaps.ContainsKey(newTileThatShouldHaveObject.GetX()) == false)
                                {
                                    tilesGaps.Add(newTileThatShouldHaveObject.GetX(), 1);
                                }
                                tilesGaps[newTileThatShouldHaveObject.GetX()]++;
                            }
                            else
                            {
                                // up tile occupide and not ready yet for new creation. meaning between 2 creation spot has something else on them
                                doNotLoopAgain = true;
                            }
                        }

                        // no object here ? or not a free tile
                        if (newTileThatShouldHaveObject.IsExist() == false) { continue; } // if not a playable tile type, and not exist meaning its just not a tile
                        if (newTileThatShouldHaveObject.IsFree() == false || newTileThatShouldHaveObject.GetUnFallingObject() != null) { continue; }

                        // true for free up tile and not a creation spot.
                        if (curretHighest.IsFree() == true && curretHighest.IsCreationSpot == false) { continue; }

                        // make sure we have a falldown tile. can be a the new object (for creation spot), or a the falldown speci tile
                        obj = obj == null ? curretHighest.GetFallDownObject() : obj;
                        if (obj == null) { continue; }

                        // add the object that needed to be moved
                        if (movedObjects.Contains(obj) == false) { movedObjects.Add(obj); }
                        // move the object.
                        obj.TileChanged(newTileThatShouldHaveObject);

                        // for recreate purpose
                        if (doNotLoopAgain == true)
                        {
                            // recursive this r so its stay on the same point we loop again for the value of newTileThatShouldHaveObject
                            r--;
                        }

                        // add to delay list
                        if (delays.ContainsKey(newTileThatShouldHaveObject.GetX()) == false)
                        {
                            delays.Add(newTileThatShouldHaveObject.GetX(), new List<PlayObject>());
                        }
                        if (delays[newTileThatShouldHaveObject.GetX()].Contains(obj) == false)
                        {
                            delays[newTileThatShouldHaveObject.GetX()].Add(obj);
                        }

                        did = true;
                    }

                }
            } while (allMostDownNoObj.Count > 0 && did == true);

            // start delay for every object to move
            for (int i = 0; i < movedObjects.Count; i++)
            {
                // The delay index is the object's position in its column's move order, so objects
                // in one column fall one after another, MoveDownSpeed seconds apart, instead of all at
                // once.
                var delayIndex = delays[movedObjects[i].CurrentTile.GetX()].IndexOf(movedObjects[i]);
                StartCoroutine(MoveObjectToTile(movedObjects[i], delayIndex, counter));
            }
        }

        /// <summary>
        /// move a play object to its tile, aka current tile
        /// </summary>
        /// <param name="playObject"></param>
        /// <param name="delayIndex"></param>
        /// <param name="counter"></param>
        /// <returns></returns>
        private IEnumerator MoveObjectToTile(PlayObject playObject, int delayIndex, CounterByReferance counter)
        {
            // The counter goes up before the delay, so callers wait through the stagger as well as
            // the fall.
            counter.counter++;

            // The bot tester skips delays and animation, and each object jumps straight to its
            // tile.
            if (BotTester.IsActive() == false)
            {
                yield return new WaitForSeconds(delayIndex * MoveDownSpeed);
            }

            // setup varibles
            var startTime = Time.time;
            var normalize = 0f;

            var fromPos = playObject.transform.localPosition;
            var toPos = playObject.CurrentTile.transform.localPosition - Vector3.forward;
            var distance = Vector3.Distance(fromPos, toPos);
            // Fall time grows with distance in tiles: duration is startSpeed times tilesDistance,
            // and startSpeed drops by 8% each frame, so longer falls speed up as they go.
            var tilesDistance = Vector3.Distance(fromPos, toPos) / Board.instance.GetTileSize();

            var startSpeed = MoveDownSpeed * 4;

            // animation
            while (normalize < 1 && distance > 0.01f && BotTester.IsActive() == false)
            {
                normalize = (Time.time - startTime) / (startSpeed * tilesDistance);

                startSpeed = startSpeed * 0.92f;

                normalize = normalize > 1 ? 1 : normalize;

                playObject.transform.localPosition = Vector3.Lerp(fromPos, toPos, normalize);

                yield return null;
            }
            if (BotTester.IsActive() == true)
            {
                playObject.transform.localPosition = toPos;
            }

            // on finish call 
            playObject.OnFinishFallDown();

            // decrease counter
            counter.counter--;
        }

        /// <summary>
        /// remove mission keys on the bottom of the board.
        /// </summary>
        /// <param name="counter"></param>
        /// <param name="removed"></param>
        private void RemoveMissionKeys(CounterByReferance counter, ref bool removed)
        {
            removed = false;

            // no mission keys ? return
            if (MissionKeys.Count == 0) { return; }

            // count
            counter.counter++;

            // on the bottom for removeal ?
            for (int i = 0; i < MissionKeys.Count; i++)
            {
                if (MissionKeys[i].CurrentTile.IsBottomSpot == true)
                {
                    // destroy with some delay between every key
                    MissionKeys[i].ActDestroy(counter, MoveDownSpeed * i, new List<Tile>(), false);
                    removed = true;
                }
            }

            // count
            counter.counter--;
        }

        /// <summary>
        /// spread the spreading tile randomly on free spots
        /// </summary>
        /// <param name="counter"></param>
        private void Spread(CounterByReferance counter)
        {
            // Spreading grows by one tile per move, but only when no spreading tile was hit this
            // move; a hit skips growth once and resets the flag.
            if (SpreadingTiles.Count == 0 || HitSpreading == true)
            {
                HitSpreading = false;
                // no spreading like this because of: hit this nearby or falling down
                return;
            }

            // list of all time tiles around  for all spreading tiles
            var allSpots = new List<Tile>();
            for (int i = 0; i < SpreadingTiles.Count; i++)
            {
                for (int n = 0; n < SpreadingTiles[i].Neighbors.Count; n++)
                {
                    allSpots = CombineTiles(allSpots, SpreadingTiles[i].Neighbors);
                }
            }

            for (int i = allSpots.Count - 1; i >= 0; i--)
            {
                if (allSpots[i].CanUseForSpreading() == false)
                {
                    allSpots.RemoveAt(i);
                }
            }
            if (allSpots.Count == 0) { return; }

            counter.counter++;

            // get a spreading on
            var chosen = allSpots[UnityEngine.Random.Range(0, allSpots.Count)];

            var normalTiles = new List<Tile>();
            // Empty tiles and tiles with normal objects are preferred; any valid spot is used only
            // when none of those exist.
            for (int i = allSpots.Count - 1; i >= 0; i--)
            {
                if (allSpots[i].GetMainObject() == null || allSpots[i].GetMainObject().MainType == PlayObject.PlayObjectType.Normal)
                {
                    normalTiles.Add(allSpots[i]);
                }
            }
            if (normalTiles.Count > 0)
            {
                // get a spreading on
                chosen = normalTiles[UnityEngine.Random.Range(0, normalTiles.Count)];
            }

            // create
            var chosenMainObj = chosen.GetMainObject();
            // An empty chosen tile first gets a spreading object created, so ChangeType below has
            // something to work on.
            if (chosenMainObj == null)
            {
                chosen.CreatePlayObject(true, PlayObject.PlayObjectType.Spreading);
                chosenMainObj = chosen.GetSpreading();
            }

            // assign
            if (chosenMainObj == null)
            {
                Debug.LogError(chosen.GetX() + " " + chosen.GetY() + " " + normalTiles.Count);
            }
            chosenMainObj.ChangeType(PlayObject.PlayObjectType.Spreading, counter, 0, chosenMainObj.SubType);

            // add it to spreading list, after it spreads it will be managed by the logic
            if (instance.SpreadingTiles.Contains(chosen) == false)
            {
                instance.SpreadingTiles.Add(chosen);
            }

            counter.counter--;
        }

        /// <summary>
        /// read level json and make it handy for the projcet
        /// </summary>
        private void ReadLevelJson()
        {
            // rules
            handleRulesJson(LevelJson["rules"].AsObject);

            // board and tiles types
            Board.instance.TileDatas = ConvertJsonToTileData(LevelJson["board"].AsObject);

            // objectives
            var objectives = GetObjectivesDataFromLevelJson(LevelJson["objs"].AsObject);
            LevelObjectives.instance.Init(objectives);
        }

        /// <summary>
        /// rules about the play, read from json of level (that came from levelbuilder)
        /// </summary>
        /// <param name="json"></param>
        private void handleRulesJson(JSONClass json)
        {
            // Level rules are read as strings and parsed, so a missing or non-numeric field throws
            // here and the level does not start.
            MaxColor = int.Parse(json["colors"].Value); // colors used in the level
            MaxMoves = int.Parse(json["moves"].Value); // moves of a player
            MovesUsed = 0;
            TargetScore = int.Parse(json["score"].Value); // minimum score to get
        }

        /// <summary>
        /// return a list of ObjectiveData to the level objective from a json of level
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static List<ObjectiveData> GetObjectivesDataFromLevelJson(JSONClass json)
        {
            var list = new List<ObjectiveData>();

            for (int i = 0; i < json.Count; i++)
            {
                var objData = new ObjectiveData();
                objData.IsOn = int.Parse(json[i]["IsOn"]) == 1 ? true : false;
                objData.ObjectiveType = (GameHandler.LevelObjective)int.Parse(json[i]["ObjectiveType"]);
                objData.mainType = (PlayObject.PlayObjectType)int.Parse(json[i]["mainType"]);
                objData.subType = (PlayObject.PlayObjectColor)int.Parse(json[i]["subType"]);
                objData.TotalCount = int.Parse(json[i]["TotalCount"]);
                objData.TotalTypes = int.Parse(json[i]["TotalTypes"]);

                list.Add(objData);
            }

            return list;
        }

        /// <summary>
        /// return a list of TileData from a json of level
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static List<TileData> ConvertJsonToTileData(JSONClass json)
        {
            var tiles = new List<TileData>();

            for (int i = 0; i < json.Count; i++)
            {
                var data = new TileData();
                data.X = int.Parse(json[i]["X"]);
                data.Y = int.Parse(json[i]["Y"]);
                var type = (PlayObject.PlayObjectType)int.Parse(json[i]["M"]);
                // Type Non marks a spot that is not part of the board; front types sit over the
                // tile, every other type is the tile's main object.
                data.Exist = type == PlayObject.PlayObjectType.Non ? false : true;
                if (type == PlayObject.PlayObjectType.FallBlock ||
                    type == PlayObject.PlayObjectType.StayBlock ||
                    type == PlayObject.PlayObjectType.TileCollectable)
                {
                    data.FrontPlayObject = type;
                }
                else
                {
                    data.MainPlayObject = type;
                }
                tiles.Add(data);
            }

            return tiles;
        }

        /// <summary>
        /// make a hint
        /// </summary>
        /// <param name="hintTiles"></param>
        /// <returns></returns>
        private IEnumerator ShowHint(List<Tile> hintTiles)
        {
            // to stop and count 
            int myIndex = ++hintCountIndex;

            // player didnt played for 7 seconds?
            yield return new WaitForSeconds(7);

            // still no action done?
            while (hintCountIndex == myIndex && CanClick == true && hintTiles[0].GetMainObject() != null)
            {
                // wait
                yield return new WaitForSeconds(3);

                // still no action done?
                if (hintCountIndex != myIndex || CanClick == false || hintTiles[0].GetMainObject() == null) { break; }

                // animation
                var startTime = Time.time;
                var normalize = 0f;
                var startScale = hintTiles[0].GetMainObject().transform.localScale;
                // One pulse takes 0.3 seconds: up to 110% scale for the first half and back for
                // the second; it runs twice, and the scale is then reset so a pulse cut short
                // leaves no lasting size.
                while (normalize < 1 && hintCountIndex == myIndex && CanClick == true)
                {
                    normalize = (Time.time - startTime) / 0.3f;
                    normalize = normalize > 1 ? 1 : normalize; // cant be over 1

                    // animation
                    if (normalize < 0.5f)
                    {
                        for (int i = 0; i < hintTiles.Count; i++)
                        {
                            var tran = hintTiles[i].GetMainObject().transform;
                            tran.localScale = Vector3.Lerp(startScale, startScale * 1.1f, normalize * 2f);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < hintTiles.Count; i++)
                        {
                            var tran = hintTiles[i].GetMainObject().transform;
                            tran.localScale = Vector3.Lerp(startScale * 1.1f, startScale, (normalize - 0.5f) * 2f);
                        }
                    }
                    yield return null;
                }

                // animation
                startTime = Time.time;
                normalize = 0f;
                while (normalize < 1 && hintCountIndex == myIndex && CanClick == true)
                {
                    normalize = (Time.time - startTime) / 0.3f;
                    normalize = normalize > 1 ? 1 : normalize; // cant be over 1

                    // animation
                    if (normalize < 0.5f)
                    {
                        for (int i = 0; i < hintTiles.Count; i++)
                        {
                            var tran = hintTiles[i].GetMainObject().transform;
                            tran.localScale = Vector3.Lerp(startScale, startScale * 1.1f, normalize * 2f);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < hintTiles.Count; i++)
                        {
                            var tran = hintTiles[i].GetMainObject().transform;
                            tran.localScale = Vector3.Lerp(startScale * 1.1f, startScale, (normalize - 0.5f) * 2f);
                        }
                    }
                    yield return null;
                }

                // fix scale
                for (int i = 0; i < hintTiles.Count; i++)
                {
                    if (hintTiles[i].GetMainObject() != null)
                        hintTiles[i].GetMainObject().transform.localScale = startScale;
                }
            }
        }

        /// <summary>
        /// shuffle
        /// </summary>
        /// <returns></returns>
        private IEnumerator Shuffle()
        {
            var myCollection = new List<Tile>();
            // Shuffle and hints scan a fixed 9 by 9 area, so the board must have at least 9
            // columns of 9 tiles.
            for (int i = 0; i < 9; i++)
            {
                for (int t = 0; t < 9; t++)
                {
                    var tile = Board.instance.BoardTiles[i][t];
                    if (tile.CanUseForShuffle() == false) { continue; }

                    myCollection.Add(tile);
                }
            }

            // With no more tiles than colors, a shuffle cannot reliably give a group, so the level
            // is lost.
            if (myCollection.Count > this.MaxColor)
            {
                // Up to 50 reshuffles are tried to get a playable board; if none gives a hint the
                // level is lost.
                int safety = 50;
                // keep loopy updatey as long as it should be a shuffle
                do
                {
                    // infinity safety
                    safety--;
                    if (safety < 0) { break; }

                    // random updates
                    for (int i = myCollection.Count - 1; i >= 0; i--)
                    {
                        // get random tile
                        var randomTile = myCollection[UnityEngine.Random.Range(0, myCollection.Count)];
                        // save object
                        var obj = randomTile.GetMainObject();

                        // swap objects
                        myCollection[i].GetMainObject().TileChanged(randomTile);
                        obj.TileChanged(myCollection[i]);
                    }
                } while (GetHint() == null);

                if (GetHint() != null)
                {
                    // did shuffle
                    CounterByReferance counter = new CounterByReferance();
                    for (int i = myCollection.Count - 1; i >= 0; i--)
                    {
                        // move play type to the right tile
                        StartCoroutine(MoveObjectToTile(myCollection[i].GetMainObject(), 0, counter));
                    }
                    // wait till shuffle end
                    while (counter.IsFinish() == false) { yield return null; }

                    // end flow
                    OnMoveFinish();
                }
                else
                {
                    OnGameLose();
                }
            }
            else
            {
                OnGameLose();
            }
        }

        /// <summary>
        /// get 1 hint
        /// </summary>
        /// <returns></returns>
        private List<Tile> GetHint()
        {
            var allTilesconnectedFromHints = new List<Tile>();
            var allUniqueHints = new List<List<Tile>>();

            // add a single hint for every boost
            var allBoosts = Board.instance.GetTilesAllBoosts();
            // Every boost counts as a hint alone, since a single boost can be tapped.
            for (int i = 0; i < allBoosts.Count; i++)
            {
                allUniqueHints.Add(new List<Tile>() { allBoosts[i] });
            }

            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    var tile = Board.instance.BoardTiles[x][y];

                    // no tile? skip
                    if (tile.IsExist() == false) { continue; }

                    // blocked ? skip
                    if (tile.IsBlocked()) { continue; }

                    var connectedTiles = GetConnectedTiles(tile);

                    // no tiles connected mean player cant click it
                    if (connectedTiles == null || connectedTiles.Count == 0
                        || (connectedTiles[0].GetMainObject().IsBoost() == false && connectedTiles.Count == 1))
                    {
                        continue;
                    }

                    // hint already was added? skip
                    if (allTilesconnectedFromHints.Contains(connectedTiles[0])) { continue; }

                    for (int i = 0; i < connectedTiles.Count; i++)
                    {
                        allTilesconnectedFromHints.Add(connectedTiles[i]);
                    }

                    // Add a hint
                    allUniqueHints.Add(connectedTiles);
                }
            }

            List<Tile> hint = null;
            if (allUniqueHints.Count > 0) { hint = allUniqueHints[UnityEngine.Random.Range(0, allUniqueHints.Count)]; }

            return hint;
        }
        
        /// <summary>
        /// get all hints
        /// </summary>
        /// <returns></returns>
        public List<List<Tile>> GetAllHints()
        {
            var allTilesconnectedFromHints = new List<Tile>();
            var allUniqueHints = new List<List<Tile>>();

            // add a single hint for every boost
            var allBoosts = Board.instance.GetTilesAllBoosts();
            for (int i = 0; i < allBoosts.Count; i++)
            {
                allUniqueHints.Add(new List<Tile>() { allBoosts[i] });
            }

            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    var tile = Board.instance.BoardTiles[x][y];

                    // no tile? skip
                    if (tile.IsExist() == false) { continue; }

                    // blocked ? skip
                    if (tile.IsBlocked()) { continue; }

                    var connectedTiles = GetConnectedTiles(tile);

                    // no tiles connected mean player cant click it
                    if (connectedTiles == null || connectedTiles.Count == 0
                        || (connectedTiles[0].GetMainObject().IsBoost() == false && connectedTiles.Count == 1))
                    {
                        continue;
                    }

                    // hint already was added? skip
                    if (allTilesconnectedFromHints.Contains(connectedTiles[0])) { continue; }

                    for (int i = 0; i < connectedTiles.Count; i++)
                    {
                        allTilesconnectedFromHints.Add(connectedTiles[i]);
                    }


                    // Add a hint
                    allUniqueHints.Add(connectedTiles);
                }
            }

            return allUniqueHints;
        }

        /// <summary>
        /// number of movex player has left.
        /// </summary>
        /// <returns></returns>
        private int GetMovesLeft() { return MaxMoves - MovesUsed; }

        /// <summary>
        /// update moves ui
        /// </summary>
        private void UpdateMovesUI()
        {
            MovesText.text = GetMovesLeft().ToString();
            // The label turns red at 5 moves left or fewer.
            MovesText.color = GetMovesLeft() <= 5 ? Color.red : Color.white;
        }

        /// <summary>
        /// call when score made and update ui for the score bar
        /// </summary>
        /// <param name="worldPosition">show pretty floatig text</param>
        /// <param name="scoreAmount">score amount to add</param>
        public void OnScoreMade(Vector3 worldPosition, int scoreAmount)
        {
            CreateAddScoreText(worldPosition, scoreAmount);

            var current = ScoreMade;
            ScoreMade += scoreAmount;

            // The bar is full at 150% of the target score; with a target of 1000, a score of 750
            // fills it halfway.
            ScoreBar.fillAmount = ScoreMade / (TargetScore * 1.5f);

            var allScores = GetStarsScore();
            for (int i = 0; i < StarsUI.Length; i++)
            {
                // A star animates only on the score change that crosses its threshold, so it
                // pulses once.
                if (allScores[i] >= current && ScoreMade > allScores[i])
                {
                    StartCoroutine(AnimateStars(StarsUI[i]));
                }
            }
        }

        /// <summary>
        /// get the amount of stars according to score made
        /// </summary>
        /// <returns></returns>
        public int GetStarsCount()
        {
            var stars = 0;
            var allStarsScore = GetStarsScore();

            for (int i = 0; i < allStarsScore.Length; i++)
            {
                if (allStarsScore[i] <= ScoreMade)
                {
                    stars++;
                }
            }

            return stars;
        }

        /// <summary>
        /// animate the stars scale
        /// </summary>
        /// <param name="tran"></param>
        /// <returns></returns>
        private IEnumerator AnimateStars(Transform tran)
        {
            var startScale = tran.localScale;
            var targetScale = startScale * 2;
            var startTime = Time.time;
            var normalizeTime = 0f;
            while (normalizeTime < 1)
            {
                normalizeTime = (Time.time - startTime) / 0.8f;

                if (normalizeTime < 0.5f)
                {
                    tran.localScale = Vector3.Lerp(startScale, targetScale, normalizeTime * 2f);
                }
                else
                {
                    tran.localScale = Vector3.Lerp(targetScale, startScale, (normalizeTime - 0.5f) * 2f);
                }
                yield return null;
            }
        }

        /// <summary>
        /// get an array of 3 ints to level progress bar
        /// </summary>
        /// <returns></returns>
        public int[] GetStarsScore() { return new int[] { (int)(TargetScore * 0.3f), (int)(TargetScore * 0.7f), (int)(TargetScore * 1.2f) }; }

        /// <summary>
        /// create a floating text
        /// </summary>
        /// <param name="position"></param>
        /// <param name="amount"></param>
        public void CreateAddScoreText(Vector3 position, int amount)
        {
            var scale = 0.1f;
            var obj = ReferanceHandler.Get(ReferanceHandler.instance.ScoreText);
            obj.SetActive(true);
            obj.transform.position = position + Vector3.forward;
            obj.transform.localScale = Vector3.one * scale;
            var text = obj.GetComponent<TextMesh>();
            text.GetComponent<Renderer>().sortingOrder = 100;
            mLastColorIndex++;
            // Score texts go through TextColor in turn, starting from the second entry on the
            // first call and wrapping to 0 at the end.
            mLastColorIndex = mLastColorIndex == ReferanceHandler.instance.TextColor.Length ? 0 : mLastColorIndex;
            text.color = ReferanceHandler.instance.TextColor[mLastColorIndex];
            text.text = "+" + amount.ToString();
            StartCoroutine(CreateAddScoreTextC(text));
        }

        /// <summary>
        /// animate the floating text
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private IEnumerator CreateAddScoreTextC(TextMesh text)
        {
            var startScale = text.transform.localScale;
            var targetScale = startScale * 2;
            var startTime = Time.time;
            var normalizeTime = 0f;

            var startColor = text.color;
            var endColor = startColor;
            endColor.a = 0;
            while (normalizeTime < 1)
            {
                normalizeTime = (Time.time - startTime) / 0.8f;

                text.transform.localScale = Vector3.Lerp(startScale, targetScale, normalizeTime);
                if (normalizeTime > 0.5f)
                {
                    text.color = Color.Lerp(startColor, endColor, (normalizeTime - 0.5f) * 2f);
                }
                yield return null;
            }

            text.gameObject.SetActive(false);
        }

        /// <summary>
        /// end game boosts
        /// </summary>
        /// <returns></returns>
        private IEnumerator GameEndBoosts()
        {
            // After a win, leftover moves are spent: boosts on the board go off first, and this
            // method runs again through OnMoveFinish until no moves are left and the win is saved.
            if (MovesUsed < MaxMoves)
            {
                // if player have any boosts on board
                var allBoosts = Board.instance.GetTilesAllBoosts();
                if (allBoosts.Count > 0)
                {
                    // continue game with tiles that has boosts
                    StartCoroutine(StartLogic(allBoosts, true));
                }
                else
                {
                    yield return new WaitForSeconds(MoveDownSpeed * 10);

                    // remaining moves
                    var remainigMoves = MaxMoves - MovesUsed;

                    // random explosions before win
                    var allColorTiles = Board.instance.GetTilesAllColors();
                    var allChanged = new List<Tile>();
                    // Each remaining move turns a random normal tile into a missile worth 250
                    // points, and each tile is picked only once.
                    for (int i = 0; i < remainigMoves; i++)
                    {
                        // no objects on board!
                        if (allColorTiles.Count == 0) { break; }

                        // wait
                        yield return new WaitForSeconds(MoveDownSpeed);

                        // random tile selection
                        var randomTile = allColorTiles[UnityEngine.Random.Range(0, allColorTiles.Count)];
                        var mainObj = randomTile.GetMainObject();
                        if (mainObj != null)
                        {
                            // change type
                            mainObj.ChangeType(GetVerticalHorizontal(), new CounterByReferance(), 0, PlayObject.PlayObjectColor.Non);
                            // count moves
                            MovesUsed += 1;
                            UpdateMovesUI();

                            // will destroy after so save reference
                            allChanged.Add(randomTile);

                            // when animation finish add points
                            mainObj.OnChangeAnimFinish += () => OnScoreMade(mainObj.transform.position, 250);
                        }

                        allColorTiles.Remove(randomTile);
                    }

                    // wait
                    yield return new WaitForSeconds(MoveDownSpeed * 0 + 1);

                    // destroy tiles
                    StartCoroutine(StartLogic(allChanged, true));
                }
            }
            else
            {
                OnGameWin();
            }
        }

        /// <summary>
        /// called from tiles when free or not
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="free"></param>
        public void OnTileFree(Tile tile, bool free)
        {
            if (free == true)
            {
                if (FreeTiles.Contains(tile) == false)
                {
                    FreeTiles.Add(tile);
                }
            }
            else
            {
                if (FreeTiles.Contains(tile))
                {
                    FreeTiles.Remove(tile);
                }
            }
        }

        /// <summary>
        /// combin 2 lists to 1 copy of lists
        /// </summary>
        /// <param name="lista"></param>
        /// <param name="listb"></param>
        /// <returns></returns>
        public static List<Tile> CombineTiles(List<Tile> lista, List<Tile> listb)
        {
            List<Tile> copy = new List<Tile>();
            for (int i = 0; i < listb.Count; i++)
            {
                if (lista.Contains(listb[i]) == false && copy.Contains(listb[i]) == false)
                {
                    copy.Add(listb[i]);
                }
            }
            // Adds to lista in place and returns it, so callers that reassign the result keep the
            // same list.
            for (int i = 0; i < copy.Count; i++) { lista.Add(copy[i]); }
            return lista;
        }

        /// <summary>
        /// button back to the editor
        /// </summary>
        public void BackToEditor()
        {
            SceneManager.LoadScene("BloackBlastLevelBuilder");
        }
    }
}
