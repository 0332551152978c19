// Does the engine's part: builds the title and level scenes in code, plays typed input a line at a
// time, frame by frame, and prints what a player would see after each line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Touching Game first runs its static constructor, so both scenes are registered before Start
// loads the title.
Game.Start();
string line;
// Ends at the end of input, where ReadLine gives null, or after a quit; Quit is tested first so no
// line is read after quitting.
while (!Game.Quit && (line = Console.ReadLine()) != null)
{
    Game.Line(line);
    Console.WriteLine(Game.Status());
}

public static class Game
{
    public static bool Quit;

    static Game()
    {
        SceneManager.Register(0, "title", BuildTitle);
        SceneManager.Register(1, "level", BuildLevel);
        // Quit then ends both this read loop and the frame loop inside Line.
        Application.quitting += () => Quit = true;
    }

    // Starts on the title scene.
    public static void Start()
    {
        Quit = false;
        Input.ReleaseAll();
        SceneManager.LoadScene(0);
        // The load takes effect at the end of this frame; the second frame runs the new scene's
        // Start and Update before any input line is played.
        PlayerLoop.Frame();
        PlayerLoop.Frame();
    }

    /// <summary>
    /// "[SECONDS] INPUT...": holds keys, buttons and Name=value axes for SECONDS, or one frame;
    /// "click NAME" clicks the UI button of that name.
    /// </summary>
    public static void Line(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.ReleaseAll();
        // Only exactly two words make a click; "click" with any other number of words falls
        // through and is pressed as a key of that name.
        if (words.Length == 2 && words[0] == "click")
        {
            // Find sees only objects active in the hierarchy, so the pause buttons are found only
            // while their panel is active; an unknown name clicks nothing.
            Button button = GameObject.Find(words[1])?.GetComponent<Button>();
            if (button != null)
            {
                EventSystem.Click(button);
            }
            // With no words left the line plays one frame with no input: seconds stays 0 and
            // Math.Max makes the frame count 1.
            words = new string[0];
        }
        float seconds = 0;
        // A leading number is the duration, read with the invariant culture; if the first word
        // does not parse, seconds is 0 and that word is used as input instead.
        bool timed = words.Length > 0 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        foreach (string word in words.Skip(timed ? 1 : 0))
        {
            // Exactly one '=' makes an axis, as in MouseX=-3; a value that is not a number makes
            // float.Parse throw.
            string[] axis = word.Split('=');
            if (axis.Length == 2)
            {
                Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
            }
            else
            {
                // Down lasts only the first frame, since every frame clears it; held lasts until
                // the release after the frames.
                Input.Press(word);
            }
        }
        // A newly loaded scene has new objects, so a different first transform after the frames
        // shows that a load happened.
        Transform first = Object.FindObjectOfType<Transform>();
        // Sixty frames a second, matching the 1/60 s frame time: 2.5 gives 150 frames, and 0 or a
        // negative duration still gives one.
        for (int frame = Math.Max(1, (int)Math.Round(seconds * 60)); frame > 0 && !Quit; frame--)
        {
            PlayerLoop.Frame();
        }
        Input.ReleaseAll();
        // A scene loaded at the end of the last frame is shown after its own first frame.
        if (Object.FindObjectOfType<Transform>() != first && !Quit)
        {
            PlayerLoop.Frame();
        }
    }

