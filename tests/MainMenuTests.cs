using UnityEngine;
using Xunit;

namespace Tests
{
    public class MainMenuTests : Play
    {
        [Fact]
        public void NewGameWipesProgressPlaysTheStoryAndLoadsTheCity()
        {
            Start(() => PlayerPrefs.SetInt("Cash", 900));
            Assert.Contains("LoadGame(x)", Do("wait 1", "show"));
            Do("click NewGame", "wait 2");
            Assert.False(PlayerPrefs.HasKey("Cash"));
            Assert.True(Find("StoryVideo").activeSelf);
            Assert.Contains("[scene 1 City loaded]", Do("wait 56"));
        }
    }
}
