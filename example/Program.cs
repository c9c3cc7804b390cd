using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BubbleShooter;

namespace BlockBlast
{
    /// <summary>
    /// the host: loads the scene, runs its frames, turns typed input into taps and button presses and prints the screen
    /// </summary>
    public class Program
    {
        /// <summary>
        /// args: a level file, and --bot to let the bot tester play it
        /// </summary>
        public static void Main(string[] args)
        {
            var bot = Array.IndexOf(args, "--bot") >= 0;
            if (bot == true)
            {
                new GameObject("BotTester").AddComponent<BotTester>();
            }
            GameScene.Load(File.ReadAllText(args[0]), int.Parse(Path.GetFileNameWithoutExtension(args[0])));

            if (bot == true)
            {
                World.RunUntil(() => BotTester.instance.Finished, 3600);
                Print();
                return;
            }

            // the objectives panel first, then the board once it takes taps
            World.Run(0.1f);
            Print();
            Settle();
            Print();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int x, y;
                float seconds;
                if (words.Length == 0)
                {
                    continue;
                }
                else if (words[0] == "hammer")
                {
                    BoostsHandler.instance.SelectHammer();
                }
                else if ((words[0] == "playon" || words[0] == "giveup") && PanelController.instance.CurrentlyIn != NoMovesPanel.instnace.Panel)
                {
                    // its buttons are there only while it is open
                    Console.WriteLine("the no-moves panel is not open");
                    continue;
                }
                else if (words[0] == "playon")
                {
                    NoMovesPanel.instnace.PlayOn();
                }
                else if (words[0] == "giveup")
                {
                    NoMovesPanel.instnace.GiveUp();
                }
                else if (words[0] == "editor")
                {
                    GameHandler.instance.BackToEditor();
                    Console.WriteLine("scene asked for: " + SceneManager.LoadedScene);
                }
                else if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], out seconds))
                {
                    World.Run(seconds);
                }
                else if (words.Length > 1 && int.TryParse(words[0], out x) && int.TryParse(words[1], out y) && Board.GetTile(x, y, true) != null)
                {
                    // a tap is a mouse down and up on the tile
                    Board.GetTile(x, y, true).gameObject.SendMessage("OnMouseDown");
                    Board.GetTile(x, y, true).gameObject.SendMessage("OnMouseUp");
                }
                else
                {
                    Console.WriteLine("input: X Y | hammer | playon | giveup | editor | wait S");
                    continue;
                }
                Settle();
                Print();
            }
        }

        /// <summary>
        /// run frames until the board takes taps again, or a panel waits for a button
        /// </summary>
        private static void Settle()
        {
            World.RunUntil(() =>
            {
                var panel = PanelController.instance.CurrentlyIn;
                return (GameHandler.instance.CanClick == true && panel == null) || panel == NoMovesPanel.instnace.Panel || panel == GameOverPanel.instnace.Panel;
            }, 120);
        }

        /// <summary>
        /// print moves, score and stars, the board one character a tile, and the open panel
        /// </summary>
        private static void Print()
        {
            var game = GameHandler.instance;
            var screen = new StringBuilder();
            screen.AppendLine("Level " + GameHandler.LevelNumber + "   Moves " + game.MovesText.text + "   Score " + game.ScoreMade + " / " + game.TargetScore
                + " (bar " + (int)(game.ScoreBar.fillAmount * 100) + "%)   Stars " + game.GetStarsCount());
            for (int y = 8; y >= 0; y--)
            {
                screen.Append(y + " ");
                for (int x = 0; x < 9; x++)
                {
                    screen.Append(TileChar(Board.instance.BoardTiles[x][y]));
                }
                screen.AppendLine();
            }
            screen.AppendLine("  012345678");
            var panel = PanelController.instance.CurrentlyIn;
            if (panel != null)
            {
                screen.AppendLine("[ " + panel.GetComponent<Text>().text.Replace("\n", " | ") + " ]");
            }
            Console.Write(screen.ToString());
        }

        /// <summary>
        /// one character for a tile: hole ' ', empty '_', colours R G B Y P O (lower case under jelly),
        /// rockets | -, bomb *, colour switch %, colour destroy @, key K, spreading ~, ice #, box =, + grown (a hint's pulse)
        /// </summary>
        private static char TileChar(Tile tile)
        {
            var main = tile.GetMainObject();
            var front = tile.FrontObject;
            if (tile.IsExist() == false)
            {
                return ' ';
            }
            if (front != null && front.MainType != PlayObject.PlayObjectType.TileCollectable)
            {
                return front.MainType == PlayObject.PlayObjectType.StayBlock ? '#' : '=';
            }
            if (main != null && main.transform.localScale.x > Board.instance.GetTileSize() * 1.01f)
            {
                return '+';
            }
            var c = main == null ? '_' : main.MainType == PlayObject.PlayObjectType.Normal ? "_RGBYPO"[(int)main.SubType] : " ?|-*%@K~"[(int)main.MainType];
            return front != null ? char.ToLower(c) : c;
        }
    }
}
