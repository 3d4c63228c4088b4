/*
 * Checks world behaviour inside a level: wall hits cost health only while Bumping is on and end on
 * the failed screen, the AI car follows its route and is stopped for a while, and the billboard
 * cycles its textures.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Reversing from the origin for 2.5 seconds drives the truck into the wall behind it, which
    /// stops it near z -5.5.
    /// </summary>
    string ReverseIntoTheWall()
    {
        Find("Truck").transform.position = Vector3.zero;
        return Run("send ReferenceManager PressedBrake", "wait 2.5", "send ReferenceManager ReleasedBrake");
    }

    [Fact]
    public void WallHits_CostHealthWhileBumping_ThenFail_NoParkingOnFire_AndRetryRestores()
    {
        Start();
        Run("click 1");
        Player_Health health = ReferenceManager.I.playerHealth;
        GameManager.I.Bumping = false;
        ReverseIntoTheWall();
        // The third argument sets the precision to one decimal place.
        Assert.Equal(-5.5f, Find("Truck").transform.position.z, 1);
        Assert.Equal(100, health.MPlayerHealth);

        GameManager.I.Bumping = true;
        ReverseIntoTheWall();
        Assert.InRange(health.MPlayerHealth, 1, 99);
        Assert.False(health.fire.activeSelf);

        // The third hit must take health to 0 or below, light the fire, show FailedScreen, switch
        // off input and log both ads.
        string output = ReverseIntoTheWall();
        Assert.True(health.MPlayerHealth <= 0);
        Assert.True(health.fire.activeSelf);
        Assert.Equal("FailedScreen", Screen());
        Assert.False(ReferenceManager.I.carControl.readUserInput);
        Assert.Contains("[ads] banner shown", output);
        Assert.Contains("[ads] interstitial shown", output);

        // Putting the truck on the spot after failing must not complete the level.
        Find("Truck").transform.position = TargetSpot.I.transform.position;
        Run("wait 0.1");
        Assert.Equal("FailedScreen", Screen());

        // Retrying through LoadSelectedLevel must restore health to 100, put out the fire and
        // return to the HUD.
        Run("send P_Levels LoadSelectedLevel");
        Assert.Equal(100, health.MPlayerHealth);
        Assert.False(health.fire.activeSelf);
        Assert.Equal("HUD", Screen());
    }

    [Fact]
    public void AICar_FollowsItsWaypoints_AndItsStopperHaltsItForFiveSeconds()
    {
        Start();
        Transform ai = Find("AICar").transform;
        // The AI car stops somewhere between x -6 and 0 within 5 seconds. It stays put for the
        // next 3 seconds and, 3 seconds later, has moved more than 5 units towards -x.
        Run("wait 5");
        float halted = ai.position.x;
        Assert.InRange(halted, -6, 0);
        Run("wait 3");
        Assert.Equal(halted, ai.position.x);
        Run("wait 3");
        Assert.True(ai.position.x < halted - 5);
        Run("wait 5");
        Assert.True(ai.forward.x > 0.99f, "back along the loop");
    }

    [Fact]
    public void Billboard_ShowsTheNextTextureEveryPeriod_WrappingToTheFirst()
    {
        Start();
        Renderer face = Find("BillboardFace").renderer;
        // The textures change every 5 seconds from Ad1 to Ad3, then wrap back to Ad1.
        foreach (string texture in new[] { "Ad1", "Ad2", "Ad3", "Ad1" })
        {
            Assert.Equal(texture, face.material.mainTexture.name);
            Run("wait 5");
        }
    }
}
