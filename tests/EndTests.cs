using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using BubbleShooter;
using Xunit;

namespace BlockBlast.Tests
{
    /// <summary>
    /// objectives and the end of a level
    /// </summary>
    public class EndTests
    {
        /// <summary>
        /// the purple pair at the bottom left, an objective to collect two purples
        /// </summary>
        static GameHandler Load(int moves, int score)
        {
            return Play.Load(Play.Rows("0 0 P", "1 0 P"), moves, score, "1 1 5 2");
        }

        /// <summary>
        /// out of moves after the one move there is
        /// </summary>
        static GameHandler OutOfMoves()
        {
            var game = Load(1, 100000);
            Play.Tap(0, 0);
            Assert.Same(NoMovesPanel.instnace.Panel, PanelController.instance.CurrentlyIn);
            return game;
        }

        /// <summary>
        /// objectives and score reached: the moves left turn into rockets, then the level is won and saved;
        /// level 3 won for the first time unlocks a board
        /// </summary>
        [Fact]
        public void WinSpendsTheMovesLeftAndSaves()
        {
            var game = Load(5, 40);
            GameHandler.LevelNumber = 3;
            Play.Tap(0, 0);
            Assert.Same(GameOverPanel.instnace.Panel, PanelController.instance.CurrentlyIn);
            Assert.Equal("You won!\nStars: 3\nScore: " + game.ScoreMade + "\nNew board unlocked!", Play.PanelText());
            Assert.Equal(5, game.MovesUsed);
            Assert.True(game.ScoreMade >= 40 + 4 * 250);
            Assert.Equal(3, PlayerPrefs.GetInt("mlc"));
            Assert.Equal(3, PlayerPrefs.GetInt("lsta3"));
            Assert.Equal(game.ScoreMade, PlayerPrefs.GetInt("lsco3"));
        }

        /// <summary>
        /// after a win every boost left on the board goes off, the first one too, before the moves left turn into rockets
        /// </summary>
        [Fact]
        public void BoostsLeftGoOffAfterAWin()
        {
            var game = Play.Load(Play.Rows("7 8 P", "8 8 P", "0 0 -", "4 4 -"), 2, 40, "1 1 5 2");
            var inFirstRow = Play.At(6, 0);
            Board.GetTile(7, 8, true).gameObject.SendMessage("OnMouseDown");
            Board.GetTile(7, 8, true).gameObject.SendMessage("OnMouseUp");
            Assert.True(World.RunUntil(() => game.MovesUsed == 2, 120));
            Assert.True(inFirstRow == null);
        }

        /// <summary>
        /// objectives reached below the target score is no win
        /// </summary>
        [Fact]
        public void NoWinBelowTheTargetScore()
        {
            var game = Load(5, 100000);
            Play.Tap(0, 0);
            Assert.Equal(2, LevelObjectives.instance.Collected[0]);
            Assert.Null(PanelController.instance.CurrentlyIn);
            Assert.True(game.CanClick);
        }

        /// <summary>
        /// play on gives five moves and play goes on
        /// </summary>
        [Fact]
        public void PlayOnGivesFiveMoves()
        {
            var game = OutOfMoves();
            NoMovesPanel.instnace.PlayOn();
            Play.Settle();
            Assert.Equal("5", game.MovesText.text);
            Assert.Null(PanelController.instance.CurrentlyIn);
            Assert.True(game.CanClick);
        }

        /// <summary>
        /// give up loses the level
        /// </summary>
        [Fact]
        public void GiveUpLoses()
        {
            OutOfMoves();
            NoMovesPanel.instnace.GiveUp();
            Assert.StartsWith("You lost", Play.PanelText());
        }

        /// <summary>
        /// a group pulses as a hint ten seconds after the move (the first at 0.1 s) without a tap
        /// </summary>
        [Fact]
        public void HintPulsesAGroup()
        {
            Play.Load(Play.Rows());
            var pair = new[] { Play.At(7, 8), Play.At(8, 8) };
            var scale = pair[0].transform.localScale.x;
            Assert.False(World.RunUntil(() => pair[0].transform.localScale.x > scale, 10f - Time.time));
            Assert.True(World.RunUntil(() => pair.All(o => o.transform.localScale.x > scale), 0.5f));
        }

        /// <summary>
        /// a board with no group is shuffled until it has one; with no more objects than colours the level is lost
        /// </summary>
        [Fact]
        public void BoardWithNoGroupIsShuffled()
        {
            Play.Load(Play.Rows("8 8 R"));
            Assert.NotEmpty(GameHandler.instance.GetAllHints());

            Play.Load(new[] { "R.G.B....", ".........", ".........", ".........", ".........", ".........", ".........", ".........", "........." });
            Assert.StartsWith("You lost", Play.PanelText());
        }

        /// <summary>
        /// the editor button asks for the level builder scene
        /// </summary>
        [Fact]
        public void EditorButtonLoadsTheLevelBuilder()
        {
            Load(5, 100);
            GameHandler.instance.BackToEditor();
            Assert.Equal("BloackBlastLevelBuilder", SceneManager.LoadedScene);
        }

        /// <summary>
        /// an objective counts only its type and colour
        /// </summary>
        [Fact]
        public void ObjectiveCountsOnlyItsTypeAndColour()
        {
            Play.Load(Play.Rows(), 25, 100, "1 1 1 5", "3 10 0 5");
            LevelObjectives.instance.OnObjectDestroyed(PlayObject.PlayObjectType.Normal, PlayObject.PlayObjectColor.Red);
            LevelObjectives.instance.OnObjectDestroyed(PlayObject.PlayObjectType.Normal, PlayObject.PlayObjectColor.Blue);
            LevelObjectives.instance.OnObjectDestroyed(PlayObject.PlayObjectType.StayBlock, PlayObject.PlayObjectColor.Non);
            LevelObjectives.instance.OnObjectDestroyed(PlayObject.PlayObjectType.FallBlock, PlayObject.PlayObjectColor.Non);
            Assert.Equal(new[] { 1, 1 }, LevelObjectives.instance.Collected);
        }
    }
}
