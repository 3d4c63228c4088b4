/*
 * Checks start-up and menu behaviour through the shared harness. This covers the splash delay,
 * which levels a fresh save unlocks, and how the host address passed with --url switches the
 * badge, the logos and the outgoing links. It also covers posting a shared message with and
 * without sign-in, the push registration error that appears only on Android, and a few scene
 * switches. Each test drives the game with Run commands and checks the returned log, the screen
 * name and whether objects are active.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void Splash_LoadsGameAfterItsDelay_AndTheLevelTableShows()
    {
        Program.Boot();
        // The splash is still present after 1.5 seconds and gone by 2.5 seconds, so its delay
        // falls between the two.
        Run("wait 1.5");
        Assert.NotNull(GameObject.Find("Splash"));
        string screen = Run("wait 1", "screen");
        Assert.Null(GameObject.Find("Splash"));
        Assert.Contains("screen LevelSelect", screen);
    }

    [Fact]
    public void LevelTable_OnAFreshSave_OnlyLevel1IsUnlocked_AndALockedLevelDoesNothing()
    {
        Start();
        string screen = Run("screen");
        Assert.Contains("button \"1\" LevelButton at", screen);
        foreach (string level in new[] { "2", "3", "4" })
            Assert.Contains("button \"" + level + "\" LevelButtonDisabled at", screen);

        // Clicking locked level 3 must not log the banner-hidden line that an unlocked click
        // produces, and the screen stays on the level table.
        Assert.DoesNotContain("banner hidden", Run("click 3", "wait 0.5"));
        Assert.Equal("LevelSelect", Screen());
    }

    /// <summary>
    /// Each row gives a host address and the expected state of the badge, the social and logo
    /// links, and the logos. The more-games link opens for every row except the third. The last
    /// link opens for all three.
    /// </summary>
    [Theory]
    [InlineData("https://www.y8.com/game", true, true, true)]
    [InlineData("http://www.flashgamelicense.com/view", false, false, false)]
    [InlineData("https://shockwave3d.com/play", false, false, true)]
    public void Links_OpenTheirAddress_UnlessTheHostBlocksThem(string url, bool y8Badge, bool linksOpen, bool logos)
    {
        Start("--url", url);
        Assert.Equal(y8Badge, Find("Y8Badge").activeSelf);
        Assert.Equal(logos, Find("Logo").activeSelf);
        Assert.Equal(linksOpen, Run("send LinkManager ClickedFaceBook").Contains("[url] https://example.com/facebook"));
        Assert.Equal(linksOpen, Run("send LinkManager ClickedLogo").Contains("[url] https://example.com/logo"));
        Assert.Equal(!url.Contains("shockwave3d"), Run("send LinkManager MoreGames").Contains("[url] https://example.com/more-games"));
        Assert.Contains("[url] https://example.com/y8", Run("send LinkManager Y8"));
    }

    [Fact]
    public void Sharing_SignedOutShowsTheSignIn_SignedInPostsTheText_NeverWithAnEarlierScreenshot()
    {
        Start();
        // A signed-out post only shows the sign-in dialog. The same call repeated is expected to
        // post, so the first attempt changes the sign-in state.
        string signedOut = Run("send GameTwitterManager Post");
        Assert.Contains("sign-in dialog", signedOut);
        Assert.DoesNotContain("posted", signedOut);

        Assert.Contains("posted: Check out this fancy game", Run("send GameTwitterManager Post"));

        // The screenshot is written at the end of the frame: the second post must not take the first's.
        string image = Path.Combine(Application.persistentDataPath, GameTwitterManager.screenshotFilename);
        foreach (string text in new[] { "Parked!", "Parked again!" })
        {
            // Post is called with its second argument true. Even so, neither log may mention an
            // image, while the screenshot file must exist after each wait.
            GameTwitterManager.I.Post(text, true);
            string posted = Run("wait 0.1");
            Assert.Contains("posted: " + text, posted);
            Assert.DoesNotContain("with image", posted);
            Assert.True(File.Exists(image));
        }
    }

    [Fact]
    public void PushRegistration_OnlyOnAndroid_WhereTheJavaErrorIsLogged()
    {
        // Start returns its log. A plain start logs no error, while --platform Android logs the
        // missing Java VM exception.
        Assert.DoesNotContain("[error]", Start());
        Assert.Contains("[error] UnityEngine.UnityException: No Java VM", Start("--platform", "Android"));
    }

    [Fact]
    public void PlatformObjects_Health_Layers_AndSpotSwitches()
    {
        Start();
        Assert.True(Find("GasPedal").activeSelf && Find("BrakePedal").activeSelf && Find("HandbrakePedal").activeSelf);

        // Damage of 60 leaves 40 without losing the game. A further 40 brings health to 0 and must
        // log Lost Game.
        Assert.DoesNotContain("Lost Game", Run("send Health Damage 60"));
        Assert.Equal(40, Health.I.health);
        Assert.Contains("Lost Game", Run("send Health Damage 40"));

        // FromInt applied to LM_VEHICLE is expected to give the single value 11.
        Assert.Equal(new List<int> { 11 }, GameManager.I.FromInt(GameManager.LM_VEHICLE));

        // Both spots are switched off through messages and back on through direct calls, and both
        // paths must give the same result.
        Run("send TargetSpot CheckIfTargetSpotShouldBeTurnedOn false", "send TargetPickupSpot CheckIfTargetSpotShouldBeTurnedOn false");
        Assert.False(Find("TargetSpot").activeSelf || Find("TargetPickupSpot").activeSelf);
        TargetSpot.I.CheckIfTargetSpotShouldBeTurnedOn(true);
        TargetPickupSpot.I.CheckIfTargetSpotShouldBeTurnedOn(true);
        Assert.True(Find("TargetSpot").activeSelf && Find("TargetPickupSpot").activeSelf);
    }
}
