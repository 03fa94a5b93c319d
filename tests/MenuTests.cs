/*
 * Checks the main menu and level selection by playing commands and reading the printed output,
 * PlayerPrefs, the audio volume, the quit flag and the active scene. The sound tests reload the
 * scene to show that the saved "SoundOn" value, not the click itself, decides which icons appear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Each row gives the button to click, the saved value and volume, and the icons expected shown
    /// and hidden.
    /// </summary>
    [Theory]
    [InlineData("VolumeOff", 0, "SoundOn", "SoundOff")]
    [InlineData("VolumeOn", 1, "SoundOff", "SoundOn")]
    public void MainMenuSoundIsSavedAndShownAgainAfterAReload(string button, int sound, string shown, string hidden)
    {
        // Play followed by back reloads the main menu, so the icons are set again from the saved
        // value.
        Play("click " + button, "click Play", "click back");
        Assert.Equal(sound, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal(sound, AudioListener.volume);
        Assert.True(On(shown));
        Assert.False(On(hidden));
    }

    /// <summary>
    /// The level uses its own icon names, VolumeOn and Volumeoff, and Restart reloads the level
    /// before the check.
    /// </summary>
    [Theory]
    [InlineData("SoundOff", 0, "VolumeOn", "Volumeoff")]
    [InlineData("SoundOn", 1, "Volumeoff", "VolumeOn")]
    public void LevelSoundIsSavedAndShownAgainAfterARestart(string button, int sound, string shown, string hidden)
    {
        Level(1);
        Play("click " + button, "click Restart");
        Assert.Equal(sound, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal(sound, AudioListener.volume);
        Assert.True(On(shown));
        Assert.False(On(hidden));
    }

    [Fact]
    public void MainMenuOpensTheStoreAndTheLevelSelectionAndQuits()
    {
        // The trailing newline keeps a longer package name that shares this prefix from matching.
        Assert.Contains("Opened URL: https://play.google.com/store/apps/details?id=com.example.tractor.farming\n", Play("click RateUs"));
        Play("click Play");
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        Play("click back", "click Exit");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void LevelSelectionShowsTheUnlockedLevelsAndOpensTheChosenOneAfterFiveSeconds()
    {
        PlayerPrefs.SetInt("LevelUnlocked", 3);
        // The chosen level waits five seconds, so at 4.9 seconds the selection scene and its
        // loading panel are still showing.
        Play("click Play", "click OpenLevel 4", "wait 4.9");
        // With 3 unlocked, locks 0 to 3 are hidden and locks 4 to 9 are shown.
        for (var k = 0; k < 10; k++) Assert.Equal(k > 3, On($"LevelLocks[{k}]"));
        Assert.True(On("LoadingPanel"));
        Assert.Equal(4, PlayerPrefs.GetInt("LevelNumber"));
        Assert.Equal(2, PlayerPrefs.GetInt("Truck"));
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        Play("wait 0.1");
        // Level 4 still loads the scene named Level1.
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ShareSendsTheStoreTextToTheCurrentActivity()
    {
        Assert.Contains("Started activity: android.intent.action.SEND text/plain "
            + "android.intent.extra.SUBJECT=Farming Simulator Tractor Farming Games android.intent.extra.TEXT="
            + "https://play.google.com/store/apps/details?id=com.example.tractor.farming.game  Enjoy Farming in the Valleys",
            Play("click ShareText"));
    }

    [Fact]
    public void TheBackKeyQuitsWhenTheAdPluginDoesNotTakeIt()
    {
        // Escape quits only when the ad code does not handle it first, and quitting prints a line
        // and sets the flag.
        Assert.Contains("The game quits.", Play("key Escape"));
        Assert.True(Engine.Quitting);
    }
}
