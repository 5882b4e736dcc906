/*
 * Drives the main menu from a fresh boot. It covers New Game clearing saved prefs and running the
 * story video into the city, the warning that guards New Game when progress exists, and Load Game
 * keeping prefs. It also covers a graphics setting surviving a reboot, a shop shortcut and the
 * Escape exit prompt. MainMenuRulesTests calls the base class Saved, which marks level 1 and the
 * intro as done.
 */
using Example;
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
            // The city load is expected in the output only within the further 56 seconds while the
            // story video plays.
            Assert.Contains("[scene 1 City loaded]", Do("wait 56"));
        }
    }
}

namespace Tests
{
    public class MainMenuRulesTests : Play
    {
        [Fact]
        public void WithSavedProgressNewGameWarnsFirstAndLoadGameKeepsThePrefs()
        {
            // With progress saved, New Game is expected to open WarningPanel first and leave Cash
            // untouched until the warning is answered.
            Start(() => { PlayerPrefs.SetInt("Level1CompletedOnce", 1); PlayerPrefs.SetInt("StoryVideoDisplayed", 1); PlayerPrefs.SetFloat("Cash", 77); });
            Assert.Contains("WarningPanel", Do("wait 1", "click NewGame", "show"));
            Assert.Equal(77f, PlayerPrefs.GetFloat("Cash"));
            Do("click WarningNo", "click LoadGame", "wait 2.1");
            Assert.Matches("Loading [1-8]0%", Screen());
            Do("wait 6");
            Assert.Contains("scene 1 City", Screen());
            Assert.Equal(77f, PlayerPrefs.GetFloat("Cash"));
        }

        [Fact]
        public void AGraphicsOptionIsSavedAndAppliedAgainOnTheNextStart()
        {
            Start();
            Do("wait 1", "click Settings", "click Texture2");
            Assert.Equal(2, QualitySettings.masterTextureLimit);
            // Zeroing the limit and booting again on the same prefs file shows that the 2 comes
            // back from the saved setting, not from leftover engine state.
            QualitySettings.masterTextureLimit = 0;
            Launcher.Boot(Prefs);
            Assert.Equal(2, QualitySettings.masterTextureLimit);
            Assert.Contains("Texture2(x)", Do("wait 1", "click Settings", "show"));
        }

        [Fact]
        public void ShopShortcutPutsThePlayerAtThatShopAndBackReturnsToTheMenu()
        {
            Start();
            Do("wait 1", "click GunShop", "wait 1");
            Assert.Contains("player at (120.0, 0.0, 40.0)", Screen());
            Start(() => Saved(0));
            // Confirming the warning wipes the saves, and Back during the story returns to the
            // menu. The extra 55 seconds confirm that the abandoned story never loads the city.
            Do("wait 1", "click NewGame", "click WarningYes", "wait 2", "click Back", "wait 3");
            var menu = Screen();
            Assert.Contains("buttons: NewGame, LoadGame(x)", menu);   // the saves were wiped
            Assert.DoesNotContain("Warning", menu);
            Assert.DoesNotContain("City loaded", Do("wait 55"));
        }

        [Fact]
        public void ExitPromptNoResumesAndYesQuits()
        {
            Start();
            Do("wait 1", "key Escape");
            // The exit prompt stops time, and after No it is expected back at 1 within 1.2
            // seconds.
            Assert.Equal(0f, Time.timeScale);
            Do("click ExitNo", "wait 1.2");
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("[application quit]", Do("key Escape", "click ExitYes"));
        }
    }
}
