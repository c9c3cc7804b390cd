using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Type = BlockBlast.PlayObject.PlayObjectType;

namespace BlockBlast.Tests
{
    /// <summary>
    /// boosts: made from big groups, fired alone, chained and combined
    /// </summary>
    public class BoostTests
    {
        /// <summary>
        /// the spots whose object of before is gone
        /// </summary>
        static List<string> Destroyed(Dictionary<PlayObject, string> before)
        {
            return before.Where(o => o.Key == null).Select(o => o.Value).OrderBy(s => s).ToList();
        }

        /// <summary>
        /// every object on the board by its spot "X Y"
        /// </summary>
        static Dictionary<PlayObject, string> Objects()
        {
            return Board.instance.BoardTiles.SelectMany(c => c).ToDictionary(t => t.GetMainObject(), t => t.GetX() + " " + t.GetY());
        }

        /// <summary>
        /// the spots of a square
        /// </summary>
        static List<string> Square(int x0, int y0, int x1, int y1)
        {
            return Enumerable.Range(x0, x1 - x0 + 1).SelectMany(x => Enumerable.Range(y0, y1 - y0 + 1).Select(y => x + " " + y)).OrderBy(s => s).ToList();
        }

        /// <summary>
        /// a group leaves on the tapped tile the boost its size makes
        /// </summary>
        [Theory]
        [InlineData(4, "Normal")]
        [InlineData(5, "Vertical Horizontal")]
        [InlineData(7, "Bomb")]
        [InlineData(9, "ColorSwitch")]
        [InlineData(11, "ColorDestroy")]
        public void GroupSizeMakesItsBoost(int size, string types)
        {
            var game = Play.Load(Play.Rows(Enumerable.Range(0, size).Select(i => i % 9 + " " + i / 9 + " P").ToArray()));
            Play.Tap(0, 0);
            Assert.Contains(Play.At(0, 0).MainType.ToString(), types.Split(' '));
            Assert.Equal((size < 5 ? size : size - 1) * 20, game.ScoreMade);
        }

        /// <summary>
        /// a tapped boost fires alone over its area, with its sound
        /// </summary>
        [Theory]
        [InlineData(Type.Vertical)]
        [InlineData(Type.Horizontal)]
        [InlineData(Type.Bomb)]
        public void LoneBoostFiresOverItsArea(Type type)
        {
            var game = Play.Load(Play.Rows());
            Play.Set(4, 4, type);
            var before = Objects();
            Play.Tap(4, 4);
            var area = type == Type.Vertical ? Square(4, 0, 4, 8) : type == Type.Horizontal ? Square(0, 4, 8, 4) : Square(3, 3, 5, 5);
            Assert.Equal(area, Destroyed(before));
            Assert.Equal(1, game.MovesUsed);
            Assert.Equal(type == Type.Bomb ? "BlockBlast-Bomb" : "BlockBlast-Rocket", Audio.instance.Source.Played.Single().name);
        }

        /// <summary>
        /// a colour destroy takes every object of one colour, a colour switch recolours them
        /// </summary>
        [Theory]
        [InlineData(Type.ColorDestroy)]
        [InlineData(Type.ColorSwitch)]
        public void ColourBoostTakesOneColour(Type type)
        {
            Play.Load(Play.Rows());
            Play.Set(4, 4, type);
            var before = Objects();
            var colours = before.Keys.ToDictionary(o => o, o => o.SubType);
            Play.Tap(4, 4);
            var taken = colours.Where(c => c.Key == null || c.Key.SubType != c.Value).Select(c => c.Value).Where(c => c != PlayObject.PlayObjectColor.Non).Distinct().Single();
            var spots = before.Where(o => colours[o.Key] == taken).Select(o => o.Value);
            Assert.Equal(type == Type.ColorDestroy ? spots.Append("4 4").OrderBy(s => s) : new[] { "4 4" }, Destroyed(before));
            Assert.All(colours.Where(c => c.Key != null), c => Assert.NotEqual(taken, c.Key.SubType));
        }

        /// <summary>
        /// a bomb caught in a rocket's column fires too
        /// </summary>
        [Fact]
        public void BoostCaughtInABlastFires()
        {
            Play.Load(Play.Rows());
            Play.Set(4, 4, Type.Vertical);
            Play.Set(4, 0, Type.Bomb);
            var before = Objects();
            Play.Tap(4, 4);
            Assert.Equal(Square(4, 0, 4, 8).Union(Square(3, 0, 5, 1)).OrderBy(s => s), Destroyed(before));
        }

        /// <summary>
        /// two touching rockets fire a cross, in one move
        /// </summary>
        [Fact]
        public void TwoRocketsFireACross()
        {
            var game = Play.Load(Play.Rows());
            Play.Set(4, 4, Type.Vertical);
            Play.Set(5, 4, Type.Horizontal);
            var before = Objects();
            Play.Tap(4, 4);
            Assert.Equal(Square(4, 0, 4, 8).Union(Square(0, 4, 8, 4)).Append("5 4").Distinct().OrderBy(s => s), Destroyed(before));
            Assert.Equal(1, game.MovesUsed);
        }

        /// <summary>
        /// a colour switch with a rocket turns one colour into rockets; the rocket goes without its own sound
        /// </summary>
        [Fact]
        public void ColourSwitchWithRocketMakesRockets()
        {
            Play.Load(Play.Rows());
            Play.Set(4, 4, Type.ColorSwitch);
            Play.Set(4, 5, Type.Vertical);
            var colours = Objects().Keys.Where(o => o.MainType == Type.Normal).GroupBy(o => o.SubType).Select(g => g.Count()).ToList();
            Play.Tap(4, 4);
            Assert.Contains(Play.Count(Type.Vertical) + Play.Count(Type.Horizontal), colours);
            Assert.Empty(Audio.instance.Source.Played);
        }
    }
}
