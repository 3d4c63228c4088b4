// The scenes that Unity would load, built in code: scenes are not written in Unity's format.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public static void Splash()
    {
        // SceneToLoad names Game, the exact name that Boot registers the Game scene under.
        SplashLoading splash = Make("Splash").AddComponent<SplashLoading>();
        splash.Delay = 2;
        splash.SceneToLoad = "Game";
    }

    public static void Game()
    {
        // First, so that its Start has the vehicle's references ready for the others' Start.
        Make("ReferenceManager").AddComponent<ReferenceManager>();
        // The two vehicles differ only in x, -10 and -30, so their boxes don't overlap on the
        // first frame.
        GameObject truck = Vehicle("Truck", -10);
        GameObject car = Vehicle("Car", -30);

        GameObject camera = Make("MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CamSmoothFollow>();
        // The arrow sits 4 along the camera's local z, and its mesh is a rendered child, so Look
        // reports alpha and texture for it.
        GameObject arrow = Make("Arrow", camera.transform, 0, 4);
        arrow.AddComponent<LookAtTargetSpot>();
        Shown("ArrowMesh", arrow.transform);
        GameObject showroom = Make("ShowroomCamera");
        showroom.AddComponent<Camera>();
        // The showroom camera starts off; VehicleSelection draws its vehicle buttons only while
        // this object is active, and SelectVehicle turns it off again.
        showroom.SetActive(false);

        GameObject start = Make("StartingPosition");
        GameObject targetSpot = Make("TargetSpot");
        targetSpot.AddComponent<TargetSpot>();
        Shown("Image", targetSpot.transform);
        GameObject pickupSpot = Make("TargetPickupSpot");
        pickupSpot.AddComponent<TargetPickupSpot>();
        Shown("Image", pickupSpot.transform);
        // These boxes start far from the play area, at (50,50) and (60,60); only level 2 of
        // MapData moves them next to its spots.
        GameObject pickupItem = Shown("PickupBox", null, 50, 50);
        GameObject deliverItem = Shown("DeliveredBox", null, 60, 60);
        GameObject trailer = Shown("Trailer", null, -30, 0);
        trailer.AddComponent<Rigidbody>();
        trailer.AddComponent<HingeJoint>();
        GameObject hitch = Make("Hitch", trailer.transform, 0, -3);
        // The hitch is a trigger cube of 3 placed 3 behind the trailer's origin.
        Box(hitch, 3, true);
        hitch.AddComponent<TrailerColisionDetection>();
        GameObject limiter = Make("TrailerLimiter", trailer.transform);

        GameObject ai = Shown("AICar", null, 20, -2.5f);
        // A yaw of -90 points the AI car along -x, toward Waypoint1 at x -20, the first waypoint
        // s_Waypoints heads for from the car's start at x 20.
        ai.transform.rotation = Quaternion.Euler(0, -90, 0);
        // Both waypoints lie at the AI's own z, so its loop runs back and forth along one line
        // from x -20 to 20.
        ai.AddComponent<s_Waypoints>().waypoints = new[] { Make("Waypoint1", null, -20, -2.5f).transform, Make("Waypoint2", null, 20, -2.5f).transform };
        // The stopper is a trigger cube of 2 placed 3 ahead of the AI car on its local z.
        GameObject stopper = Make("Stopper", ai.transform, 0, 3);
        Box(stopper, 2, true);
        stopper.AddComponent<S_WaypointStopper>();
        // Box first makes a cube of 1, then the collider it returns is stretched to 20 wide, 2
        // high and 1 deep: a solid wall across z -8.
        Box(Shown("Wall", null, 0, -8), 1, false).size = new Vector3(20, 2, 1);
        ImageChanger billboard = Make("Billboard").AddComponent<ImageChanger>();
        billboard.targets = new[] { Shown("BillboardFace", billboard.transform, 0, 40) };
        // Tex gives each ad a 1x1 texture with only its name set.
        billboard.textures = new Texture[] { Tex("Ad1"), Tex("Ad2"), Tex("Ad3") };

        Make("GameManager").AddComponent<GameManager>();
        P_Levels levels = Make("P_Levels").AddComponent<P_Levels>();
        levels.startingPosition = start.transform;
        levels.mainCamera = camera;
        levels.vehicleSelectionCamera = showroom;
        // _mapData is private, so reflection sets it; the name must match the field in P_Levels
        // exactly, or GetField returns null and the call throws.
        Serialized(levels, "_mapData", MapData());
        ParkingChecker checker = Make("ParkingChecker").AddComponent<ParkingChecker>();
        // Disabled from the start: the Host sends Start and Update only to enabled scripts, so the
        // checker does nothing until something enables it.
        checker.enabled = false;
        checker.CurrentParkingRequired = ParkingChecker.TypeOfParking.Normal;
        checker.trailerHingeJoint = trailer;
        checker.trailerHingeLimiter = limiter;
        checker.pickupItem = pickupItem;
        // Only the truck's carried box is wired in; Find looks for it by name among the truck's
        // children.
        checker.pickupPlayerItem = truck.transform.Find("CarriedBox").gameObject;
        checker.deliverItem = deliverItem;
        Make("SteeringWheel").AddComponent<SteeringWheel>().wheelTexture = Tex("Wheel");

        LinkManager links = Make("LinkManager").AddComponent<LinkManager>();
        links.MoreGamesURLandroid = "https://example.com/more-games";
        links.PreloaderURL = "https://example.com/preloader";
        links.LogoURL = "https://example.com/logo";
        links.LoadingScreenURL = "https://example.com/loading";
        links.FaceBookURL = "https://example.com/facebook";
        links.TwitterURL = "https://example.com/twitter";
        links.Y8URL = "https://example.com/y8";
        links.y8 = Shown("Y8Badge");
        links.BratalinLogos = new[] { Shown("Logo") };
        GameTwitterManager twitter = Make("GameTwitterManager").AddComponent<GameTwitterManager>();
        twitter.ConsumerKey = "consumer-key";
        twitter.ConsumerSecret = "consumer-secret";
        twitter.PostImage = true;
        SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
        // The click source sits on the SoundManager's own object, and PlayClick plays it.
        sound.click = sound.gameObject.AddComponent<AudioSource>();
        MenuStyle style = Make("MenuStyle").AddComponent<MenuStyle>();
        style.Font = new Font { name = "MenuFont" };
        style.LevelButton = Tex("LevelButton");
        style.LevelButtonTap = Tex("LevelButtonTap");
        style.LevelButtonDisabled = Tex("LevelButtonDisabled");
        Make("PushNotificationManager").AddComponent<PushNotificationManager>();
        Make("Health").AddComponent<Health>();

        GameObject menu = Make("Menu");
        menu.AddComponent<Menu>();
        GameObject table = Make("LevelSelect", menu.transform);
        // The level table's parent is wired by the same private-field route as the map data.
        Serialized(levels, "_levelTableParent", table.transform);
        ParkingChecker.TypeOfParking[] types = { ParkingChecker.TypeOfParking.Normal, ParkingChecker.TypeOfParking.Pickup, ParkingChecker.TypeOfParking.Trailer, ParkingChecker.TypeOfParking.Takeover };
        // One button per parking type, named 1 to 4 in the order of types; button x is 40 + 190 ×
        // index, giving 40, 230, 420 and 610, each 150 wide, which leaves 40 between buttons.
        for (int index = 0; index < types.Length; index++)
        {
            LevelGui level = Make((index + 1).ToString(), table.transform).AddComponent<LevelGui>();
            level.Position = new Rect(40 + 190 * index, 180, 150, 120);
            level.ParkingType = types[index];
            // ScoreScreen gives 3 stars at 6 s or less and 2 at 12 s or less: a 9 s round earns 2
            // stars and a 13 s round earns 1.
            level.Star3Time = 6;
            level.Star2Time = 12;
        }
        GameObject hud = Make("HUD", menu.transform);
        hud.AddComponent<MinuteCounter>();
        hud.AddComponent<PickupText>();
        PlatformDependantManager platform = Make("PlatformDependantManager").AddComponent<PlatformDependantManager>();
        platform.objectsToToggle = new[] { Make("GasPedal", hud.transform), Make("BrakePedal", hud.transform), Make("HandbrakePedal", hud.transform) };
        platform.logos = new GameObject[0];
        foreach (GameObject pedal in platform.objectsToToggle) pedal.SetActive(false);
        Make("ScoreScreen", menu.transform).AddComponent<ScoreScreen>();
        Make("FailedScreen", menu.transform);
        Make("GameCompleteScreen", menu.transform).AddComponent<FinalScoreScreen>();
        // The array order sets VehicleSelection's indices: 0 is the truck and 1 the car, so the
        // truck is selected while currentVehicleIndex is still 0.
        Make("VehicleSelection", menu.transform).AddComponent<VehicleSelection>().PlayableVehicles = new[] { truck, car };
        // As the scene was saved: every screen has woken, only the level table is up.
        menu.GetComponent<Menu>().Activate("LevelSelect");
    }

    /// <summary>Every level starts at the origin heading +z; its spots lie 12 ahead, one behind another.</summary>
    static ImlLevelEditorData MapData()
    {
        // The levels follow the order of the parking types on the level buttons; LoadLevel counts
        // from 1, so level 1 is levels[0]. LoadLevel moves only the objects a level lists, so the
        // rest stay wherever an earlier load left them.
        ImlLevelEditorData data = new ImlLevelEditorData();
        // Level 1 moves the pickup spot out of the way to (50,50); level 2 puts each box 2 to the
        // right of its spot; level 3 puts the trailer 4 beyond the pickup spot; level 4 puts the
        // car 4 to the right of the pickup spot, with the target spot 12 ahead of the car.
        data.levels = new[]
        {
            Level(At("TargetSpot", 0, 12), At("TargetPickupSpot", 50, 50)),
            Level(At("TargetPickupSpot", 0, 12), At("PickupBox", 2, 12), At("TargetSpot", 0, 24), At("DeliveredBox", 2, 24)),
            Level(At("TargetPickupSpot", 0, 12), At("Trailer", 0, 16), At("TargetSpot", 0, 24)),
            Level(At("TargetPickupSpot", 0, 12), At("Car", 4, 12), At("TargetSpot", 4, 24)),
        };
        return data;
    }

    static ImlLevelEditorData.Level Level(params ImlLevelEditorData.PlacedObject[] objects)
    {
        ImlLevelEditorData.Level level = new ImlLevelEditorData.Level();
        // One extra slot: objects[0] is always StartingPosition at the origin, and the given
        // objects follow from index 1, so 2 given objects make an array of 3.
        level.objects = new ImlLevelEditorData.PlacedObject[objects.Length + 1];
        level.objects[0] = At("StartingPosition", 0, 0);
        objects.CopyTo(level.objects, 1);
        return level;
    }

    static ImlLevelEditorData.PlacedObject At(string name, float x, float z)
    {
        // Rotation is left at (0,0,0), so LoadLevel turns every placed object to face +z.
        return new ImlLevelEditorData.PlacedObject { name = name, position = new Vector3(x, 0, z) };
    }

    static GameObject Vehicle(string name, float x)
    {
        GameObject vehicle = Shown(name, null, x, 0);
        vehicle.AddComponent<Rigidbody>();
        // The cube of 2 that Box makes is replaced by a solid box 2 wide, 2 high and 4 long along
        // z.
        Box(vehicle, 2, false).size = new Vector3(2, 2, 4);
        vehicle.AddComponent<CarControl>();
        vehicle.AddComponent<CarVisuals>();
        GameObject fire = Shown("Fire", vehicle.transform);
        // The fire starts inactive, and Player_Health's ResetHealth turns it off again.
        fire.SetActive(false);
        vehicle.AddComponent<Player_Health>().fire = fire;
        vehicle.AddComponent<Player>();
        vehicle.AddComponent<ScoreSystem>();
        GameObject audio = Make("Audio", vehicle.transform);
        audio.AddComponent<CarControlSwitch>().delayer = Make("Ignition", audio.transform);
        Make("Engine", audio.transform);
        Make("AudioStart", vehicle.transform);
        // Every vehicle gets a CarriedBox, but only the truck's goes to the ParkingChecker.
        Shown("CarriedBox", vehicle.transform);
        return vehicle;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so x and z are relative to the parent, or world
        // values when parent is null; y is always 0.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    static GameObject Shown(string name, Transform parent = null, float x = 0, float z = 0)
    {
        GameObject go = Make(name, parent, x, z);
        // The Renderer is what Look reads for alpha, texture and hidden, and what FadeScript
        // fades.
        go.AddComponent<Renderer>();
        return go;
    }

    static BoxCollider Box(GameObject go, float size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = trigger;
        return box;
    }

    static Texture2D Tex(string name)
    {
        return new Texture2D(1, 1) { name = name };
    }

    /// <summary>Sets a private serialized field, as Unity does when it loads the scene.</summary>
    static void Serialized(object target, string field, object value)
    {
        // Only non-public instance fields are searched, so a public field of that name, or a
        // private field declared on a base class, is not found.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
