using System.Linq;
using System.Text;
using UnityEngine;
using BubbleShooter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlockBlast.Tests
{
    /// <summary>
    /// loads a level through GameScene and plays it as the example does
    /// </summary>
    public static class Play
    {
        /// <summary>
        /// cell characters: '.' hole, R G B Y P O a colour, | - * % @ K ~ a boost, key or spreading (the others
        /// of PlayObjectType by the level file's number: = box, # ice, j jelly, each over a random colour)
        /// </summary>
        const string Cells = ".o|-*%@K~=#j";

        /// <summary>
        /// rows of a board with no two neighbours of one colour but a pair at the top right, with cells changed as "X Y c"
        /// </summary>
        public static string[] Rows(params string[] cells)
        {
            var rows = new char[9][];
            for (int y = 0; y < 9; y++)
            {
                rows[8 - y] = (y % 2 == 0 ? "RGBYRGBYR" : "BYRGBYRGB").ToCharArray();
            }
            rows[0][8] = 'Y';
            foreach (var cell in cells)
            {
                var c = cell.Split(' ');
                rows[8 - int.Parse(c[1])][int.Parse(c[0])] = c[2][0];
            }
            return rows.Select(r => new string(r)).ToArray();
        }

        /// <summary>
        /// a level file: rows from the top (y 8) down, objectives as "ObjectiveType mainType subType TotalCount" each
        /// </summary>
        public static string Level(string[] rows, int moves, int score, params string[] objectives)
        {
            var json = new StringBuilder("{\"rules\":{\"colors\":\"4\",\"moves\":\"" + moves + "\",\"score\":\"" + score + "\"},\"board\":{");
            for (int i = 0; i < 81; i++)
            {
                var c = rows[8 - i % 9][i / 9];
                var m = "RGBYPO".Contains(c) ? 1 : Cells.IndexOf(c);
                json.Append((i > 0 ? "," : "") + "\"" + i + "\":{\"X\":\"" + i / 9 + "\",\"Y\":\"" + i % 9 + "\",\"M\":\"" + m + "\"}");
            }
            json.Append("},\"objs\":{");
            for (int i = 0; i < objectives.Length; i++)
            {
                var o = objectives[i].Split(' ');
                json.Append((i > 0 ? "," : "") + "\"" + i + "\":{\"IsOn\":\"1\",\"ObjectiveType\":\"" + o[0] + "\",\"mainType\":\"" + o[1]
                    + "\",\"subType\":\"" + o[2] + "\",\"TotalCount\":\"" + o[3] + "\",\"TotalTypes\":\"1\"}");
            }
            return json + "}}";
        }

        /// <summary>
        /// a fresh world with the level loaded, its colours set as the rows say, and the board taking taps
        /// </summary>
        public static GameHandler Load(string[] rows, int moves = 25, int score = 100000, params string[] objectives)
        {
            Start(Level(rows, moves, score, objectives), 1);
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    var color = "RGBYPO".IndexOf(rows[8 - y][x]);
                    if (color >= 0)
                    {
                        Board.GetTile(x, y, true).GetMainObject().Init(PlayObject.PlayObjectType.Normal, (PlayObject.PlayObjectColor)(color + 1));
                    }
                }
            }
            Settle();
            return GameHandler.instance;
        }

        /// <summary>
        /// a fresh world with a level file's text loaded and its first frame run
        /// </summary>
        public static void Start(string level, int number, bool bot = false)
        {
            World.Reset();
            PlayerPrefs.DeleteAll();
            Random.InitState(7);
            if (bot == true)
            {
                new GameObject("BotTester").AddComponent<BotTester>();
            }
            GameScene.Load(level, number);
            World.Step();
        }

        /// <summary>
        /// a tap as the example sends it
        /// </summary>
        public static void Tap(int x, int y)
        {
            Board.GetTile(x, y, true).gameObject.SendMessage("OnMouseDown");
            Board.GetTile(x, y, true).gameObject.SendMessage("OnMouseUp");
            Settle();
        }

        /// <summary>
        /// run until the board takes taps again or a panel waits for a button
        /// </summary>
        public static void Settle()
        {
            Assert.True(World.RunUntil(() =>
            {
                var panel = PanelController.instance.CurrentlyIn;
                return (GameHandler.instance.CanClick == true && panel == null) || panel == NoMovesPanel.instnace.Panel || panel == GameOverPanel.instnace.Panel;
            }, 120));
        }

        /// <summary>
        /// the main object of a tile
        /// </summary>
        public static PlayObject At(int x, int y)
        {
            return Board.GetTile(x, y, false).GetMainObject();
        }

        /// <summary>
        /// put a type and colour on a tile's main object
        /// </summary>
        public static void Set(int x, int y, PlayObject.PlayObjectType type, PlayObject.PlayObjectColor color = PlayObject.PlayObjectColor.Non)
        {
            At(x, y).Init(type, color);
        }

        /// <summary>
        /// the open panel's text
        /// </summary>
        public static string PanelText()
        {
            return PanelController.instance.CurrentlyIn.GetComponent<UnityEngine.UI.Text>().text;
        }

        /// <summary>
        /// count of existing tiles whose main object is of a type
        /// </summary>
        public static int Count(PlayObject.PlayObjectType type)
        {
            return Board.instance.BoardTiles.SelectMany(c => c).Count(t => t.GetMainObject() != null && t.GetMainObject().MainType == type);
        }
    }
}
