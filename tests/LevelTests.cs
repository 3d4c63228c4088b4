/*
 * Plays the first levels end to end through the shared test harness. Each test boots to the level
 * table with Start and sends scripted commands through Run. It then checks the returned log, the
 * active screen name and the scene objects. The tests cover how a level starts, pedal and touch
 * steering input, when the truck counts as parked, scores and stars, and moving on to the next
 * level or to a vehicle picked in the showroom.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void ClickingUnlockedLevel1_LoadsAndStartsIt()
    {
        Start();
        string output = Run("click 1");
        GameObject truck = Find("Truck");
        // Both the ad line and the rate line must appear in the log that the click alone returns,
        // before any time has passed.
        Assert.Contains("[ads] banner hidden", output);
        Assert.Contains("[rate] event", output);
        // Positions are compared through ToString, so they match to the printed precision and not
        // by exact float equality.
        Assert.Equal(new Vector3(0, 0, 12).ToString(), Find("TargetSpot").transform.position.ToString());
        Assert.Equal(Find("StartingPosition").transform.position.ToString(), truck.transform.position.ToString());
        Assert.Equal("HUD", Screen());
        Assert.Equal(ParkingChecker.TypeOfParking.Normal, ParkingChecker.I.CurrentParkingRequired);

        // A wait of 1.1 seconds must print as 0:01 on the timer label.
        string screen = Run("wait 1.1", "screen");
        Assert.Contains("label \"0:01\"", screen);
        Assert.Contains("texture Wheel", screen);
        Assert.Same(truck.transform, CamSmoothFollow.I.target);
        // The camera is expected 8 units behind the truck and 4 above it. A truck at the origin
        // facing +z would put the camera near (0, 4, -8), within 0.1.
        Assert.True(Vector3.Distance(Camera.main.transform.position, truck.transform.position - truck.transform.forward * 8 + Vector3.up * 4) < 0.1f);
    }

    [Fact]
    public void Driving_PedalsMoveAndStop_WheelTurnsAndRecentres_ArrowAndAudioFollowInput()
    {
        Start();
        Run("click 1", "wait 0.1");
        GameObject truck = Find("Truck");
        Assert.True(truck.transform.Find("Audio").GetChild(0).gameObject.activeSelf, "the delayer at once");
        Assert.False(truck.transform.Find("Audio").GetChild(1).gameObject.activeSelf);
        Assert.True(Find("ArrowMesh").renderer.enabled);

        Run("send ReferenceManager PressedGas", "wait 1");
        Assert.True(truck.transform.Find("Audio").GetChild(1).gameObject.activeSelf, "the rest after the delay");
        Assert.True(truck.rigidbody.velocity.z > 3);
        Run("send ReferenceManager ReleaseGas", "wait 1");
        // Velocity must be exactly zero one second after the gas is released, so the truck has to
        // come to a full stop and not just slow down.
        Assert.Equal(0, truck.rigidbody.velocity.magnitude);
        Run("send ReferenceManager PressedBrake", "wait 0.5");
        Assert.True(truck.rigidbody.velocity.z < 0, "the brake reverses once stopped");
        // The handbrake is pressed and released before the gas, so the coast check that follows
        // runs with it off.
        Run("send ReferenceManager ReleasedBrake", "send ReferenceManager PressedHandBrake", "send ReferenceManager ReleasedHandBrake",
            "send ReferenceManager PressedGas", "wait 2", "send ReferenceManager ReleaseGas", "wait 1");
        Assert.True(truck.rigidbody.velocity.z > 1, "coasts with the handbrake off");

        // Putting the truck 5 units to the side of the spot counts as near enough for the arrow to
        // hide within 2 seconds.
        truck.transform.position = Find("TargetSpot").transform.position + new Vector3(5, 0, 0);
        Run("wait 2");
        Assert.False(Find("ArrowMesh").renderer.enabled, "hidden near the spot");

        // A drag from (148, 250) to (250, 148) must give a positive steerInput, and with gas held
        // the truck's forward vector gains positive x.
        Run("touch 148 250", "drag 250 148", "send ReferenceManager PressedGas", "wait 1");
        Assert.True(ReferenceManager.I.carControl.steerInput > 0);
        Assert.True(truck.transform.forward.x > 0.03f, "turned right");
        Run("lift", "wait 0.1");
        // Lifting the touch must bring steerInput back to exactly 0 within 0.1 seconds.
        Assert.Equal(0, ReferenceManager.I.carControl.steerInput);

        GameManager.I.DisablePlayer();
        Run("wait 0.1");
        Assert.False(truck.transform.Find("Audio").GetChild(1).gameObject.activeSelf);
        Assert.False(Find("ArrowMesh").renderer.enabled, "hidden while input is off");

        // With carControl set to null, a second DisablePlayer must log the error and not throw.
        // The camera's reset flag is expected to be true afterwards.
        ReferenceManager.I.carControl = null;
        GameManager.I.DisablePlayer();
        Assert.Contains("[error] We dont have the car control script", Run());
        Assert.True(CamSmoothFollow.I.reset);
    }

    [Fact]
    public void NormalParking_CompletesTheLevel_ScoresIt_AndUnlocksLevel2ForGood()
    {
        Start();
        Run("click 1");
        string output = Drive();
        Assert.Contains("[ads] banner shown", output);
        Assert.Contains("[ads] interstitial shown", output);
        Assert.Equal("ScoreScreen", Screen());
        Assert.False(ReferenceManager.I.carControl.readUserInput);
        // The score must lie between 10000 less 14 per second and 10000 less 10 per second. For
        // example, 20 seconds allows 9720 to 9800.
        int time = (int)ReferenceManager.I.scoreSystem.timeTaken;
        Assert.InRange(ReferenceManager.I.scoreSystem.roundScore, 10000 - time * 14, 10000 - time * 10);
        string screen = Run("screen");
        Assert.Contains("label \"Score: " + ReferenceManager.I.scoreSystem.roundScore + "\"", screen);
        Assert.Contains("label \"Stars: 3\"", screen);

        // A second Start must still show level 2 enabled and 3 stars stored under LevelStars1, so
        // the progress outlives the session.
        Start();
        Assert.Contains("button \"2\" LevelButton at", Run("screen"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStars1"));
    }

    /// <summary>
    /// Every row places the truck at z 12 with the given speed, sideways offset and heading. Only
    /// the first row parks: it is stopped on the centre line and turned 180 degrees. A 90 degree
    /// turn, a 3 unit offset or a speed of 2 all leave the HUD showing.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 180, true)]
    [InlineData(0, 0, 90, false)]
    [InlineData(0, 3, 0, false)]
    [InlineData(2, 0, 0, false)]
    public void ParkingCheck_NeedsTheSpotLinedUpEitherWay_SlowAndClose(float speed, float offset, float heading, bool parks)
    {
        Start();
        Run("click 1");
        Transform truck = Find("Truck").transform;
        truck.position = new Vector3(offset, 0, 12);
        truck.rotation = Quaternion.Euler(0, heading, 0);
        truck.gameObject.rigidbody.velocity = truck.forward * speed;
        // Input is switched off so the pedals cannot act on the placed state during the 0.02
        // second check.
        ReferenceManager.I.carControl.readUserInput = false;
        Run("wait 0.02");
        Assert.Equal(parks ? "ScoreScreen" : "HUD", Screen());
    }

    [Fact]
    public void Stars_ByTimeTaken_AndALevelKeepsItsBest()
    {
        Start();
        Run("click 1");
        LevelGui level = P_Levels.I.CurrentLevelGui;
        // Each triple holds the seconds taken, the stars the screen shows and the stars the level
        // keeps. The last row, at 20 seconds, shows 1 star, yet the level keeps the 3 earned at 6
        // seconds.
        foreach (var taken in new[] { new[] { 13, 1, 1 }, new[] { 12, 2, 2 }, new[] { 6, 3, 3 }, new[] { 20, 1, 3 } })
        {
            ReferenceManager.I.scoreSystem.timeTaken = taken[0];
            ScoreScreen.I.UpdateGUI();
            Assert.Equal(taken[2], level.Stars);
            Assert.Contains("Stars: " + taken[1], Run("send Menu Activate ScoreScreen", "screen"));
        }
    }

    [Fact]
    public void ScoreScreenNext_PlaysLevel2()
    {
        Start();
        Run("click 1");
        Drive();
        // LoadSelectedLevel after a finished level 1 must move on to level 2 with a pickup parking
        // requirement.
        Run("send P_Levels LoadSelectedLevel");
        Assert.Equal(2, P_Levels.I.lastLevelPlayed);
        Assert.Equal(ParkingChecker.TypeOfParking.Pickup, ParkingChecker.I.CurrentParkingRequired);
        Assert.Equal("HUD", Screen());
        Assert.Equal(new Vector3(0, 0, 12).ToString(), Find("TargetPickupSpot").transform.position.ToString());
    }

    [Fact]
    public void VehicleChoice_TheShowroomPick_IsPlacedAndDrivenNextLevel()
    {
        Start();
        // Opening vehicle selection turns on the showroom camera. Clicking Car swaps back to the
        // main camera.
        Run("send P_Levels SelectVehicle");
        Assert.Equal("VehicleSelection", Screen());
        Assert.True(Find("ShowroomCamera").activeSelf);
        Run("click Car");
        Assert.False(Find("ShowroomCamera").activeSelf);
        Assert.True(Find("MainCamera").activeSelf);

        // The chosen Car must start at the origin and end past z 10. The unchosen Truck is
        // expected at (-10, 0, 0).
        Run("send P_Levels LoadSelectedLevel");
        GameObject car = Find("Car");
        Assert.Equal(Vector3.zero.ToString(), car.transform.position.ToString());
        Drive();
        Assert.Equal("ScoreScreen", Screen());
        Assert.True(car.transform.position.z > 10);
        Assert.Equal(new Vector3(-10, 0, 0).ToString(), Find("Truck").transform.position.ToString());
    }
}