    public static string Status()
    {
        string cursor = $"cursor {Cursor.lockState} {(Cursor.visible ? "shown" : "hidden")}";
        Player_Movement player = Object.FindObjectOfType<Player_Movement>();
        // Only the level has a Player_Movement, so the title reports just its name and the cursor.
        if (player == null)
        {
            return $"{SceneManager.GetActiveScene().name} | {cursor}";
        }
        HintManager hints = Object.FindObjectOfType<HintManager>();
        // The timer and the win check share this image, so the field covers both outcomes, and
        // reads - while the image is disabled.
        Image ending = Object.FindObjectOfType<ButtonWinCheck>().EndingImage;
        PickUpObject pickup = Object.FindObjectOfType<PickUpObject>();
        // The digits start on layer 8, so this joins, with no separator, the names of those whose
        // layer has since changed.
        string shown = string.Concat(Object.FindObjectsOfType<HideObject>().Where(h => h.gameObject.layer != 8).Select(h => h.gameObject.name));
        // Up is positive; adding 0 turns a rounded -0 into 0.
        float pitch = Object.FindObjectOfType<Player_Look>().transform.eulerAngles.x;
        // eulerAngles.x lies in 0 to 360: 350 becomes 10 and 20 becomes -20.
        pitch = MathF.Round(pitch > 180 ? 360 - pitch : -pitch) + 0f;
        // The hint counts as hidden only at zero scale; a held object equal to the placeholder
        // means nothing is held.
        return $"{SceneManager.GetActiveScene().name} | clock {Object.FindObjectOfType<BombTimer>().Timer.text} | prompt \"{hints.InteractPrompt.text}\""
            + $" | hint {Name(hints.HintImage.transform.localScale == Vector3.zero ? null : hints.HintImage.sprite)} | ending {Name(ending.enabled ? ending.sprite : null)}"
            + $" | held {Name(pickup.heldobj == pickup.placeholderobj ? null : pickup.heldobj)} | shown {(shown == "" ? "-" : shown)}"
            + $" | pause {(Object.FindObjectOfType<PauseMenu>().PausePanel.activeSelf ? "open" : "closed")} | {cursor}"
            + $" | at {player.transform.position} yaw {player.transform.eulerAngles.y:0} pitch {pitch:0}";
    }

    static string Name(Object thing) => thing == null ? "-" : thing.name;

    static void BuildTitle()
    {
        GameObject menu = new GameObject("Menu");
        menu.AddComponent<MenuCursorFix>();
        Play play = menu.AddComponent<Play>();
        QuitGame quit = menu.AddComponent<QuitGame>();
        Ui<Button>("Play", null).onClick.AddListener(() => play.LoadByIndex(1));
        Ui<Button>("Quit", null).onClick.AddListener(quit.Quit);
    }

    /// <summary>
    /// With a parent the object is active only while the parent is, which is how the pause buttons
    /// follow their panel.
    /// </summary>
    static T Ui<T>(string name, GameObject parent) where T : Component, new()
    {
        GameObject ui = new GameObject(name);
        ui.transform.parent = parent?.transform;
        return ui.AddComponent<T>();
    }

    static Sprite Art(string name) => new Sprite { name = name };

    // A box collider; yaw is clockwise from +z as seen from the spawn point, in degrees.
    static GameObject Box(string name, float yaw, float distance, float y, float width, float height, string tag = "Untagged")
    {
        GameObject box = new GameObject(name);
        box.tag = tag;
        box.transform.position = Ring(yaw, distance, y);
        // Width goes to both x and z, so the footprint is square, and the collider's box is this
        // scale around the position.
        box.transform.localScale = new Vector3(width, height, width);
        box.AddComponent<MeshCollider>();
        return box;
    }

    static Vector3 Ring(float yaw, float distance, float y)
    {
        // Yaw 0 points along +z and 90 along +x: yaw 90 at distance 1.2 gives about (1.2, y, 0).
        return new Vector3(MathF.Sin(yaw * MathF.PI / 180) * distance, y, MathF.Cos(yaw * MathF.PI / 180) * distance);
    }

    // A thing that can be carried: it stands on the ground and reaches up to eye level.
    static GameObject Thing(string name, float yaw, float distance, string tag)
    {
        // Centre 0.85 and height 1.7 put the bottom on the ground's top at 0; the Rigidbody makes
        // gravity act on it.
        GameObject thing = Box(name, yaw, distance, 0.85f, 0.2f, 1.7f, tag);
        thing.AddComponent<Rigidbody>();
        return thing;
    }

