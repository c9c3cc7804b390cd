using Xunit;
using Type = BlockBlast.PlayObject.PlayObjectType;

namespace BlockBlast.Tests
{
    /// <summary>
    /// ice, boxes, jelly, spreading and keys, each met by a tap on the group R R at the bottom left
    /// </summary>
    public class BlockerTests
    {
        /// <summary>
        /// the group of every test, with cells changed as "X Y c"
        /// </summary>
        static string[] Rows(params string[] cells)
        {
            return Play.Rows(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(new[] { "0 0 R", "1 0 R", "2 0 G" }, cells)));
        }

        /// <summary>
        /// ice next to a blasted group breaks and leaves its object where it was
        /// </summary>
        [Fact]
        public void IceNextToAGroupBreaks()
        {
            Play.Load(Rows("2 0 #"));
            Play.Set(2, 0, Type.Normal, PlayObject.PlayObjectColor.Blue);
            var iced = Play.At(2, 0);
            Assert.True(Board.GetTile(2, 0, true).IsBlocked());
            Play.Tap(0, 0);
            Assert.Null(Board.GetTile(2, 0, true).FrontObject);
            Assert.Same(iced, Play.At(2, 0));
        }

        /// <summary>
        /// an iced object does not fall and nothing falls past it
        /// </summary>
        [Fact]
        public void NothingFallsPastIce()
        {
            Play.Load(Rows("0 2 #"));
            var iced = Play.At(0, 2);
            Play.Tap(0, 0);
            Assert.Same(iced, Play.At(0, 2));
            Assert.True(Play.At(0, 1) == null);
            Assert.Equal(Type.StayBlock, Board.GetTile(0, 2, true).FrontObject.MainType);
        }

        /// <summary>
        /// a box falls with its object
        /// </summary>
        [Fact]
        public void BoxFallsWithItsObject()
        {
            Play.Load(Rows("0 2 ="));
            var boxed = Play.At(0, 2);
            Play.Tap(0, 0);
            Assert.Same(boxed, Play.At(0, 1));
            Assert.Equal(Type.FallBlock, Board.GetTile(0, 1, true).FrontObject.MainType);
            Assert.Null(Board.GetTile(0, 2, true).FrontObject);
        }

        /// <summary>
        /// jelly is collected with the object on it
        /// </summary>
        [Fact]
        public void JellyGoesWithItsObject()
        {
            Play.Load(Rows("0 0 j"), 25, 100000, "2 11 0 5");
            Play.Set(0, 0, Type.Normal, PlayObject.PlayObjectColor.Red);
            Play.Tap(0, 0);
            Assert.Null(Board.GetTile(0, 0, true).FrontObject);
            Assert.Equal(1, LevelObjectives.instance.Collected[0]);
        }

        /// <summary>
        /// spreading next to the group goes and does not grow; far from a hit it grows by one
        /// </summary>
        [Fact]
        public void SpreadingGoesWhenHitAndGrowsWhenNot()
        {
            var game = Play.Load(Rows("2 0 ~"));
            Play.Tap(0, 0);
            Assert.Equal(0, Play.Count(Type.Spreading));
            Assert.Empty(game.SpreadingTiles);

            game = Play.Load(Rows("2 0 ~", "8 0 ~"));
            Play.Tap(0, 0);
            Assert.Equal(1, Play.Count(Type.Spreading));

            game = Play.Load(Rows("8 0 ~"));
            Play.Tap(0, 0);
            Assert.Equal(2, Play.Count(Type.Spreading));
            Assert.Equal(2, game.SpreadingTiles.Count);
        }

        /// <summary>
        /// a key that falls onto the bottom leaves, counts, and a new one comes while more are needed
        /// </summary>
        [Fact]
        public void KeyBroughtDownCounts()
        {
            var game = Play.Load(Rows("0 1 K"), 25, 100000, "0 7 0 2");
            var key = Play.At(0, 1);
            Assert.Equal(Type.MissionKey, key.MainType);
            Play.Tap(0, 0);
            Assert.True(key == null);
            Assert.Equal(1, LevelObjectives.instance.Collected[0]);
            Assert.Single(game.MissionKeys);
            Assert.Equal(1, Play.Count(Type.MissionKey));
        }

        /// <summary>
        /// a key is not destroyed by a boost, and without a bring down objective a key spot gets a normal object
        /// </summary>
        [Fact]
        public void KeyOutlivesABoost()
        {
            Play.Load(Rows("4 6 K"), 25, 100000, "0 7 0 2");
            var key = Play.At(4, 6);
            Play.Set(2, 6, Type.Horizontal);
            Play.Tap(2, 6);
            Assert.Same(key, Play.At(4, 6));

            Play.Load(Rows("4 6 K"));
            Assert.Equal(Type.Normal, Play.At(4, 6).MainType);
        }
    }
}
