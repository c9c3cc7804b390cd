/*
 * Builds the game scene in code for one level. It parses the level text into GameHandler's static
 * fields, makes the prefab objects for play objects, tiles and score text, then adds the logic,
 * board, objectives, panel, boost, reference, audio and panel components to a single "Game" object
 * and fills in their references. The components shown here set their singleton in Awake, so the
 * other classes reach each other through those instance fields.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

namespace BlockBlast
{
    /// <summary>
    /// the start: creates the objects of the game scene and wires them as the unity scene would
    /// </summary>
    public static class GameScene
    {
        /// <summary>
        /// build the scene for a level
        /// </summary>
        /// <param name="levelJson">text of a level file</param>
        /// <param name="levelNumber"></param>
        public static void Load(string levelJson, int levelNumber)
        {
            // Set before any component exists, so they are ready whenever GameHandler reads them.
            GameHandler.LevelJson = JSON.Parse(levelJson).AsObject;
            GameHandler.LevelNumber = levelNumber;

            // prefabs, with blank placeholder sprites
            var playObjectPrefab = new GameObject("PlayObject");
            var sprite = playObjectPrefab.AddComponent<SpriteRenderer>();
            sprite.sprite = new Sprite();
            // PlayObject.Init colours MainSpriteA, so the prefab must have its renderer wired
            // here.
            playObjectPrefab.AddComponent<PlayObject>().MainSpriteA = sprite;
            var tilePrefab = new GameObject("Tile");
            tilePrefab.AddComponent<Tile>();
            var scoreText = new GameObject("ScoreText");
            scoreText.AddComponent<TextMesh>();
            scoreText.AddComponent<Renderer>();
            // Kept inactive so the template itself never shows in the scene.
            scoreText.SetActive(false);

            // the scene object that holds the logic
            var scene = new GameObject("Game");
            var game = scene.AddComponent<GameHandler>();
            game.PlayObjectPrefab = playObjectPrefab;
            game.MovesText = new GameObject("MovesText").AddComponent<Text>();
            game.ScoreBar = new GameObject("ScoreBar").AddComponent<Image>();
            game.ScoreBar.fillAmount = 0;
            game.StarsUI = new Transform[] { new GameObject("Star1").transform, new GameObject("Star2").transform, new GameObject("Star3").transform };

            // Board.Create later parents the tiles under BoardParent and instantiates TilePrefab
            // once for each tile data.
            var board = scene.AddComponent<Board>();
            board.BoardParent = new GameObject("Board").transform;
            board.TilePrefab = tilePrefab;

            scene.AddComponent<LevelObjectives>();
            scene.AddComponent<PanelController>();
            scene.AddComponent<BoostsHandler>();

            var referances = scene.AddComponent<ReferanceHandler>();
            referances.HorizontalRocketEffect = Effect("HorizontalRocketEffect");
            referances.VerticalRocketEffect = Effect("VerticalRocketEffect");
            referances.ScoreText = scoreText;
            referances.TextColor = new Color[] { Color.yellow, Color.green, Color.white };

            var audio = scene.AddComponent<Audio>();
            audio.Source = scene.AddComponent<AudioSource>();
            // Audio.playSound looks clips up by name, so these names must match the ones
            // PlayObject.ActDestroy plays.
            audio.Clips = new AudioClip[] { new AudioClip { name = "BlockBlast-Rocket" }, new AudioClip { name = "BlockBlast-Bomb" } };

            // panels
            scene.AddComponent<UIStartObjectivesPanel>().Panel = Panel("ObjectivesPanel");
            game.BeforeBoostsMessagePanel = scene.AddComponent<BeforeBoostsMessage>();
            game.BeforeBoostsMessagePanel.Panel = Panel("BeforeBoostsMessage");
            // Program compares PanelController.CurrentlyIn with these Panel roots to decide when
            // Settle stops and when playon and giveup are accepted.
            scene.AddComponent<BubbleShooter.NoMovesPanel>().Panel = Panel("NoMovesPanel");
            scene.AddComponent<BubbleShooter.GameOverPanel>().Panel = Panel("GameOverPanel");
        }

        /// <summary>
        /// an inactive effect prefab
        /// </summary>
        private static GameObject Effect(string name)
        {
            var effect = new GameObject(name);
            effect.SetActive(false);
            return effect;
        }

        /// <summary>
        /// a closed panel root with the text it shows
        /// </summary>
        private static GameObject Panel(string name)
        {
            // Built through Effect so it starts closed. Its Text holds the message that
            // Program.Print shows.
            var panel = Effect(name);
            panel.AddComponent<Text>();
            return panel;
        }
    }
}