    /// <summary>
    /// Everything stands around the spawn point, so a player only turns: the shovel at 0 degrees,
    /// the mound with the pickaxe behind it at 45, the rock with the key behind it at 90, the chest
    /// with the gem at 135, the hidden code at 180 and the keypad's 0 to 9 from 225 to 315.
    /// </summary>
    static void BuildLevel()
    {
        Box("Ground", 0, 0, -0.5f, 20, 1);
        GameObject ramp = Box("Ramp", 270, 6, 0, 4, 1);
        ramp.transform.localScale = new Vector3(4, 1, 3);
        ramp.transform.rotation = Quaternion.Euler(0, 0, -20);
        GameObject spawn = new GameObject("SpawnPoint");
        // Centre height 1 is half the controller's height of 2, so a body centred here stands on
        // the ground's top.
        spawn.transform.position = new Vector3(0, 1, 0);

        GameObject player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        Player_Movement movement = player.AddComponent<Player_Movement>();
        movement.HorizontalName = "Horizontal";
        movement.VerticalName = "Vertical";
        movement.JumpName = "Jump";
        movement.SprintName = "Sprint";
        movement.WalkingSpeed = 3;
        movement.RunningSpeed = 6;
        movement.BuildupToRun = 6;
        movement.Jumpfalloff = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.4f, 0));
        movement.JumpMultiplyer = 12;
        movement.DownwardSlopeForce = 10;
        movement.RayLength = 1.5f;
        movement.SpawnPoint = spawn;

        GameObject kill = Box("KillFloor", 0, 0, -10, 100, 1);
        ResetOnCollision reset = kill.AddComponent<ResetOnCollision>();
        reset.SpawnPoint = spawn;
        reset.Player = player;

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.parent = player.transform;
        // Set after parenting, so it is relative: 0.6 above the player's centre, which is 1.6 with
        // the centre at 1, the keypad's height.
        camera.transform.localPosition = new Vector3(0, 0.6f, 0);
        camera.AddComponent<Camera>();
        Player_Look look = camera.AddComponent<Player_Look>();
        look.MouseXName = "MouseX";
        look.MouseYName = "MouseY";
        look.Sensitivity = 1.5f;
        // PlayerBody is a non-public instance field, so it is set by reflection and the name given
        // must match it exactly.
        typeof(Player_Look).GetField("PlayerBody", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(look, player.transform);
        PickUpObject pickup = camera.AddComponent<PickUpObject>();
        pickup.player = camera;
        pickup.placeholderobj = new GameObject("Nothing");
        // Kinematic, so the physics step never moves it.
        pickup.placeholderobj.AddComponent<Rigidbody>().isKinematic = true;
        // Low and to the right of the view, so that a held thing does not block the rays.
        pickup.heldPos = new Vector3(0.5f, -0.5f, 0.8f);
        HintManager hints = camera.AddComponent<HintManager>();
        camera.AddComponent<PhysicalButtonInteract>();

        hints.Shovel = Thing("Shovel", 0, 1.2f, "Interactable");
        // The mound spans height 0 to 1.8, above the 1.6 eye height, and stands between the spawn
        // and the pickaxe at distance 1.75.
        GameObject mound = Box("DirtMound", 45, 1.2f, 0.9f, 0.5f, 1.8f);
        hints.Pickaxe = Thing("Pickaxe", 45, 1.75f, "Interactable");
        hints.BigTallRock = Box("BigTallRock", 90, 1.2f, 1.25f, 0.5f, 2.5f);
        hints.Key = Thing("Key", 90, 1.75f, "Interactable");
        GameObject chest = new GameObject("Chest");
        chest.transform.position = Ring(135, 1.3f, 0);
        hints.Gem = Thing("Gem", 135, 1.3f, "Interactable");
        // Placed at the origin first, then parented and moved 0.9 above the chest, so the lid box
        // surrounds the gem.
        hints.Chest = Box("ChestLid", 0, 0, 0.9f, 0.6f, 1.8f);
        hints.Chest.transform.parent = chest.transform;
        hints.Chest.transform.localPosition = new Vector3(0, 0.9f, 0);
        LookThroughObj lens = hints.Gem.AddComponent<LookThroughObj>();
        lens.TagToAffect = "Code";
        lens.SpherecheckRadius = 0.25f;
        // Each pair gets its own InteractWithObj on the camera; the target's function number is 1
        // for the mound, 3 for the rock and 2 for the lid.
        foreach ((GameObject tool, GameObject target, int function) in new[] { (hints.Shovel, mound, 1), (hints.Pickaxe, hints.BigTallRock, 3), (hints.Key, hints.Chest, 2) })
        {
            InteractWithObj use = camera.AddComponent<InteractWithObj>();
            use.pickedup = tool;
            use.interactedobject = target;
            target.AddComponent<InteractedBehaviour>().functionnumber = function;
        }

        // The code on the far wall, left to right; only the gem shows it.
        for (int i = 0; i < 4; i++)
        {
            // Box's position is overwritten next, so the digits 4, 5, 3 and 2 sit at x 0.75, 0.25,
            // -0.25 and -0.75 at z -6.
            GameObject digit = Box("4532"[i].ToString(), 180, 6, 1.3f, 0.45f, 1, "Code");
            digit.transform.position = new Vector3(0.75f - 0.5f * i, 1.3f, -6);
            digit.layer = 8;
            HideObject hidden = digit.AddComponent<HideObject>();
            hidden.ObjTagType = "Code";
            hidden.LayerNumber = 8;
        }
        SightManager sight = new GameObject("SightManager").AddComponent<SightManager>();
        sight.TagType = "Code";

        GameObject bomb = new GameObject("Bomb");
        bomb.AddComponent<BombCodeInput>();
        BombTimer timer = bomb.AddComponent<BombTimer>();
        ButtonWinCheck win = bomb.AddComponent<ButtonWinCheck>();
        for (int digit = 0; digit < 10; digit++)
        {
            // Digit d sits at yaw 225 + 10d, one unit out at height 1.6: 0 at 225, 9 at 315.
            Box("Button" + digit, 225 + 10 * digit, 1, 1.6f, 0.12f, 0.12f, "PhysicalButton").AddComponent<PhysicalButtonBehaviour>().valuetoadd = digit;
        }

        timer.Timer = Ui<Text>("Timer", null);
        timer.BombFuseTime = 300;
        timer.EndingImage = win.EndingImage = Ui<Image>("EndingImage", null);
        timer.LoseSprite = Art("LoseSprite");
        win.WinSprite = Art("WinSprite");
        hints.HintImage = Ui<Image>("HintImage", null);
        hints.HintImage.transform.localScale = new Vector3(14.17794f, 7.56156f, 1);
        // Every public Sprite field gets a sprite named after that field, so Status shows which
        // field the hint uses.
        foreach (FieldInfo field in typeof(HintManager).GetFields().Where(f => f.FieldType == typeof(Sprite)))
        {
            field.SetValue(hints, Art(field.Name));
        }
        hints.ShrinkTime = 5;
        hints.InteractPrompt = Ui<Text>("InteractPrompt", null);

        PauseMenu pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        pause.PausePanel = new GameObject("PausePanel");
        pause.CancelPause = Ui<Button>("Resume", pause.PausePanel);
        pause.MenuReturn = Ui<Button>("Menu", pause.PausePanel);
        pause.QuitButton = Ui<Button>("Quit", pause.PausePanel);
        pause.RestartButton = Ui<Button>("Restart", pause.PausePanel);
        pause.bombTick = bomb.AddComponent<AudioSource>();
    }
}
