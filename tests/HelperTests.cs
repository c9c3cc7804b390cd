using Xunit;

namespace BlockBlast.Tests
{
    /// <summary>
    /// the hammer booster and the bot tester
    /// </summary>
    public class HelperTests
    {
        /// <summary>
        /// the hammer button, then a tap: that object goes without a move, the board refills, the next tap is a move again
        /// </summary>
        [Fact]
        public void HammerRemovesOneObjectWithoutAMove()
        {
            var game = Play.Load(Play.Rows("0 0 R", "1 0 R"));
            var hit = Play.At(4, 4);
            BoostsHandler.instance.SelectHammer();
            Play.Tap(4, 4);
            Assert.True(hit == null);
            Assert.True(Play.At(4, 8) != null);
            Assert.Equal("25", game.MovesText.text);
            Assert.Equal(BoostsHandler.BoostType.Non, BoostsHandler.instance.BoostActive);
            Play.Tap(0, 0);
            Assert.Equal("24", game.MovesText.text);
        }

        /// <summary>
        /// the bot plays a small level to its end alone
        /// </summary>
        [Fact]
        public void BotPlaysALevelToItsEnd()
        {
            Play.Start(Play.Level(Play.Rows(), 3, 100000), 1, true);
            Assert.True(UnityEngine.World.RunUntil(() => BotTester.instance.Finished, 600));
            Assert.Equal(3, GameHandler.instance.MovesUsed);
        }
    }
}
