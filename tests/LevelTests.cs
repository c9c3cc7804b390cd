using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace BlockBlast.Tests
{
    /// <summary>
    /// the start: a level file loaded through GameScene
    /// </summary>
    public class LevelTests
    {
        /// <summary>
        /// level 1's board, objects and moves are as its file says, under its objectives panel
        /// </summary>
        [Fact]
        public void LevelOneLoadsAsItsFileSays()
        {
            Play.Start(File.ReadAllText("Levels/1.json"), 1);
            World.Step();
            Assert.StartsWith("Level 1\nCollectColor", Play.PanelText());
            Assert.False(Board.GetTile(0, 8, false).IsExist());
            Assert.False(Board.GetTile(4, 4, false).IsExist());
            Assert.Equal(PlayObject.PlayObjectType.MissionKey, Play.At(4, 8).MainType);
            Assert.Equal(PlayObject.PlayObjectType.Spreading, Play.At(7, 1).MainType);
            Assert.Equal(PlayObject.PlayObjectType.StayBlock, Board.GetTile(1, 2, true).FrontObject.MainType);
            Assert.Equal(PlayObject.PlayObjectType.FallBlock, Board.GetTile(5, 6, true).FrontObject.MainType);
            Assert.Equal(PlayObject.PlayObjectType.TileCollectable, Board.GetTile(3, 0, true).FrontObject.MainType);
            Assert.Equal(PlayObject.PlayObjectType.Normal, Play.At(3, 0).MainType);
            Assert.Equal("25", GameHandler.instance.MovesText.text);
            Play.Settle();
            Assert.Null(PanelController.instance.CurrentlyIn);
        }

        /// <summary>
        /// a level file without a moves rule stops the start
        /// </summary>
        [Fact]
        public void LevelWithoutMovesDoesNotStart()
        {
            var level = Play.Level(new string[] { "ooooooooo", "ooooooooo", "ooooooooo", "ooooooooo", "ooooooooo", "ooooooooo", "ooooooooo", "ooooooooo", "ooooooooo" }, 25, 100);
            Assert.ThrowsAny<Exception>(() => Play.Start(level.Replace("\"moves\"", "\"turns\""), 1));
        }
    }
}
