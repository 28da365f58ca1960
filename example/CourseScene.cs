// The course scenes (levelpack1_ios to levelpack4_ios): nine placeholder holes from one generator,
// the terrain under them, the ball, cameras, controller, HUD and sounds. A hole runs from its start
// pad towards -z to a cup 0.3 wide and 0.2 deep; its far end is open, so a ball that misses the
// cup can roll off onto the terrain. One of each obstacle stands on holes 2 to 7 (hole 7's no-sleep
// zone on the crest of a hump).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The greens' top is at GreenHeight, so the cameras (at a height of 2, pitched 20 degrees down) see the ball mid-screen.</summary>
    public const float HoleSpacing = 20f, GreenHeight = 1.2f, GreenWidth = 1.6f, CupHalf = 0.15f, BallRadius = 0.1f;
    /// <summary>
    /// Layer numbers for the greens (also used for borders and obstacles) and for the start pads.
    /// Shifted into a mask (1 &lt;&lt; 10 | 1 &lt;&lt; 11 = 3072), they are the only layers the
    /// coin shadows and the ball's sleep check look at, so the terrain is left out.
    /// </summary>
    const int GreenLayer = 10, PadLayer = 11;

    /// <summary>Length and par of holes 1 to 9.</summary>
    static readonly float[] lengths = { 6, 7, 7, 7, 8, 7, 6, 5, 8 };
    /// <summary>
    /// Both tables are indexed by hole number minus one, so only holes 1 to 9 are valid; CupZ, PadZ
    /// and BuildHole throw IndexOutOfRangeException for 0 or 10.
    /// </summary>
    static readonly int[] pars = { 2, 3, 3, 3, 3, 3, 2, 2, 3 };

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        return box;
    }

    static T Trigger<T>(GameObject go) where T : Collider
    {
        T collider = go.AddComponent<T>();
        collider.isTrigger = true;
        return collider;
    }

    static GameObject Solid(string name, Transform parent, Vector3 localPosition, Vector3 size, int layer)
    {
        GameObject go = Go(name, parent, localPosition);
        go.layer = layer;
        Box(go, Vector3.zero, size);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>Hole-local z of the cup and of the start pad.</summary>
    public static float CupZ(int hole) { return -lengths[hole - 1] / 2 + 1f; }
    /// <summary>
    /// Example for hole 1 (length 6): the cup sits at -3 + 1 = -2, one unit in from the open -z
    /// end, and the pad at 3 - 0.6 = 2.4. Its 0.6-wide box then spans 2.1 to 2.7, short of the back
    /// border's inner face at 3.
    /// </summary>
    public static float PadZ(int hole) { return lengths[hole - 1] / 2 - 0.6f; }

    static void CourseScene(int level)
    {
        // The game state is created before anything else in the scene, and the current hole is set
        // to 1 before any other component is added.
        var state = new GameObject("GameState").AddComponent<GameState>();
        state.currentHole = 1;

        var soundGroup = new GameObject("SoundGroup");
        var sounds = new Dictionary<string, AudioSource>();
        // Each clip gets its own child AudioSource, 1.2 seconds long, keyed by its name; the
        // holes, ball, terrain and controller below look them up by these exact strings.
        foreach (string name in new[] { "shoot", "golf_swing", "border_hit", "applause_good", "applause_average", "applause_bad",
            "ball_in_hole", "coins", "terrain_hit", "crowd_1", "crowd_2" })
            sounds[name] = SoundChild(soundGroup.transform, name, 1.2f);
        soundGroup.AddComponent<SoundGroup>();

        var holes = new List<Hole>();
        // The holes are built before the ball, because BuildBall places the ball on the first
        // hole's start pad.
        for (int n = 1; n <= 9; n++) holes.Add(BuildHole(n, level, sounds));

        // The terrain box is centred under hole 5 (x = 80) and is 220 wide, so it spans x -30 to
        // 190 around the greens at x 0 to 160. It is 60 deep (z -30 to 30), and its top lies at y
        // 0, 1.2 below the green tops.
        GameObject terrain = Solid("Terrain", null, new Vector3(HoleSpacing * 4, -0.5f, 0), new Vector3(HoleSpacing * 11, 1, 60), GameState.LAYER_TERRAIN_ID);
        terrain.AddComponent<TerrainListener>().soundFx = sounds["terrain_hit"];

        // The tag is what lets Camera.main find this camera.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        CameraController cameraController = camera.AddComponent<CameraController>();
        cameraController.rotationAroundHoleSpeed = 0.3f;
        CameraRotation cameraRotation = camera.AddComponent<CameraRotation>();
        var guiCamera = new GameObject("GUICamera");
        guiCamera.AddComponent<Camera>();
        GameObject arrow = Go("CameraArrow", guiCamera.transform, Vector3.zero);
        // The arrow's renderer and its CameraArrow script both start disabled.
        arrow.AddComponent<MeshRenderer>().enabled = false;
        arrow.AddComponent<CameraArrow>().enabled = false;
        var light = new GameObject("Light");
        light.AddComponent<Light>();
        light.transform.rotation = Quaternion.Euler(50, -30, 0);

        // The ball and camera hold references to each other, and both rotation and controller get
        // the same ball, so the ball is built after the camera.
        Ball ball = BuildBall(holes[0], sounds);
        ball.cameraRef = cameraController;
        cameraController.currentBall = ball;
        cameraRotation.ball = ball;

        var controller = new GameObject("GameController");
        GameController gameController = controller.AddComponent<GameController>();
        gameController.level = level;
        // The controller's ball-in-hole clip is the "coins" sound; each cup's own BallInHole below
        // gets the separate "ball_in_hole" clip.
        gameController.ballInHole = sounds["coins"];
        // The coin template is built once through the callback, and only its Rigidbody is kept for
        // the particle effect. Its shadow raycasts only onto green and pad layers.
        controller.AddComponent<CoinParticleEffect>().coinPrefab = Engine.NewPrefab("Coin", coin =>
        {
            coin.AddComponent<Rigidbody>().mass = 10;
            coin.AddComponent<SphereCollider>().radius = 0.04f;
            coin.AddComponent<MeshRenderer>();
            coin.AddComponent<CoinBlobShadow>().layerMask = 1 << GreenLayer | 1 << PadLayer;
            Go("CoinShadow", coin.transform, new Vector3(0, 0, -0.02f)).AddComponent<MeshRenderer>();
        }).GetComponent<Rigidbody>();

        BuildHUD(ball, state);

        var commentary = new GameObject("CommentaryAudio");
        // Each commentary line gets its own child AudioSource: 2.5 seconds for the hole-in-one, 2
        // seconds for the others.
        CommentaryAudio commentaryAudio = commentary.AddComponent<CommentaryAudio>();
        commentaryAudio.holeInOne = new[] { SoundChild(commentary.transform, "commentary_hole_in_one", 2.5f) };
        commentaryAudio.goodShootInHole = new[] { SoundChild(commentary.transform, "commentary_good_shot_1", 2f), SoundChild(commentary.transform, "commentary_good_shot_2", 2f) };
        commentaryAudio.goodShootCloseToHole = new[] { SoundChild(commentary.transform, "commentary_close", 2f) };

        new GameObject("GoogleAnalyticsChangeScene").AddComponent<GoogleAnalyticsChangeScene>();
    }

    static Hole BuildHole(int number, int level, Dictionary<string, AudioSource> sounds)
    {
        // side is the width of green left beside the cup on each side: 0.8 - 0.15 = 0.65.
        float half = lengths[number - 1] / 2, cupZ = CupZ(number), padZ = PadZ(number), side = GreenWidth / 2 - CupHalf;
        // Holes stand in a row along x, 20 apart (hole 9 at x = 160), with their top surface at y
        // 1.2; all hole parts are placed relative to this root.
        GameObject root = Go("Hole_" + number, null, new Vector3(HoleSpacing * (number - 1), GreenHeight, 0));
        Transform t = root.transform;

        // The green: five boxes on one object, leaving the cup open.
        GameObject green = Go("Level_" + number, t, Vector3.zero);
        green.layer = GreenLayer;
        green.AddComponent<MeshRenderer>();
        // The part from the cup's near edge to the pad end. For hole 1 (half 3, cup at -2) it is
        // 4.85 long, centred at z 0.575, so it spans -1.85 to 3. Each green box is 0.2 thick with
        // its top at y 0.
        Box(green, new Vector3(0, -0.1f, (cupZ + CupHalf + half) / 2), new Vector3(GreenWidth, 0.2f, half - cupZ - CupHalf));
        // The part beyond the cup, towards the open end. For hole 1 it is 0.85 long, centred at
        // -2.575, so it spans -3 to -2.15.
        Box(green, new Vector3(0, -0.1f, (cupZ - CupHalf - half) / 2), new Vector3(GreenWidth, 0.2f, cupZ - CupHalf + half));
        // The two strips on either side of the cup, 0.65 wide and 0.3 deep; for every hole they
        // are centred at x ±0.475 and reach from the cup's edge (±0.15) to the green's edge
        // (±0.8).
        Box(green, new Vector3(-(CupHalf + side / 2), -0.1f, cupZ), new Vector3(side, 0.2f, 2 * CupHalf));
        Box(green, new Vector3(CupHalf + side / 2, -0.1f, cupZ), new Vector3(side, 0.2f, 2 * CupHalf));
        // The cup floor spans y -0.3 to -0.2, so its top is 0.2 below the green surface; this is
        // what makes the cup 0.2 deep.
        Box(green, new Vector3(0, -0.25f, cupZ), new Vector3(2 * CupHalf, 0.1f, 2 * CupHalf));

        GameObject pad = Go("StartPad_" + number, t, new Vector3(0, 0, padZ));
        pad.layer = PadLayer;
        // The pad's box runs from y -0.02 to 0.002, so its top is level with the quad drawn at
        // 0.002, just above the green at 0.
        Box(pad, new Vector3(0, -0.009f, 0), new Vector3(0.6f, 0.022f, 0.6f));
        pad.AddComponent<MeshRenderer>();
        var quad = new Mesh();
        quad.vertices = new[] { new Vector3(-0.3f, 0.002f, -0.3f), new Vector3(0.3f, 0.002f, -0.3f), new Vector3(0.3f, 0.002f, 0.3f), new Vector3(-0.3f, 0.002f, 0.3f) };
        // Two triangles sharing the diagonal from vertex 0 to vertex 2 cover the 0.6 by 0.6
        // square.
        quad.triangles = new[] { 0, 1, 2, 0, 2, 3 };
        pad.AddComponent<MeshFilter>().sharedMesh = quad;

        // The side borders stand at x ±0.85 and are 0.1 thick, so their inner faces are flush with
        // the green's edges at ±0.8. They rise 0.2 above the green and run its full length.
        foreach (float x in new[] { -1f, 1f })
            Box(Go(x < 0 ? "Border_left" : "Border_right", t, new Vector3(x * (GreenWidth / 2 + 0.05f), 0.1f, 0)), Vector3.zero, new Vector3(0.1f, 0.2f, 2 * half)).gameObject.layer = GreenLayer;
        // The back border sits behind the pad end and is 1.8 wide, reaching the side borders'
        // outer faces at ±0.9. No border is added at the -z end.
        Box(Go("Border_back", t, new Vector3(0, 0.1f, half + 0.05f)), Vector3.zero, new Vector3(GreenWidth + 0.2f, 0.2f, 0.1f)).gameObject.layer = GreenLayer;

        GameObject cup = Go("BallInHole", t, new Vector3(0, -0.12f, cupZ));
        // The trigger spans y -0.18 to -0.06, entirely below the green surface. The ball touches
        // it only after dropping into the cup; resting on the floor, the ball's centre is at -0.1,
        // inside the sphere.
        Trigger<SphereCollider>(cup).radius = 0.06f;
        BallInHole ballInHole = cup.AddComponent<BallInHole>();
        ballInHole.holeId = number;
        ballInHole.ballInHole = sounds["ball_in_hole"];

        GameObject close = Go("BallCloseShotDetection", t, new Vector3(0, 0.1f, cupZ));
        // The sphere is centred at y 0.1, the height of a rolling ball's centre, and reaches 0.7
        // around the cup.
        Trigger<SphereCollider>(close).radius = 0.7f;
        close.AddComponent<BallCloseShotDetection>().audioSources = new[] { sounds["crowd_1"], sounds["crowd_2"] };

        Hole hole = root.AddComponent<Hole>();
        hole.holeNumber = number;
        hole.par = pars[number - 1];
        hole.startPad = pad.transform;
        hole.level = green.transform;
        // The camera pivot is the hole's origin, the middle of the green at its top surface.
        hole.cameraRotationPivot = Go("CameraPivot", t, Vector3.zero).transform;
        // Holes 1, 8 and 9 match no case, so they get no obstacle.
        BuildObstacle(number, hole, cupZ);
        return hole;
    }

    static void BuildObstacle(int number, Hole hole, float cupZ)
    {
        Transform t = hole.transform;
        switch (number)
        {
            case 2:
                // The rotor sits at ball height in the middle of the green. The blade is 1 long,
                // so it does not reach the borders at ±0.8.
                GameObject blade = Solid("WindmillBlade", Go("WindmillRotor", t, new Vector3(0, 0.1f, 0)).transform, Vector3.zero, new Vector3(1f, 0.2f, 0.12f), GreenLayer);
                blade.AddComponent<Windmill>().rotationSpeed = 60;
                hole.obstacles.Add(blade.transform);
                break;
            case 3:
                // The roller is offset by half its 0.8 length, so its inner end lies at the pivot
                // (x 0) and its outer end at x 0.8, the green's edge.
                GameObject roller = Solid("Roller", Go("RollerPivot", t, new Vector3(0, 0.1f, 0.5f)).transform, new Vector3(0.4f, 0, 0), new Vector3(0.8f, 0.2f, 0.15f), GreenLayer);
                Rolling rolling = roller.AddComponent<Rolling>();
                rolling.rolFrom = 60;
                rolling.rolTo = -60;
                hole.obstacles.Add(roller.transform);
                break;
            case 4:
                GameObject walk = Go("TurtleWalk", t, new Vector3(0, 0.1f, 0));
                // The turtles' trigger covers the green's full width, 0.5 deep and 0.3 tall,
                // around the middle of the green.
                Box(walk, Vector3.zero, new Vector3(GreenWidth, 0.3f, 0.5f)).isTrigger = true;
                TurtleWalk turtles = walk.AddComponent<TurtleWalk>();
                // The end points at x ±0.7 leave room for a turtle 0.2 wide to stay within the
                // green's edges at ±0.8.
                turtles.fromTransform = Go("TurtleFrom", walk.transform, new Vector3(-0.7f, 0, 0)).transform;
                turtles.toTransform = Go("TurtleTo", walk.transform, new Vector3(0.7f, 0, 0)).transform;
                turtles.layerMask = 1 << GameState.LAYER_BALL_ID;
                turtles.speed = 0.25f;
                turtles.turtlePrefab = Engine.NewPrefab("Turtle", turtle =>
                {
                    // The turtle template is on the green layer, so the ball's sleep mask and the
                    // coin shadows count it like the green.
                    turtle.layer = GreenLayer;
                    turtle.AddComponent<Animator>();
                    Box(turtle, Vector3.zero, new Vector3(0.2f, 0.15f, 0.25f));
                    turtle.AddComponent<MeshRenderer>();
                });
                break;
            case 5:
                GameObject whale = Go("Whale", t, new Vector3(0, 0.1f, 0.6f));
                Trigger<SphereCollider>(whale).radius = 0.35f;
                whale.AddComponent<MeshRenderer>();
                Go("Spray", whale.transform, new Vector3(0, 0.4f, 0)).AddComponent<ParticleSystem>();
                WhaleSpray spray = whale.AddComponent<WhaleSpray>();
                spray.enabledSpray = true;
                spray.flyTime = 0.5f;
                // The force points towards -z, the cup's direction.
                spray.whaleForce = new Vector3(0, 0, -5);
                // The destination lies 0.8 before the cup on the pad side and 0.3 above the green.
                // For hole 5 (cup at -3) it is at z -2.2.
                spray.ballDestination = Go("WhaleDestination", t, new Vector3(0, 0.3f, cupZ + 0.8f)).transform;
                break;
            case 6:
                GameObject wind = Go("WindZone", t, new Vector3(0, 0.15f, 0));
                // The box spans y -0.05 to 0.35, covering a rolling ball's centre at 0.1, and z -1
                // to 1.
                Box(wind, Vector3.zero, new Vector3(GreenWidth, 0.4f, 2f)).isTrigger = true;
                WindZone zone = wind.AddComponent<WindZone>();
                zone.hole = number;
                zone.windForce = 3;
                break;
            case 7:
                // The zone lies on the crest of a low hump across the green: two boxes sloping down to either
                // side, their lower ends under the green. A ball may slow down on the crest but rolls on off it.
                const float crest = 0.05f, run = 0.5f;
                // For these numbers, slope = atan(0.05 / 0.5) ≈ 5.7 degrees, and length ≈ 0.5025 +
                // 0.1 ≈ 0.60. The extra 0.1 carries each half's far end about 0.01 below the green
                // top instead of ending on it.
                float slope = Mathf.Atan2(crest, run) * Mathf.Rad2Deg, length = new Vector2(run, crest).magnitude + 0.1f;
                foreach (float side in new[] { 1f, -1f })
                {
                    Quaternion tilt = Quaternion.Euler(side * slope, 0, 0);
                    // top is the midpoint of the half's upper face: from the crest point (0, 0.05,
                    // 0), half its length along the tilted forward direction. A positive x tilt
                    // turns +z downwards, so each half slopes down away from the crest. For side 1
                    // this is about (0, 0.02, 0.30).
                    Vector3 top = new Vector3(0, crest, 0) + tilt * new Vector3(0, 0, side * length / 2);
                    // The box centre is moved 0.1 (half the box's height) down along its tilted up
                    // axis, so the upper face, not the centre, lies on the slope line from the
                    // crest.
                    GameObject half = Solid(side > 0 ? "Hump_near" : "Hump_far", t, top - tilt * new Vector3(0, 0.1f, 0), new Vector3(GreenWidth, 0.2f, length), GreenLayer);
                    half.transform.localRotation = tilt;
                    hole.obstacles.Add(half.transform);
                }
                // The sphere sits 0.5 to the right of the centre line, with its centre at the
                // height of a ball resting on the crest (0.05 + 0.1).
                GameObject noSleep = Go("NoSleepZone", t, new Vector3(0.5f, crest + 0.1f, 0));
                Trigger<SphereCollider>(noSleep).radius = 0.25f;
                noSleep.AddComponent<NoSleepZone>();
                break;
        }
    }

    static Ball BuildBall(Hole first, Dictionary<string, AudioSource> sounds)
    {
        var go = new GameObject("Ball") { layer = GameState.LAYER_BALL_ID };
        // The ball's centre starts one radius above the pad's origin. For hole 1 that is (0, 1.4,
        // 2.4).
        go.transform.position = first.startPad.position + Vector3.up * BallRadius;
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.mass = 2.5f;
        body.drag = 1f;
        // While kinematic, the ball is not moved by physics, so it stays on the pad until the flag
        // is cleared.
        body.isKinematic = true;
        go.AddComponent<SphereCollider>().radius = BallRadius;
        go.AddComponent<MeshRenderer>();
        Ball ball = go.AddComponent<Ball>();
        ball.shootSound = sounds["shoot"];
        ball.borderHit = sounds["border_hit"];
        // Both aim objects share one swing clip.
        ball.ballAimIOS.golfSwingSound = ball.ballAim.golfSwingSound = sounds["golf_swing"];
        // Mask 3072 (greens and pads), the same one the coin shadows use.
        ball.ballPutToSleep.layerMash = 1 << GreenLayer | 1 << PadLayer;
        ball.applauseSounds = new Ball.Applause { good = sounds["applause_good"], avarage = sounds["applause_average"], bad = sounds["applause_bad"] };
        BallPlace place = go.AddComponent<BallPlace>();
        place.ballHoverHeight = 0.03f;
        place.ballHoverOffset = 0.15f;
        // The trail template is built once and holds only a MeshRenderer.
        go.AddComponent<BallTrail>().trailRenderPrefab = Engine.NewPrefab("BallTrail", trail => trail.AddComponent<MeshRenderer>());

        ShootPointer pointer = Go("ShootPointer", go.transform, Vector3.zero).AddComponent<ShootPointer>();
        pointer.gameObject.AddComponent<MeshRenderer>();
        pointer.minScale = new Vector2(0.1f, 0.1f);
        pointer.maxScale = new Vector2(0.3f, 1f);
        ball.shootPointer = pointer;
        // The power meter and glow are children at the ball's origin, so they follow the ball.
        Go("PowerMeter", go.transform, Vector3.zero).AddComponent<MeshRenderer>().gameObject.AddComponent<PowerMeter>();
        Go("BallGlow", go.transform, Vector3.zero).AddComponent<MeshRenderer>().gameObject.AddComponent<BallGlow>();
        return ball;
    }

    static void BuildHUD(Ball ball, GameState state)
    {
        // Every texture and skin is loaded by name through Tex and Skin; a name that does not load
        // leaves its field null.
        MinigolfHUD hud = new GameObject("MinigolfHUD").AddComponent<MinigolfHUD>();
        hud.ball = ball;
        hud.gameState = state;
        hud.inGameMenu = Tex("ingame_menu");
        hud.inGameMenuLarge = Tex("ingame_menu_large");
        hud.logo = Tex("logo_small");
        hud.dialogOverlay = Tex("dialog_overlay");
        hud.fontLargeOrange = Skin("iOS_FontLargeOrange");
        hud.fontLargeGreen = Skin("iOS_FontLargeGreen");
        hud.fontLargeBlue = Skin("iOS_FontLargeBlue");
        hud.fontMediumOrange = Skin("iOS_FontMediumOrange");
        hud.fontMediumGreen = Skin("iOS_FontMediumGreen");
        hud.fontMediumBlue = Skin("iOS_FontMediumBlue");
        hud.fontSmall = Skin("iOS_FontSmall");
        hud.fontXSmall = Skin("iOS_FontXSmall");
        hud.fontTiny = Skin("iOS_FontTiny");
        hud.grayButton = Skin("iOS_GrayButton");
        hud.disabledLarge = Skin("iOS_FontLargeGrayAlt");
        hud.highlightLeaderboardLabel = Skin("iOS_LeaderboardHighlightLabel");
        // Positions that leave an alignment or a size unset keep GUIPosition's defaults.
        GUIPosition.VerticalAlignment top = GUIPosition.VerticalAlignment.Top;
        hud.logoPosition = new GUIPosition { horizontalAlignment = GUIPosition.HorizontalAlignment.Left, verticalAlignment = top, positionX = 110, positionY = 40 };
        hud.shootPosition = new GUIPosition { verticalAlignment = top, positionY = 40 };
        hud.infoPosition = new GUIPosition { horizontalAlignment = GUIPosition.HorizontalAlignment.Left, verticalAlignment = top, positionX = 130, positionY = 40 };
        hud.menuButton = new GUIPosition { horizontalAlignment = GUIPosition.HorizontalAlignment.Right, verticalAlignment = top, positionX = -60, positionY = 45, width = 90, height = 70 };
        hud.messagePosition = new GUIPosition { positionY = -150, width = 600, height = 80 };
        // The scoreboard's message and rows are set on the scoreboardHUD the HUD already holds;
        // this object is not created here.
        hud.scoreboardHUD.messagePosition = new GUIPosition { positionY = -330, width = 600, height = 60 };
        hud.scoreboardHUD.rowPosition = new GUIPosition { positionY = -250, width = 600, height = 50 };
    }
}
