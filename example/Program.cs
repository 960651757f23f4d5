/*
 * The start. It plays the Unity player's part and no more: it registers the prefabs and builds the
 * menu (0) and game (1) scenes in code, as Unity would load them (the art is a blank placeholder:
 * named, empty clips and meshes), runs the engine stand-in's frame loop and turns typed commands
 * into the keys and button clicks a player would give. `--seed N` fixes the random draws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Shared by City and BuildGame, so label i of the WarCity prefab and landing pad i of the game
    /// sit at the same x. Its five entries set how many of each are made, and BuildGame also uses
    /// the index to name the pads, spheres and labels.
    /// </summary>
    static readonly float[] placesX = { -4000f, -2000f, 0f, 2000f, 4000f };

    /// <summary>
    /// Set only by BuildMenu and BuildGame as a scene is built. Execute reads it to refuse commands
    /// meant for the other scene and to notice that a command changed scene.
    /// </summary>
    public static int scene;
    /// <summary>
    /// Filled in by the scene builders and left pointing at the components of the last scene built.
    /// The scene check in Execute keeps a command from reaching the ones of a scene not currently
    /// built.
    /// </summary>
    public static MainMenu_Camera menuCamera;
    public static Engine engine;
    public static CharacterController lander;

    /// <summary>
    /// Without --seed the tick count seeds the draws, so runs differ. With it, the argument after
    /// the flag must be an integer or int.Parse throws, and a flag with nothing after it makes
    /// args[seed + 1] run past the array.
    /// </summary>
    public static void Main(string[] args)
    {
        int seed = Array.IndexOf(args, "--seed");
        Boot(seed >= 0 ? int.Parse(args[seed + 1]) : Environment.TickCount);
        // The starting state is printed once, before any input is read.
        Console.WriteLine(State());
        string line;
        // Stops at end of input or at a line that trims to quit. Every other line is answered by
        // Execute, including a blank one, which gets "unknown command".
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            Console.WriteLine(Execute(line));
        }
    }

    /// <summary>
    /// Order matters here: the seed is set before anything can draw, the ad object exists before
    /// the first scene loads, and the prefabs are registered before BuildMenu, which instantiates
    /// the first car from Resources by name.
    /// </summary>
    public static void Boot(int seed)
    {
        Player.Reset();
        UnityEngine.Random.InitState(seed);
        new GameObject("AdmobController").AddComponent<Admob>();
        Player.AddPrefab("WarCity", City());
        Player.AddPrefab("Missile", Missile());
        for (int n = 1; n <= 3; n++) {
            Player.AddPrefab("SM_Veh_Car_Sedan_0" + n, Car("SM_Veh_Car_Sedan_0" + n));
        }
        Player.AddScene(0, BuildMenu);
        Player.AddScene(1, BuildGame);
        // These are the same two frames Execute allows after a scene change, so the menu is built
        // and its scripts have started before State reads the Play and MoreGames labels.
        SceneManager.LoadScene(0);
        Player.Frame();
        Player.Frame();
    }

    // The commands a player gives, each with the scene it belongs to.
    static readonly Dictionary<string, (int scene, Action run)> commands = new Dictionary<string, (int scene, Action run)> {
        // Keys are matched against the typed words rejoined with single spaces. The axis commands
        // set a value that "none" puts back to 0 on both axes. "press both" calls both click
        // handlers within one command, so both happen before the next frame.
        ["play"] = (0, () => menuCamera.OnPlayClick()),
        ["moregames"] = (0, () => menuCamera.OnMoreGames()),
        ["left"] = (1, () => Player.SetAxis("Horizontal", -1f)),
        ["right"] = (1, () => Player.SetAxis("Horizontal", 1f)),
        ["up"] = (1, () => Player.SetAxis("Vertical", 1f)),
        ["down"] = (1, () => Player.SetAxis("Vertical", -1f)),
        ["none"] = (1, () => { Player.SetAxis("Horizontal", 0f); Player.SetAxis("Vertical", 0f); }),
        ["press left"] = (1, () => lander.onLeftClick()),
        ["press right"] = (1, () => lander.onRightClick()),
        ["press both"] = (1, () => { lander.onLeftClick(); lander.onRightClick(); }),
        ["release"] = (1, () => lander.onLeftRelease()),
        ["continue"] = (1, () => engine.OnContinueClick()),
        ["retry"] = (1, () => engine.OnRetryClick()),
        ["menu"] = (1, () => engine.OnMenuClick()),
    };

    // Runs one command, then a frame (two when a scene loads, so that it has started), and
    // answers with the state.
    public static string Execute(string line)
    {
        // Splitting on spaces and dropping empty entries lets extra spaces through, so "wait
        // 0.5" still waits. The number is parsed with the invariant culture, so 0.5 works whatever
        // the machine's locale. A wait skips the scene check and the frames below.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
            Player.Run(seconds);
            return State();
        }
        // The rejoined words are the key, not the raw line; the error echoes the raw line.
        if (!commands.TryGetValue(string.Join(" ", words), out (int scene, Action run) command)) {
            return "unknown command: " + line;
        }
        // A command for the other scene is refused before it runs, so it never touches a stale
        // menuCamera, engine or lander.
        if (command.scene != scene) {
            return "not in the " + (command.scene == 0 ? "menu" : "game");
        }
        command.run();
        // scene is read after the command runs and compared after one frame. If a builder ran in
        // that frame and set another number, a second frame follows. A load that rebuilds the same
        // scene number leaves scene equal, so it gets only one frame.
        int before = scene;
        Player.Frame();
        if (scene != before) Player.Frame();
        return State();
    }

    public static string State()
    {
        // The menu labels are found by name, so they must be active. The game state is read
        // through the engine and lander fields instead.
        if (scene == 0) {
            return "scene 0, menu: " + string.Join(" | ", new[] { "Play", "MoreGames" }.Select(n => GameObject.Find(n).GetComponent<Text>().text));
        }
        Engine e = engine;
        // " (red)" marks a label whose green component is 0, as with Color.red (white has 1). The
        // lander's position prints through Vector3.ToString. Only places whose isItInGame is true
        // are listed, each with its label text and x.
        string state = "scene 1, game: altitude " + e.txtAltitude.text + " | speed " + e.txtHorSpeed.text + " " + e.txtVerSpeed.text
            + (e.txtHorSpeed.color.g == 0f ? " (red)" : "") + " | time " + e.txtTime.text + " | fuel " + e.txtFuel.text
            + (e.txtFuel.color.g == 0f ? " (red)" : "") + " | score " + e.txtScore.text + " | fps " + GameObject.Find("FPS").GetComponent<Text>().text
            + "\n  lander " + lander.transform.position + " | camera size " + e.mainCamera.orthographicSize + " | places in play: "
            + string.Join(", ", e.landingPlaces.Where(p => p.isItInGame()).Select(p => p.textObject.text + " at x " + p.transform.position.x));
        // Each result screen is reported only while its object is active, and BuildGame starts
        // both inactive.
        if (e.goLandingScreen.activeSelf) {
            state += "\n  landing screen: " + e.txtLanding.text + " = " + e.lblLanding.text + " | total " + e.txtPointsSucessful.text + " | " + e.txtNewRecordSucessful.text;
        }
        if (e.goGameOverScreen.activeSelf) {
            state += "\n  game over screen: score " + e.txtPointsGameOver.text + " | " + e.txtNewRecordGameOver.text;
        }
        return state;
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent, or
    /// world coordinates when parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float z = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Text Label(string name, Transform parent, string text, float x = 0f, float y = 0f)
    {
        Text label = Make(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The box is solid unless trigger is passed as true.
    /// </summary>
    static void Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// Each label is a child of the prefab's root, at a placesX x and 40 up. textAnimationList
    /// keeps the labels in placesX order.
    /// </summary>
    static GameObject City()
    {
        var city = new GameObject("WarCity");
        city.AddComponent<UpdateCityValues>().textAnimationList = placesX
            .Select((x, i) => Label("Label" + i, city.transform, "", x, 40f).gameObject.AddComponent<TextAnimation>()).ToArray();
        return city;
    }

    /// <summary>
    /// The box collider is on the RocketBody child, not on the tagged root, with its longest side
    /// (6) along z.
    /// </summary>
    static GameObject Missile()
    {
        var missile = new GameObject("Missile") { tag = "Missile" };
        Rocket rocket = missile.AddComponent<Rocket>();
        rocket.psExplosion = missile.AddComponent<ParticleSystem>();
        rocket.meshRocket = missile.AddComponent<MeshRenderer>();
        GameObject body = Make("RocketBody", missile.transform, 0f, 0f);
        body.AddComponent<RocketCollider>();
        Box(body, 2f, 2f, 6f);
        return missile;
    }

    /// <summary>
    /// Kinematic, so physics forces do not move the body; its box is 8 long on z.
    /// </summary>
    static GameObject Car(string name)
    {
        var car = new GameObject(name);
        car.AddComponent<MovingCar>();
        car.AddComponent<Rigidbody>().isKinematic = true;
        Box(car, 4f, 2f, 8f);
        return car;
    }

    static void BuildMenu()
    {
        scene = 0;
        GameObject target = Make("Target", null, 0f, 0f);
        // The camera starts 50 up and 300 back from the target at the origin. Its script gets the
        // target, speed and click sound set directly.
        GameObject cam = Make("Main Camera", null, 0f, 50f, -300f);
        cam.AddComponent<Camera>();
        menuCamera = cam.AddComponent<MainMenu_Camera>();
        menuCamera.target = target.transform;
        menuCamera.speed = 30f;
        menuCamera.buttonClick = Clip("ButtonClick");
        menuCamera.audioSource = cam.AddComponent<AudioSource>();
        // Each label's text holds three versions separated by |, in the order Portuguese, English
        // and Spanish, and a Translate component is added to it.
        Label("Play", null, "Jogar|Play|Jugar").gameObject.AddComponent<Translate>();
        Label("MoreGames", null, "Mais Jogos|More Games|Más Juegos").gameObject.AddComponent<Translate>();
        GameObject street = Make("Street", null, 0f, 0f);
        // The two tagged trigger boxes and the car share y -93 and z 260. Along x the car starts
        // at -440, with the points at 0 and 400.
        GameObject point1 = Make("Reference1", street.transform, 0f, -93f, 260f);
        GameObject point2 = Make("Reference2", street.transform, 400f, -93f, 260f);
        point1.tag = "Point1";
        point2.tag = "Point2";
        Box(point1, 20f, 20f, 20f, true);
        Box(point2, 20f, 20f, 20f, true);
        // Resources.Load returns null for a name that Boot did not register.
        UnityEngine.Object.Instantiate(Resources.Load("SM_Veh_Car_Sedan_01"), new Vector3(-440f, -93f, 260f), Quaternion.identity, street.transform);
    }

    static void BuildGame()
    {
        scene = 1;
        // The ground's box is 100 high and centred at y -50, so its top is at y 0. It is 30000
        // wide, covering every pad between -4000 and 4000.
        Box(Make("Ground", null, 0f, -50f), 30000f, 100f, 400f);
        GameObject hud = Make("HUD", null, 0f, 0f);
        hud.AddComponent<RatioFixer>();

        // The lander starts 1000 above the ground at x 0, turned 90 degrees about y.
        GameObject go = Make("Lander", null, 0f, 1000f);
        go.tag = "Player";
        go.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
        go.AddComponent<Rigidbody>();
        Box(go, 20f, 20f, 20f);
        go.AddComponent<ParticleSystem>();
        go.AddComponent<LanderInfo>().txtAltitude = Label("LanderAltitude", go.transform, "", 0f, 20f);
        lander = go.AddComponent<CharacterController>();
        lander.upVel = 0.4f;
        lander.forwardVel = 3f;
        lander.dragFactor = 0.02f;
        lander.speedRotation = 90f;
        lander.psExplosion = go.GetComponent<ParticleSystem>();
        lander.engineAudioSource = go.AddComponent<AudioSource>();
        lander.accelerateAudioSource = go.AddComponent<AudioSource>();
        lander.accelerateForward = go.AddComponent<AudioSource>();
        lander.audioSource = go.AddComponent<AudioSource>();
        lander.landingSound = Clip("Landing");
        lander.explodeSound = Clip("Explosion");
        lander.accelerateSound = Clip("Accelerate");
        lander.flyingAroundSound = Clip("FlyingAround");
        GameObject helicopter = Make("Helicopter", go.transform, 0f, 0f);
        lander.helicopter = helicopter.transform;
        lander.meshHelicopter = helicopter.AddComponent<MeshRenderer>();
        // Both rotors sit 5 above the helicopter's origin and spin at 720; they differ only in
        // axis.
        MeshRenderer Rotor(string name, Vector3 axis)
        {
            GameObject rotor = Make(name, helicopter.transform, 0f, 5f);
            HeliceRotation rotation = rotor.AddComponent<HeliceRotation>();
            rotation.vectorRotation = axis;
            rotation.speed = 720f;
            return rotor.AddComponent<MeshRenderer>();
        }
        lander.meshHelice1 = Rotor("Rotor", Vector3.up);
        lander.meshHelice2 = Rotor("TailRotor", Vector3.right);
        // The wreck object starts hidden under the lander.
        lander.explodedHelicopter = Make("ExplodedHelicopter", go.transform, 0f, 0f);
        lander.explodedHelicopter.SetActive(false);

        // The camera shares the lander's x and y and sits 500 back. SmoothCamera's Start therefore
        // takes (0, 0, -500) as its offset and keeps the lander centred.
        GameObject cam = Make("Main Camera", null, 0f, 1000f, -500f);
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographicSize = 100f;
        cam.AddComponent<SmoothCamera>().target = go.transform;

        var places = new TextAnimation[placesX.Length];
        for (int i = 0; i < placesX.Length; i++) {
            // Pad i sits at placesX[i], and its 10-high box spans y 0 to 10, on top of the ground.
            // Its label floats at y 40 over the same x, with a trigger box 200 wide, as wide as
            // the pad.
            GameObject pad = Make("LandingPlace" + i, null, placesX[i], 5f);
            pad.tag = "landingPlace";
            Box(pad, 200f, 10f, 400f);
            GameObject sphere = Make("ReferenceSphere" + i, pad.transform, 0f, 0f);
            // Layers are looked up by name, and a name missing from the project's layers gives -1.
            sphere.layer = LayerMask.NameToLayer("UI_Landing");
            Box(sphere, 4f, 4f, 4f);
            Text label = Label("Label" + i, null, "", placesX[i], 40f);
            label.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
            Box(label.gameObject, 200f, 60f, 60f, true);
            places[i] = label.gameObject.AddComponent<TextAnimation>();
            places[i].referenceSphere = sphere;
        }

        // Two soldiers stand at x -1000 and 3000, each aimed at the lander object.
        foreach (float x in new[] { -1000f, 3000f }) {
            GameObject soldier = Make("Soldier", null, x, 1f);
            soldier.AddComponent<Animator>();
            Enemy enemy = soldier.AddComponent<Enemy>();
            enemy.target = go;
            enemy.audioSource = soldier.AddComponent<AudioSource>();
        }

        Text fps = Label("FPS", hud.transform, "");
        fps.gameObject.AddComponent<dsFPS>().txtFPS = fps;
        GameObject hint = Make("Hint", hud.transform, 0f, 0f);
        hint.AddComponent<invisible>();
        Label("HintText", hint.transform, "Segure os dois lados para subir|Hold both sides to go up|Mantén ambos lados para subir").gameObject.AddComponent<Translate>();

        GameObject landing = Make("LandingScreen", hud.transform, 0f, 0f);
        PointsAnimation points = landing.AddComponent<PointsAnimation>();
        points.audioSouce = landing.AddComponent<AudioSource>();
        points.pointsSound = Clip("Points");
        GameObject gameOver = Make("GameOverScreen", hud.transform, 0f, 0f);

        engine = Make("SceneController", null, 0f, 0f).AddComponent<Engine>();
        engine.mainCamera = camera;
        engine.lander = go;
        engine.txtAltitude = Label("txtAltitude", hud.transform, "");
        engine.txtHorSpeed = Label("txtHorSpeed", hud.transform, "");
        engine.txtVerSpeed = Label("txtVerSpeed", hud.transform, "");
        engine.txtScore = Label("txtScore", hud.transform, "0");
        engine.txtTime = Label("txtTime", hud.transform, "");
        // Some labels are shared: the fuel label by engine and lander, and lblLanding and
        // txtPointsSucessful by engine and the points animation. Writes from either side show on
        // the same Text.
        engine.txtFuel = lander.txtFuel = Label("txtFuel", hud.transform, "");
        engine.goLandingScreen = landing;
        engine.goGameOverScreen = gameOver;
        engine.landingPlaces = places;
        // This is a separate object named ReferenceSphere at the origin, not one of the per-pad
        // spheres.
        engine.referenceSphere = Make("ReferenceSphere", null, 0f, 0f);
        engine.txtLanding = Label("txtLanding", landing.transform, "");
        engine.lblLanding = points.txtLandingPoints = Label("lblLanding", landing.transform, "0");
        engine.txtPointsSucessful = points.txtTotalPoints = Label("txtPointsSucessful", landing.transform, "0");
        engine.txtNewRecordSucessful = Label("txtNewRecordSucessful", landing.transform, "");
        engine.txtNewRecordSucessful.gameObject.AddComponent<Translate>();
        engine.txtPointsGameOver = Label("txtPointsGameOver", gameOver.transform, "0");
        engine.txtNewRecordGameOver = Label("txtNewRecordGameOver", gameOver.transform, "");
        engine.txtNewRecordGameOver.gameObject.AddComponent<Translate>();
        // The result screens are hidden only after their labels are made. GameObject.Find skips
        // inactive hierarchies, so it cannot reach those labels until a screen is shown.
        landing.SetActive(false);
        gameOver.SetActive(false);
        // Wired last, once every engine field is set.
        lander.gameController = engine;
    }
}
