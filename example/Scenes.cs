// Example host, scenes: builds in code what the engine would load from the game's scene files:
// "menu" (0), the levels 1 to 10 and "loading" (11). Every scene holds the GameManager object and the
// GUI; GUI objects are named after the GUIController field that holds them, and a button after the
// GUIController handler it calls.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Engine.scenes is indexed by position: 0 is "menu", 1 to 10 are "level01" to "level10", and 11 is
/// "loading".
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The GUIController built by the latest Common call. Button and Labels read it, so each scene
    /// builder must call Common before adding any buttons or labels.
    /// </summary>
    static GUIController gui;

    public static void Register()
    {
        // Cleared first, so calling Register again does not append a second set and shift the
        // indices.
        Engine.scenes.Clear();
        Engine.scenes.Add(new KeyValuePair<string, System.Action>("menu", () => { Common(); MainCamera(); }));
        for (int i = 1; i <= 10; i++)
        {
            // A fresh variable for each pass. C# shares the for-loop variable i across all
            // closures, so using it directly would leave every level builder seeing 11.
            int level = i;
            // The "00" format gives names from level01 to level10.
            Engine.scenes.Add(new KeyValuePair<string, System.Action>("level" + level.ToString("00"), () => { Common(); Level(level); }));
        }
        Engine.scenes.Add(new KeyValuePair<string, System.Action>("loading", () => { Common(); Obj("Loader").AddComponent<Loader>(); }));
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent, or world
    /// coordinates when there is no parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Always a root object with one BoxCollider of the given size, layer, tag and trigger flag.
    /// </summary>
    static GameObject Box(string name, float x, float y, float z, Vector3 size, int layer = 0, string tag = "Untagged", bool trigger = false)
    {
        GameObject go = Obj(name, null, x, y, z);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        go.layer = layer;
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Upper-cases only the first character, for example fun becomes "Fun" and unlockLevel becomes
    /// "UnlockLevel".
    /// </summary>
    static string Capitalized(object value) { string s = value.ToString(); return char.ToUpper(s[0]) + s.Substring(1); }
    /// <summary>
    /// The first child is the "Content" object that Common adds to every panel immediately after
    /// creating it.
    /// </summary>
    static GameObject Content(GameObject panel) { return panel.transform.GetChild(0).gameObject; }

    /// <summary>
    /// Each handler name serves as both the object's name and the GUIController method its button
    /// calls.
    /// </summary>
    static void Buttons(GameObject parent, params string[] handlers)
    {
        foreach (string handler in handlers) Button(Obj(handler, parent), handler);
    }

    static void Button(GameObject go, string handler)
    {
        // Every button targets the current scene's GUI object, so it works only after Common has
        // set gui.
        UIButtonMessage message = go.AddComponent<UIButtonMessage>();
        message.target = gui.gameObject;
        message.functionName = handler;
    }

    static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>Labels named after GUIController fields, set into those fields.</summary>
    static void Labels(GameObject parent, params string[] fields)
    {
        // Looks up a public GUIController field by name; a name with no such field makes GetField
        // return null and SetValue throw.
        foreach (string field in fields) typeof(GUIController).GetField(field).SetValue(gui, Label(parent, field));
    }

    static UISprite[] Stars(GameObject parent)
    {
        var stars = new UISprite[3];
        // Three sprites, named Star1 to Star3.
        for (int i = 0; i < 3; i++) stars[i] = Obj("Star" + (i + 1), parent).AddComponent<UISprite>();
        return stars;
    }

    /// <summary>Settings buttons; steering types and handedness types are each other's twins.</summary>
    static void Settings(GameObject parent, params string[] names)
    {
        var made = new List<SettingsButtons>();
        foreach (string name in names)
        {
            SettingsButtons button = Obj(name, parent).AddComponent<SettingsButtons>();
            // The object name is matched to a SettingsButtonTypes member, ignoring case.
            button.button = (SettingsButtons.SettingsButtonTypes)System.Enum.Parse(typeof(SettingsButtons.SettingsButtonTypes), name, true);
            button.buttonSprite = Obj("Sprite", button.gameObject).AddComponent<UISprite>();
            made.Add(button);
        }
        // Types up to tilt form group 0, types from rightHanded on form group 2, and everything
        // between forms group 1.
        System.Func<SettingsButtons, int> group = b => b.button <= SettingsButtons.SettingsButtonTypes.tilt ? 0 : b.button >= SettingsButtons.SettingsButtonTypes.rightHanded ? 2 : 1;
        foreach (SettingsButtons button in made)
            button.twinButtonsSprites = made.FindAll(o => o != button && group(o) == group(button) && group(o) != 1).ConvertAll(o => o.buttonSprite).ToArray();
    }

    static void Common()
    {
        // Every scene builds a GameManager, but GameManager.Awake destroys any copy once an
        // instance exists. This object, along with its ShopController and AudioSource, survives
        // only in the first scene loaded.
        GameObject manager = Obj("GameManager");
        manager.AddComponent<GameManager>();
        manager.AddComponent<ShopController>();
        manager.AddComponent<AudioSource>();

        GameObject root = Obj("GUI");
        // gui is set here, before any Button or Labels call below uses it.
        gui = root.AddComponent<GUIController>();
        gui.uiRoot = root.AddComponent<UIRoot>();
        gui.loadingScreenSprite = Engine.Prefab(Obj("loadingScreenSprite"));
        gui.failSplash = Obj("failSplash", root);
        gui.failSplash.AddComponent<Animator>();
        gui.landingInfo = Obj("landingInfo", root);
        Label(gui.landingInfo, "LandingHint", "Tap the moving indicator at the centre of the landing strip");
        gui.worldRanks = new UILabel[0];
        // Each public GUIController field whose name starts with "panel" gets a GameObject of that
        // name, with a single "Content" child.
        foreach (FieldInfo field in typeof(GUIController).GetFields())
            if (field.Name.StartsWith("panel"))
            {
                GameObject panel = Obj(field.Name, root);
                Obj("Content", panel);
                field.SetValue(gui, panel);
            }

        // Three ride buttons with carIndex 0 to 2, matching GameManager.cars, each with a "Stars"
        // label.
        GameObject c = Content(gui.panelChooseRide);
        for (int i = 0; i < 3; i++)
        {
            SelectCarButton boat = Obj("Boat" + (i + 1), c).AddComponent<SelectCarButton>();
            boat.carIndex = i;
            boat.stars = Label(boat.gameObject, "Stars");
        }
        Buttons(c, "EnterSettings", "EnterShop", "ShowMoreGames");

        Settings(Content(gui.panelSteerSetting), "Wheel", "Buttons", "Tilt");
        Buttons(Content(gui.panelSteerSetting), "EnterChooseMode");

        c = Content(gui.panelChooseMode);
        // One button per GameModes value: ModeNormal, ModeFun, ModeKids and ModeBaby.
        foreach (GameManager.GameModes mode in System.Enum.GetValues(typeof(GameManager.GameModes)))
            Obj("Mode" + Capitalized(mode), c).AddComponent<SelectModeButton>().mode = mode;
        Buttons(c, "EnterChooseRide", "EnterShop");

        c = Content(gui.panelLevels);
        GameObject grid = Obj("levelGrid", c);
        gui.levelGrid = grid.transform;
        // Ten tiles, Level01 to Level10, one per level scene, each calling SelectLevel and holding
        // a score label, a lock and three stars.
        for (int i = 1; i <= 10; i++)
        {
            GameObject tile = Obj("Level" + i.ToString("00"), grid);
            Button(tile, "SelectLevel");
            Obj("Background", tile);
            GameObject info = Obj("Info", tile);
            Label(info, "Label - score");
            Obj("Lock", info);
            Stars(Obj("Stars", info));
        }
        Buttons(c, "BackFromLevels");

        Settings(Content(gui.panelSettings), "Wheel", "Buttons", "Tilt", "Music", "Sfx", "RightHanded", "LeftHanded");
        Buttons(Content(gui.panelSettings), "LeaveSettings");
        Buttons(Content(gui.panelPause), "Resume", "EnterSettings", "Retry", "LoadMainMenu");

        c = Content(gui.panelSummary);
        Labels(c, "summaryLevelNumber", "summaryScore", "summaryTime", "summaryBestTime", "summaryTargetTime");
        gui.summaryStars = Stars(Obj("summaryStars", c));
        Buttons(c, "NextLevel", "Retry", "LoadMainMenu");

        c = Content(gui.panelSummaryFailed);
        Labels(c, "summaryFailedLevelNumber", "summaryFailedBestTime", "summaryFailedTargetTime");
        Buttons(c, "Retry", "LoadMainMenu");

        c = Content(gui.panelShop);
        // One buy button per ShopItems value, from BuyUnlockLevel to BuyModeBaby.
        foreach (PluginsConfiguration.ShopItems item in System.Enum.GetValues(typeof(PluginsConfiguration.ShopItems)))
            Obj("Buy" + Capitalized(item), c).AddComponent<ShopButtons>().product = item;
        Buttons(c, "RestorePruchases", "LeaveShop");

        Buttons(Content(gui.panelUnlockLevel), "CloseUnlockLevel");
        Buttons(Content(gui.panelAdNotAvailable), "CloseVideoNotAvailable");
        Buttons(Content(gui.panelBuyContinue), "CloseBuyProtections");

        c = Content(gui.panelContinue);
        Labels(c, "protectionsFromGameModeLabel");
        Buttons(c, "UseContinue", "CancelContinue");
        Obj("WatchVideo", c).AddComponent<WatchVideo>();

        c = Content(gui.panelGame);
        Labels(c, "smallLevel");
        Labels(Obj("LevelBanner", c), "bigLevel");
        gui.progressBar = Obj("progressBar", c);
        gui.progressBarValue = Obj("progressBarValue", gui.progressBar).AddComponent<UISprite>();
        Labels(gui.progressBar, "parkingAcc", "parkingSpeedLabel");
        gui.parkingEngineWarning = Label(gui.progressBar, "parkingEngineWarning", "Turn the engine off to park");
        Buttons(c, "Pause", "MoreGamesParking");
        // One button per CameraButtonTypes value, named "Camera" plus the capitalized value.
        foreach (CameraButtons.CameraButtonTypes type in System.Enum.GetValues(typeof(CameraButtons.CameraButtonTypes)))
            Obj("Camera" + Capitalized(type), c).AddComponent<CameraButtons>().button = type;
        foreach (TurnButtons.TurnDirections direction in System.Enum.GetValues(typeof(TurnButtons.TurnDirections)))
            Obj("Turn" + Capitalized(direction), c).AddComponent<TurnButtons>().turnDirection = direction;
    }

    static GameObject MainCamera()
    {
        GameObject camera = Obj("Main Camera", null, 0, 5, -10);
        // Camera.main looks objects up by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>A level: the boat starts at the origin heading +z; checkpoints every 10 m ahead, then
    /// the parking area; buildings, railings, buoys and the crocodile lie beside the way.</summary>
    static void Level(int level)
    {
        // Only level cameras get CamSmoothFollow, which AirPlaneBehaviour, TouchSteering and
        // GameManager.GameOver fetch from Camera.main.
        MainCamera().AddComponent<CamSmoothFollow>();
        GameObject hud = Obj("HUD");
        hud.AddComponent<GUIPositionController>();
        // The HUD faces the camera, so its local +x is the screen's left: the wheel sits on the right.
        Obj("HudWheel", hud, -0.4f, -0.25f).AddComponent<HudElementController>();
        Obj("HudPedal", hud, 0.4f, -0.25f).AddComponent<HudElementController>();

        Obj("TouchSteering").AddComponent<TouchSteering>();
        Obj("Timer").AddComponent<Timer>();
        BoatManager boats = Obj("BoatManager").AddComponent<BoatManager>();
        boats.spawnArea = Obj("SpawnArea").transform;
        boats.boats = new[] { Boat(0), Boat(1), Boat(2) };

        // A box 10 high centred at y = -5, so its top face lies at y = 0.
        Box("Water", 0, -5, 0, new Vector3(500, 10, 500), 4).AddComponent<FloatableWater>();
        // Integer division adds one checkpoint every four levels: level 1 gets 3, level 5 gets 4,
        // and levels 9 and 10 get 5.
        int checkpoints = 2 + (level + 3) / 4;
        for (int i = 1; i <= checkpoints; i++) Box("CP" + i.ToString("00"), 0, 0, 10 * i, new Vector3(8, 6, 1), 0, "CheckPoint", true);
        // The parking area sits 12 m past the last checkpoint; for level 1 that is z = 42.
        float parkingZ = 10 * checkpoints + 12;
        GameObject parking = Box("ParkingArea", 0, 0, parkingZ, new Vector3(12, 6, 12), 0, "ParkingArea", true);
        GameObject centre = Obj("ParkingAreaCenter", parking);
        // Hidden at start; Show reports it as shown or hidden by activeSelf.
        centre.SetActive(false);
        parking.AddComponent<ParkingArea>().parkingAreaCenter = centre.transform;

        Box("Building1", -14, 5, 15, new Vector3(8, 10, 8), 10);
        // The second building moves 1 m further ahead with each level.
        Box("Building2", 14, 5, 25 + level, new Vector3(8, 10, 8), 10);
        // The railings at x = ±6 line the sides of the 12 m parking box, level with its centre.
        Box("Railing1", -6, 0.5f, parkingZ, new Vector3(0.3f, 1, 12), 11);
        Box("Railing2", 6, 0.5f, parkingZ, new Vector3(0.3f, 1, 12), 11);

        AirPlaneManager planes = Obj("AirPlaneManager").AddComponent<AirPlaneManager>();
        planes.airPlanePrefab = Engine.Prefab(Obj("AirPlane"));
        planes.airPlanePrefab.AddComponent<AirPlaneBehaviour>();
        planes.explosionPrefab = Engine.Prefab(Obj("Explosion"));
        planes.explosionPrefab.AddComponent<ParticleSystem>();

        Obj("Buoy1", null, -4, 0, 20).AddComponent<Bobbing>();
        Obj("Buoy2", null, 4, 0, 20).AddComponent<Bobbing>();

        var waypoints = new CrocodileWaypoint[3];
        // Waypoint x alternates between 28, 34 and 28, and z runs 10, 18, 26.
        for (int i = 0; i < 3; i++) waypoints[i] = Obj("Waypoint" + (i + 1), null, 28 + 6 * (i % 2), 0, 10 + 8 * i).AddComponent<CrocodileWaypoint>();
        GameObject crocodile = Box("Crocodile", 30, 0, 10, new Vector3(1, 1, 3), 0, "Untagged", true);
        crocodile.AddComponent<Animator>();
        crocodile.AddComponent<NavMeshAgent>();
        crocodile.AddComponent<CrocodileBehaviour>().waypoints = waypoints;
    }

    /// <summary>A boat prefab: hull, front, centre of mass, landing strip with its moving indicator,
    /// engine spume, propeller and crash sound; mass 3000 and volume 9000 float it half a metre up.</summary>
    static GameObject Boat(int index)
    {
        GameObject boat = Obj("Boat" + (index + 1), null, 0, 0.5f, 0);
        BoatControl control = boat.AddComponent<BoatControl>();
        boat.AddComponent<AudioSource>();
        boat.AddComponent<BoxCollider>().size = new Vector3(3, 3, 10);
        // Engine force is 30000, 35000 or 40000 for boats 1 to 3.
        control.engineForce = 30000 + 5000 * index;
        control.centerOfMass = Obj("CenterOfMass", boat).transform;
        Obj("Front", boat, 0, 1.5f, 5);
        control.landingStrip = Obj("LandingStrip", boat, 0, 2, -4);
        // The centre is 4 m ahead within the strip, which puts it 2 m up and level with the boat's
        // origin.
        control.landingStripCenter = Obj("LandingStripCenter", control.landingStrip, 0, 0, 4).transform;
        GameObject indicator = Obj("LandingIndicator", control.landingStrip);
        indicator.tag = "LandingIndicator";
        indicator.layer = 13;
        indicator.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 1);
        indicator.AddComponent<LandingIndicator>().landingCenter = control.landingStripCenter;
        control.engineSpume = Obj("EngineSpume", boat, 0, -1, -5).transform;
        control.engineSpume.gameObject.AddComponent<ParticleSystem>();
        Obj("Propeller", boat, 0, -1, -5).AddComponent<RotateRottotor>();
        control.crashSound = Obj("CrashSound", boat).AddComponent<AudioSource>();
        return Engine.Prefab(boat);
    }
}
