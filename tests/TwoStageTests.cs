/*
 * Plays the levels that have a second stage: level 2 picks up an item and then delivers it, level
 * 3 hitches a trailer, and level 4 hands control from the truck to the car. Each test stores the
 * level in the CurrentLevelGui pref, starts, clicks that level and drives with Drive. It then
 * checks object alpha, the hinge joint, input and the camera at each stage and after the reset
 * that closes the level.
 */
using UnityEngine;
using Xunit;

public class TwoStageTests : GameTest
{
    void PlayLevel(int level)
    {
        // The pref is written before Start so it is already set when the game boots.
        PlayerPrefs.SetInt("CurrentLevelGui", level);
        Start();
        Run("click " + level);
    }

    /// <summary>
    /// Reads the material's alpha. These tests treat 1 as shown and 0 as hidden.
    /// </summary>
    static float Alpha(GameObject go)
    {
        return go.renderer.material.color.a;
    }

    [Fact]
    public void Pickup_FirstStopFadesTheItemOntoTheCar_ThenDeliveryCompletes_AndTheResetPutsAllBack()
    {
        PlayLevel(2);
        GameObject item = Find("PickupBox"), carried = Find("CarriedBox"), delivered = Find("DeliveredBox");
        GameObject spotImage = TargetPickupSpot.I.transform.Find("Image").gameObject;
        // The order is item, carried box, delivered box, spot image. Only the item and the spot
        // image start opaque.
        Assert.Equal(new[] { 1f, 0f, 0f, 1f }, new[] { Alpha(item), Alpha(carried), Alpha(delivered), Alpha(spotImage) });

        Drive();
        Assert.False(ReferenceManager.I.carControl.readUserInput);
        Assert.Contains("label \"Picked up!\"", Run("screen"));
        Assert.Equal(new[] { 0f, 1f, 0f, 0f }, new[] { Alpha(item), Alpha(carried), Alpha(delivered), Alpha(spotImage) });
        // After the pickup, the checker's current spot must be the delivery TargetSpot, and input
        // must come back within 0.5 seconds.
        Assert.Same(TargetSpot.I.gameObject, ParkingChecker.I.getCurrentSpot());
        Run("wait 0.5");
        Assert.True(ReferenceManager.I.carControl.readUserInput);

        Drive();
        Assert.Equal("ScoreScreen", Screen());
        // Finishing the delivery must restore the starting alphas, so the reset runs as the level
        // ends.
        Assert.Equal(new[] { 1f, 0f, 0f, 1f }, new[] { Alpha(item), Alpha(carried), Alpha(delivered), Alpha(spotImage) });
    }

    [Fact]
    public void Trailer_HitchesOnlyAfterItsTriggerIsTouched_ThenParks_AndTheResetUnhitches()
    {
        PlayLevel(3);
        GameObject trailer = Find("Trailer"), limiter = Find("TrailerLimiter"), truck = Find("Truck");
        // The trailer is moved to (30, 0, 30), out of reach, so the first Drive must leave it
        // unhitched with the limiter still on.
        trailer.transform.position = new Vector3(30, 0, 30);
        Drive();
        Assert.Null(trailer.hingeJoint.connectedBody);
        Assert.True(limiter.activeSelf);

        // Three units ahead along z is near enough to touch the trigger within 0.1 seconds. The
        // joint then connects to the truck's rigidbody and the limiter turns off.
        trailer.transform.position = truck.transform.position + new Vector3(0, 0, 3);
        Run("wait 0.1");
        Assert.Same(truck.rigidbody, trailer.hingeJoint.connectedBody);
        Assert.False(limiter.activeSelf);

        Run("wait 1");
        Drive();
        Assert.Equal("ScoreScreen", Screen());
        Assert.Null(trailer.hingeJoint.connectedBody);
        Assert.True(limiter.activeSelf);
        Assert.False(TrailerColisionDetection.I.colided);
    }

    [Fact]
    public void Takeover_HandsOverToTheSecondVehicle_TheLastLevelCompletesTheGame_AndTheNextCarAnswers()
    {
        PlayLevel(4);
        GameObject truck = Find("Truck"), car = Find("Car");
        Drive();
        // After the first stage the truck is held with full handbrake and its audio off, while
        // input and the camera move to the car.
        Assert.False(truck.GetComponent<CarControl>().readUserInput);
        Assert.Equal(1f, truck.GetComponent<CarControl>().handbrakeInput);
        Assert.False(truck.transform.Find("Audio").gameObject.activeSelf);
        Assert.Same(car.GetComponent<CarControl>(), ReferenceManager.I.carControl);
        Assert.Same(car.transform, CamSmoothFollow.I.target);

        Run("wait 1");
        Assert.True(car.GetComponent<CarControl>().readUserInput);
        Drive();
        Assert.Equal("GameCompleteScreen", Screen());
        // The label shows the stars over 12, and the stored LevelStars4 must equal AllStars.
        Assert.Contains("label \"Stars: " + P_Levels.I.AllStars + " / 12\"", Run("screen"));
        Assert.Equal(PlayerPrefs.GetInt("LevelStars4"), P_Levels.I.AllStars);
        // Finishing the game resets the level count to 1 and the vehicle index to 0, with control
        // back on the truck. That is why the following LoadSelectedLevel drives the truck past z
        // 10.
        Assert.Equal(1, P_Levels.I.CurrentLevelCnt);
        Assert.Equal(0, VehicleSelection.I.currentVehicleIndex);
        Assert.Same(truck.GetComponent<CarControl>(), ReferenceManager.I.carControl);

        Run("send P_Levels LoadSelectedLevel");
        Drive();
        Assert.True(truck.transform.position.z > 10);
    }

    [Fact]
    public void TakeoverReset_OnItsOwn_ReselectsVehicle0AndReferencesIt()
    {
        PlayLevel(4);
        Drive();
        Assert.Same(Find("Car").GetComponent<CarControl>(), ReferenceManager.I.carControl);
        // ResetChecker called on its own, without finishing the level, must give vehicle 0 control
        // with input on.
        ParkingChecker.I.ResetChecker();
        Assert.Equal(0, VehicleSelection.I.currentVehicleIndex);
        Assert.Same(Find("Truck").GetComponent<CarControl>(), ReferenceManager.I.carControl);
        Assert.True(ReferenceManager.I.carControl.readUserInput);
    }
}
