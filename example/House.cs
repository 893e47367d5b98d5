/*
 * Builds a playable copy of the game in code and drives it from the command loop. Start creates
 * the PlayerData asset with its inventory items and dialogue objects. It then registers Build as
 * the builder of the scene "House", loads that scene and runs one frame. Build creates every
 * object of the scene, fills private fields by name through Set, and records each clickable button
 * with the action it runs. Press, Hold and Frames advance the engine, Click runs a recorded action
 * only while its object is active in the hierarchy, and Status reports the state in one line.
 * Sprites, audio clips and videos are cached by name, so repeated calls with one name share one
 * asset, even across reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The host's part: the assets, the scene "House" built in code as the editor would lay it out
/// (rooms along x, each with its camera bounds), the buttons, and keys and frames.
/// </summary>
public static class House
{
    /// <summary>
    /// Every object made through Obj sits at this height and depth, so rooms are told apart only by
    /// x: the bedroom spans about -5 to 13, the hall 21 to 36, the attic 61 to 73 and the last room
    /// 91 to 96.
    /// </summary>
    const float Y = 1.35f, Z = -3.74f;
    /// <summary>
    /// The bedroom's camera limits, x from -2.82 to 8.3; the hall, attic and last-room limits below
    /// reuse the same two y values.
    /// </summary>
    static readonly Vector2 BedroomMin = new Vector2(-2.82f, 2.53f), BedroomMax = new Vector2(8.3f, 2.52f);

    /// <summary>
    /// Created anew by each Start and handed to the player, the UI, PauseControl and End through
    /// Set.
    /// </summary>
    public static PlayerData Data;
    /// <summary>
    /// Blank, Clip and Video fill these caches, so for example Clip("click") given to every door,
    /// the pause control, End and the UI is one AudioClip.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    static readonly Dictionary<string, VideoClip> videos = new Dictionary<string, VideoClip>();
    /// <summary>
    /// Click takes the first entry with a matching name whose object is active, so buttons that
    /// share a name in both menu sets resolve to the set on screen; if both sets are showing, the
    /// one added first (MenuButtons) wins.
    /// </summary>
    static readonly List<(string name, GameObject button, Action click)> buttons = new List<(string, GameObject, Action)>();
    /// <summary>
    /// Set at the start of Build and read by Window, Sign and Item, which is why they are made
    /// before any window, sign or item.
    /// </summary>
    static GameObject canvas;
    static UI_Control ui;

    /// <summary>
    /// Replaced on every Build with the InteractionSystem on the new player object.
    /// </summary>
    public static InteractionSystem Player { get; private set; }

    /// <summary>Makes the assets, registers the scene and loads it.</summary>
    public static void Start()
    {
        Data = ScriptableObjectOf<PlayerData>();
        // Each name becomes a full item built by Item at x 0, so inventory entries carry the same
        // components as items in the scene; a null tag gives "Memento" for Letter and Ribbon and
        // "Item" for the rest.
        Data.inventoryObjects = new[] { "Lighter", "Doll", "Letter", "Ribbon", "Key", "celular" }
            .Select(n => new InventoryObjects { newObject = Item(n, null, 0) }).ToArray();
        // Only bare objects named after the scene's dialogue signs, with no components.
        Data.dialogues = new[] { "Window", "Radio", "Dialogue_Noise", "Talk1", "Talk2", "AtticTalk", "Mirror", "AtticNote", "AfterAttic" }
            .Select(n => new Dialogues { dialogue = new GameObject(n) }).ToArray();
        // Build runs inside LoadScene; Frames(1) then gives the scene's behaviours their Awake and
        // Start before the first Status is printed.
        Engine.RegisterScene("House", Build);
        Engine.LoadScene("House");
        Frames(1);
    }

    /// <summary>
    /// The asset is named after its type, e.g. "PlayerData".
    /// </summary>
    static T ScriptableObjectOf<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };

    // ---- the host's input ----

    public static void Frames(int n)
    {
        // Stops early once the game has quit, so a long wait after a quit runs no further frames.
        for (int i = 0; i < n && !Engine.HasQuit; i++) Engine.Frame();
    }

    public static void Press(KeyCode key, int times = 1)
    {
        // Each press is a one-frame Hold plus its release frame, so Press(E, 3) runs six frames,
        // and every press reports a fresh key-down because the key is released in between.
        for (int i = 0; i < times; i++) Hold(key, 1);
    }

    public static void Hold(KeyCode key, int frames)
    {
        // The key reads as down in the first frame and as held for all the given frames; the extra
        // frame after the release lets scripts see the key-up. Hold(D, 50) walks for one second at
        // full time scale.
        Engine.Press(key);
        Frames(frames);
        Engine.Release(key);
        Frames(1);
    }

    /// <summary>Clicks a button, which works only while it is on screen; one frame follows.</summary>
    public static bool Click(string name)
    {
        // FirstOrDefault on these tuples gives a default tuple with a null action when nothing
        // matches, hence the null test; a button under a hidden window is not active in the
        // hierarchy, so it counts as off screen.
        var (_, _, click) = buttons.FirstOrDefault(b => b.name == name && b.button.activeInHierarchy);
        if (click == null)
        {
            Engine.Out.WriteLine($"  {name} is not on screen");
            return false;
        }
        // An exception from the action is printed and counted by Engine.Call, and Click still runs
        // its frame and returns true.
        Engine.Call(click);
        Frames(1);
        return true;
    }

    public static string Status()
    {
        var cam = Camera.main.transform.position;
        // A pause takes precedence over an open window or text when both hold.
        string blocked = Time.timeScale == 0 ? "paused" : Player.isOpen ? "a window or text is open" : "no";
        // The time is printed in seven columns with two decimals, e.g. "[   1.24s]"; the bar value
        // is read from the object named FeelingsBar.
        return $"[{Engine.GameTime,7:0.00}s] player {Player.transform.position} camera {cam} " +
            $"bar {GameObject.Find("FeelingsBar").GetComponent<Slider>().value} " +
            $"inventory [{string.Join(", ", Player.pickedItems.Select(i => i.name))}] blocked: {blocked}";
    }

    // ---- building blocks ----

    static T Set<T>(T target, params object[] fields)
    {
        // Fields come as name and value pairs, e.g. Set(door, "key", key, "dialoge", d) sets two
        // fields. They are public or private instance fields looked up on the runtime type, so a
        // private field declared on a base class is not found. A misspelt name makes GetField
        // return null, so the call throws.
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, fields[i + 1]);
        return target;
    }

    /// <summary>
    /// Returns the cached sprite for the name, creating and storing it on first use.
    /// </summary>
    static Sprite Blank(string name) => sprites.TryGetValue(name, out var s) ? s : sprites[name] = new Sprite { name = name };
    static AudioClip Clip(string name) => clips.TryGetValue(name, out var c) ? c : clips[name] = new AudioClip { name = name };
    static VideoClip Video(string name, double length = 3) =>
        videos.TryGetValue(name, out var v) ? v : videos[name] = new VideoClip { name = name, length = length };

    /// <summary>
    /// The parent is set before the position, so (x, Y, Z) is a world position; the object is
    /// activated or deactivated last, after parenting.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, Y, Z);
        g.SetActive(active);
        return g;
    }

    static GameObject Trigger(string name, float x, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var g = Obj(name, parent, x, active, tag);
        var box = g.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // One unit wide and two high and deep; the engine pairs such a trigger only with an
        // enabled collider whose object has a Rigidbody.
        box.size = new Vector3(1, 2, 2);
        return g;
    }

    /// <summary>
    /// Windows start hidden and go under the canvas when no parent is given.
    /// </summary>
    static GameObject Window(string name, GameObject parent = null, bool active = false) => Obj(name, parent ?? canvas, 0, active);

    static Text Label(string name, GameObject parent, bool active = true) => Obj(name, parent, 0, active).AddComponent<Text>();

    static Image Picture(string name, GameObject parent, bool active = true)
    {
        var image = Obj(name, parent, 0, active).AddComponent<Image>();
        image.sprite = Blank(name);
        return image;
    }

    /// <summary>
    /// Registers the action under the name; one name may be registered several times on different
    /// parents.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action click)
    {
        var g = Obj(name, parent);
        buttons.Add((name, g, click));
        return g;
    }

    /// <summary>
    /// Empty options and dub arrays mean a section with no choices and no voice clips.
    /// </summary>
    static Section Lines(params string[] texts) =>
        new Section { texts = texts, options = new int[0], dub = new AudioClip[0] };

    /// <summary>
    /// A section that asks for a choice, with the option numbers exactly as given.
    /// </summary>
    static Section Ask(int[] options, params string[] texts)
    {
        var s = Lines(texts);
        s.needsOptions = true;
        s.options = options;
        return s;
    }

    static D_Item Sign(string name, string tag, float x, params Section[] sections)
    {
        // A trigger at x with the given tag, whose D_Item shows the sections in order.
        var d = Trigger(name, x, tag).AddComponent<D_Item>();
        d.ui = ui;
        d.Sections = sections;
        return d;
    }

    /// <summary>An item, memento or hint: a prefab when made outside a scene load.</summary>
    static GameObject Item(string name, string tag, float x, GameObject parent = null, bool active = true)
    {
        bool memento = name == "Letter" || name == "Ribbon";
        // An explicit tag wins; otherwise mementos are tagged "Memento" and every other item
        // "Item".
        var g = Trigger(name, x, tag ?? (memento ? "Memento" : "Item"), parent, active);
        g.AddComponent<Image>().sprite = Blank(name);
        var d = g.AddComponent<D_Item>();
        d.ui = ui;
        // A memento's second section is what plays once it is destroyed.
        d.Sections = memento ? new[] { Lines($"I keep the {name.ToLower()}."), Lines($"I let the {name.ToLower()} go.") }
            : new[] { Lines($"I found the {name.ToLower()}.") };
        var description = g.AddComponent<Item_Description>();
        description.IteDescription = $"The {name.ToLower()}, from the old house.";
        description.PreMementoDialogue = $"The {name.ToLower()} brings it all back. Keep it, or let it go?";
        return g;
    }

    static Door Door(string name, float x, GameObject room, Vector2 min, Vector2 max, params object[] fields)
    {
        // The room entrance and camera limits are set first, and then any extra pairs, so a later
        // pair overwrites an earlier one with the same field name.
        var door = Set(Trigger(name, x, "Door").AddComponent<Door>(), "minNextRoom", min, "maxNextRoom", max, "room", room);
        return Set(door, fields);
    }

    // ---- the scene ----

    static void Build()
    {
        // Cleared so that a reload keeps no actions bound to objects of the destroyed scene.
        buttons.Clear();
        canvas = Obj("Canvas");
        // The UI is made right after the canvas because Sign and Item read it.
        ui = Obj("UI", canvas).AddComponent<UI_Control>();
        var vp = ui.gameObject.AddComponent<VideoPlayer>();
        vp.isLooping = true;
        vp.Play(); // play on awake: the menu clip that Start chooses

        // The player, the camera and the sound.
        var playerObject = Obj("Player", null, -5.33f, tag: "Player");
        // The Rigidbody makes the player the non-trigger side of every trigger pair the engine
        // checks.
        var body = playerObject.AddComponent<Rigidbody>();
        var collider = playerObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(0.5f, 2, 2);
        // The engine's trigger pass skips disabled colliders, so the player sets off no triggers
        // while this collider stays off.
        collider.enabled = false;
        Player = playerObject.AddComponent<InteractionSystem>();
        playerObject.AddComponent<Player_Controls>();
        var abby = playerObject.AddComponent<Abby_animation>();
        var abbyAnimator = playerObject.AddComponent<Animator>();
        var hand = Obj("Hand", playerObject, -5.0f);
        var handAnimator = hand.AddComponent<Animator>();
        var lighterControl = Set(hand.AddComponent<Lighter_control>(), "interaction", Player);
        handAnimator.AddEvent("isLighterOn", true, () => lighterControl.lighter(1));
        handAnimator.AddEvent("isLighterOn", false, () => lighterControl.lighter(0));
        var sombra = Obj("sombra", playerObject, -5.33f);
        Set(abby, "charAnimator", abbyAnimator, "charAnimator2", handAnimator, "charTransform2", hand.transform,
            "sombra", sombra.transform, "sombraAnimator", sombra.AddComponent<Animator>(), "interaction", Player);
        Player.Lighter = Obj("LighterFlame", hand, -5.0f, false);
        Player.Luz_apagado = Obj("LightOff", hand, -5.0f);

        var camera = Obj("Main Camera", tag: "MainCamera");
        // The camera starts at the bedroom's lower limits, but at z -10 rather than Z.
        camera.transform.position = new Vector3(BedroomMin.x, BedroomMin.y, -10);
        camera.AddComponent<Camera>();
        var cam = camera.AddComponent<CameraScript>();
        cam.character = playerObject;
        cam.minCamPos = BedroomMin;
        cam.maxCamPos = BedroomMax;
        cam.smoothTime = 0.3f;

        var audio = Obj("AudioManager").AddComponent<AudioManager>();
        // Each channel name becomes a child object with an AudioSource and also the AudioManager
        // field of the same name.
        foreach (var channel in new[] { "AmbienceCh", "DialoguesCh", "FootstepsCh", "SFXCh", "SFX2Ch", "lighterCh" })
            Set(audio, channel, Obj(channel, audio.gameObject).AddComponent<AudioSource>());
        // Each clip field gets the cached AudioClip of the same name.
        foreach (var clip in new[] { "ambienceClip", "menuClip", "doorClip", "doorClip2", "doorLockedClip", "AtticClip", "stairsClip",
            "footSteps", "lighter1", "lighter2", "drawerOpen", "drawerClose", "pickItem", "noiseOutsideClip" })
            Set(audio, clip, Clip(clip));

        // The UI.
        var dialogueBox = Window("DialogueBox");
        var shadowBox = Window("ShadowDialogueBox");
        var popUp = Window("PopUpOptions");
        var popUp3 = Window("PopUp3Options");
        var mementoWindow = Window("MementoWindow");
        var closeUp = Picture("ItemCloseIn", canvas, false);
        var inventory = Window("InventoryWindow");
        // Six slots, one for each of the six inventory names in Start; they start hidden.
        var slots = Enumerable.Range(0, 6).Select(i => Picture("Slot" + i, inventory, false)).ToArray();
        var description = Picture("ItemImage", inventory, false);
        var feelings = Obj("FeelingsBar", canvas);
        var bar = feelings.AddComponent<FeelingsBar>();
        bar.slider = feelings.AddComponent<Slider>();
        var fade = Picture("BlackFade", canvas);
        var mainMenu = Window("MainMenu", null, true);
        var menuButtons = Window("MenuButtons", mainMenu);
        var menuButtonsNoSave = Window("MenuButtonsNoSave", mainMenu);
        var controlsButtons = Window("ControlsButtons", mainMenu);
        var mementoVideo = Window("MementoVideo");
        var pauseWindow = Window("PauseWindow");
        var helpWindow = Window("HelpWindow");
        var saved = Window("GameSaved");
        var endDoorWindow = Window("EndDoorWindow");
        var endScreen = Window("EndScreen");
        var drawerPopUp = Window("DrawerPopUp");
        var tutoText = Label("TutorialText", canvas, false);

        // The inventory, memento and close-up windows, the bar and the data reach the player by
        // field name.
        Set(Player, "InventoryWindow", inventory, "items_image", slots, "itemImage", description,
            "itemD", Label("Description", inventory, false), "MementoWindow", mementoWindow,
            "MementoImage", Picture("MementoImage", mementoWindow), "MementoText", Label("MementoText", mementoWindow),
            "ItemCloseIn", closeUp.gameObject, "ItemClose", closeUp, "feelingsBar", bar, "playerData", Data, "ui", ui);

        // Bedroom.
        var firstTuto = Obj("FirstTuto", null, -5.3f).AddComponent<FirstTuto>();
        Set(Trigger("TutoWalk", -5.3f, parent: firstTuto.gameObject).AddComponent<TutorialText>(),
            "instructions", "A and D to walk.", "tutoText", tutoText);
        Set(Trigger("TutoUse", -3.5f, parent: firstTuto.gameObject).AddComponent<TutorialText>(),
            "instructions", "E to look and take, Shift for the lighter, Tab for the bag, Esc to pause.", "tutoText", tutoText);
        // The lighter is placed as a child of the drawer, at the drawer's x.
        var drawer = Set(Obj("Drawer", null, -2).AddComponent<DrawerInteraction>(), "popUpBox", drawerPopUp, "player", Player);
        Item("Lighter", null, -2, drawer.gameObject);
        Obj("HintArrow", null, -0.5f, tag: "Hint");
        Item("Doll", null, 0.5f);
        Item("Letter", null, 2);
        Item("Ribbon", null, 3.5f);
        Item("Scratches", "I_Hint", 5).GetComponent<D_Item>().Sections = new[] { Lines("Scratches, from the inside.") };
        Obj("HintMark", null, 5, tag: "Hint");
        // The first section asks with options {2, 1}; two plain sections follow.
        var window = Sign("Window", "Dialogue", 6.5f, Ask(new[] { 2, 1 }, "The window is open. Close it?"),
            Lines("Let it be open then."), Lines("The night is quiet again."));
        var radio = Sign("Radio", "Dialogue", 8, Ask(new[] { 1, 2, 3 }, "An old radio. Which station?"),
            Lines("Static."), Lines("A song she used to sing."), Lines("A voice that calls her name."));
        Trigger("ShadowUp", 9.5f, "ShadowUp");
        Trigger("ShadowHide", 11, "ShadowHide");
        var bedShadow = Obj("BedShadow", null, 11);
        var shadowBed = Set(bedShadow.AddComponent<Shadow_Bed>(), "shadowBedAnimator", bedShadow.AddComponent<Animator>(), "shadowHide", Clip("shadowHide"));
        var key = Item("Key", null, 12);

        // Hall, attic and the last room: where the doors lead.
        var hall = Obj("HallEntrance", null, 21);
        // Empty objects whose x marks where a door leads: the hall at 21, the hall again at 34
        // from the attic, the attic at 61 and the last room at 91.
        var hallFromAttic = Obj("HallFromAttic", null, 34);
        var atticRoom = Obj("AtticEntrance", null, 61);
        var lastRoom = Obj("LastRoomEntrance", null, 91);
        // Camera limits for the hall, shared by the bedroom door and the attic stairs.
        Vector2 hallMin = new Vector2(24.5f, 2.53f), hallMax = new Vector2(32.5f, 2.52f);
        // Pairs appended to every door through Door, so all doors share the fade, player body,
        // camera, interaction and click clip.
        object[] common = { "blackFade", fade, "player", body, "cam", cam, "interaction", Player, "clickClip", Clip("click") };
        // Its key is the Key item at x 12 in the bedroom.
        var bedroomDoor = Door("BedroomDoor", 13.2f, hall, hallMin, hallMax, common);
        Set(bedroomDoor, "key", key, "dialoge", Sign("DoorHint", "Dialogue_Move", 13.2f, Lines("Locked. The key must be in this room.")).gameObject);

        Sign("Painting", "Dialogue_Move", 23, Lines("A painting of the house, with every window lit."));
        var conversation = Trigger("Conversation", 25.5f).AddComponent<Conversations>();
        var talks = new[] { Sign("Talk1", "Dialogue", 25.5f, Lines("Mum? Are you up?", "Only the clock answers.")),
            Sign("Talk2", "Dialogue", 25.5f, Lines("Go back to bed, Abby.", "The voice comes from upstairs.")) };
        // Talk2 is moved far down to y -20, while Talk1 stays at the floor line.
        talks[1].transform.position = new Vector3(25.5f, -20, Z);
        // With Rigidbodies the talk signs can pair with the Conversation trigger, under the
        // engine's rule that the non-trigger side needs one.
        foreach (var talk in talks) talk.gameObject.AddComponent<Rigidbody>();
        Set(conversation, "dialogos", talks.Select(t => t.gameObject).ToArray());
        Sign("Dialogue_Noise", "Dialogue", 28, Lines("Something falls over upstairs."));
        var atticNote = Sign("AtticNote", "Dialogue", 30.5f, Lines("A note: the attic key is under the mat."));
        var atticDoor = Door("AtticDoor", 33, atticRoom, new Vector2(64.5f, 2.53f), new Vector2(70.5f, 2.52f), common);
        // The attic door's key is an inactive placeholder object at x 0.
        Set(atticDoor, "isAttic", true, "key", Obj("AtticLock", null, 0, false),
            "dialoge", Sign("AtticHint", "Dialogue_Move", 33, Lines("The attic is locked.")).gameObject);
        // The note carries AllowAttic pointing at the attic door, and the UI is given the same
        // object further down.
        var allowAttic = Set(atticNote.gameObject.AddComponent<AllowAttic>(), "door", atticDoor);
        var endDoor = Door("EndDoor", 36, lastRoom, new Vector2(94, 2.53f), new Vector2(96, 2.52f), common);

        // Attic.
        var box = Obj("Box", null, 63.5f);
        Trigger("caja1", 62.5f);
        Trigger("caja2", 64.5f);
        Item("celular", null, 66);
        var attic = Trigger("AtticController", 68).AddComponent<AtticController>();
        // Fifty-seven lines, from "(1/57)" to "(57/57)".
        Sign("AtticTalk", "Dialogue", 68, Lines(Enumerable.Range(1, 57).Select(i => $"The shadow whispers ({i}/57).").ToArray()));
        var nextDialogue = Sign("ShadowTalk", "Dialogue", 68, Lines("Then it is gone.", "Take the keys, Abby."));
        // Starts hidden; the attic controller holds it as nextDialogue.
        nextDialogue.gameObject.SetActive(false);
        var destroyButton = Button("DestroyPhone", canvas, attic.DestroyCellphone);
        // Hidden at first, so Click ignores it until something shows it.
        destroyButton.SetActive(false);
        // The attic keys start hidden; they are also the key of the end door.
        var keys = Item("Keys", null, 69.5f, active: false);
        Sign("AfterAttic", "Dialogue", 71, Lines("The attic is quiet now."));
        // The stairs lead back to the hall at x 34, with the hall's camera limits.
        Set(Door("AtticStairs", 73, hallFromAttic, hallMin, hallMax, common), "isStairs", true);
        var shadow = Obj("Shadow", null, 70, false);
        var atticHand = Obj("AtticHand", null, 69);
        Set(attic, "shadow", shadow, "shadowAbby", Obj("AbbyShadow", null, 68, false), "shadowAnim", shadow.AddComponent<Animator>(),
            "abbyAnim", abbyAnimator, "hand", atticHand, "handAnim", atticHand.AddComponent<Animator>(), "keys", keys,
            "shadowBed", bedShadow, "abby_Animation", abby, "particles", Obj("Particles", null, 68, false),
            "nextDialogue", nextDialogue.gameObject, "destroyBoton", destroyButton,
            "player", Player, "startClip", Clip("atticStart"), "destroyClip", Clip("atticDestroy"), "box", box);
        // The front door needs the attic keys and opens the end-door window.
        Set(endDoor, "end", true, "key", keys, "endDoor", endDoorWindow,
            "dialoge", Sign("EndHint", "Dialogue_Move", 36, Lines("The front door. Its keys are in the attic.")).gameObject);

        // The last room.
        Sign("Mirror", "Dialogue", 92, Lines("In the mirror, she looks older than she remembers."));
        var end = Trigger("End", 94).AddComponent<End>();
        // The end screen gets two labels for the picked and total item counts.
        Set(end, "playerData", Data, "interaction", Player, "endScreen", endScreen, "pickedItems", Label("PickedCount", endScreen),
            "allItems", Label("AllCount", endScreen), "clickClip", Clip("click"), "uI_Control", ui);

        var pause = Obj("PauseControl").AddComponent<PauseControl>();
        pause.pauseWindow = pauseWindow;
        pause.helpWindow = helpWindow;
        // The pause control gets the player object, not the InteractionSystem.
        Set(pause, "playerData", Data, "player", playerObject, "cam", cam, "gameSaved", saved, "clickClip", Clip("click"));
        Set(Player, "drawer", drawer, "shadow_Bed", shadowBed, "atticController", attic);
        // The bedroom door doubles as the UI's fadeOut. The two menu videos are cached at four
        // seconds, and the memento and end cutscenes at the default three.
        Set(ui, "dialogue", dialogueBox, "dialogueText", Label("DialogueText", dialogueBox), "dialogueShadow", shadowBox,
            "dialogueTextShadow", Label("ShadowText", shadowBox), "popUpOptions", popUp, "popUp3Options", popUp3,
            "mainMenu", mainMenu, "playerData", Data, "player", Player, "cam", cam, "tuto", firstTuto, "attic", attic,
            "allowAttic", allowAttic, "mementoVideo", mementoVideo, "mementoClip", Video("TNTWECutscene"),
            "mainMenuButtons", menuButtons, "controlsButtons", controlsButtons, "fadeOut", bedroomDoor,
            "MenuSave", Video("MainMenu", 4), "MenuNoSave", Video("MainMenuNoSave", 4), "mainMenuButtonsNoSave", menuButtonsNoSave,
            "clickClip", Clip("click"), "endVideoClip", Video("EndCutscene"), "end", end);

        // The buttons, each calling what the scene's UI calls.
        foreach (var set in new[] { menuButtons, menuButtonsNoSave })
        {
            // Only the set shown when there is a save offers Continue.
            if (set == menuButtons) Button("Continue", set, ui.Continue);
            Button("NewGame", set, ui.NewGameStart);
            // Controls and Credits both go through ControlVideo with a four-second clip made on
            // first use.
            Button("Controls", set, () => ui.ControlVideo(Video("ControlsMenu", 4)));
            Button("Credits", set, () => ui.ControlVideo(Video("CreditsMenu", 4)));
            Button("Exit", set, ui.Exit);
        }
        // The clip "MainMenuNoContinueCredits" is one second long.
        Button("Back", controlsButtons, () => ui.ControlVideo(Video("MainMenuNoContinueCredits", 1)));
        Button("TakeLighter", drawerPopUp, drawer.popUpOff);
        Button("Keep", mementoWindow, Player.keepMemento);
        Button("Destroy", mementoWindow, Player.destroyMemento);
        Button("Yes", popUp, window.SayYes);
        Button("No", popUp, window.SayNo);
        Button("Option1", popUp3, radio.SayYes);
        Button("Option2", popUp3, radio.SayNo);
        Button("Option3", popUp3, radio.Say3);
        Button("EndYes", endDoorWindow, endDoor.endDoorYes);
        Button("EndNo", endDoorWindow, endDoor.endDoorNo);
        Button("Resume", pauseWindow, pause.Resume);
        Button("Help", pauseWindow, pause.Help);
        Button("Save", pauseWindow, pause.Save);
        Button("Quit", pauseWindow, pause.Quit);
        Button("Restart", endScreen, end.RestartGame);
        Button("ExitEnd", endScreen, end.ExitEnd);
        // Slot buttons are added directly because their image objects already exist.
        for (int i = 0; i < slots.Length; i++)
        {
            // The copy keeps each closure's own index; capturing i itself would give every slot
            // the final value 6.
            int slot = i;
            buttons.Add(("Slot" + i, slots[i].gameObject, () => Player.ShowDescription(slot)));
        }
        // Registered on the description image, so it can be clicked only while that image is
        // active.
        Button("HideDescription", description.gameObject, Player.HideDescription);
    }
}
