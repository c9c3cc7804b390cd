using System.Linq;
using Xunit;

namespace BlockBlast.Tests
{
    /// <summary>
    /// a move: select a group, blast it, fall and refill, score
    /// </summary>
    public class MoveTests
    {
        /// <summary>
        /// a tapped group of one colour goes, uses a move, scores 20 each, the column falls and the board is full again
        /// </summary>
        [Fact]
        public void TappedGroupBlastsFallsAndRefills()
        {
            var game = Play.Load(Play.Rows("0 0 R", "1 0 R", "2 0 G"));
            var group = new[] { Play.At(0, 0), Play.At(1, 0) };
            var above = Play.At(0, 1);
            var diagonal = Play.At(2, 1);
            Play.Tap(0, 0);
            Assert.All(group, o => Assert.True(o == null));
            Assert.Same(above, Play.At(0, 0));
            Assert.Same(diagonal, Play.At(2, 1));
            Assert.Equal("24", game.MovesText.text);
            Assert.Equal(40, game.ScoreMade);
            Assert.Equal(40 / (game.TargetScore * 1.5f), game.ScoreBar.fillAmount);
            Assert.All(Board.instance.BoardTiles.SelectMany(c => c), t => Assert.True(t.GetMainObject() != null));
        }

        /// <summary>
        /// a lone object shakes and uses no move
        /// </summary>
        [Fact]
        public void LoneObjectUsesNoMove()
        {
            var game = Play.Load(Play.Rows());
            var lone = Play.At(3, 3);
            var position = lone.transform.localPosition;
            Play.Tap(3, 3);
            UnityEngine.World.Step();
            Assert.NotEqual(position, lone.transform.localPosition);
            Play.Settle();
            Assert.Equal(0, game.MovesUsed);
            Assert.Equal(0, game.ScoreMade);
            Assert.Same(lone, Play.At(3, 3));
        }

        /// <summary>
        /// objects fall past a hole, and the column refills from its creation spot
        /// </summary>
        [Fact]
        public void ColumnFallsPastAHoleAndRefillsFromTheTop()
        {
            Play.Load(Play.Rows("4 1 .", "5 0 R"));
            var column = Enumerable.Range(2, 7).Select(y => Play.At(4, y)).ToList();
            Play.Tap(4, 0);
            Assert.Equal(column.Take(6), Enumerable.Range(0, 8).Where(y => y != 1).Take(6).Select(y => Play.At(4, y)));
            Assert.DoesNotContain(Play.At(4, 8), column);
            Assert.True(Play.At(4, 8) != null);
        }
    }
}
