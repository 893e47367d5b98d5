/*
 * Each fact plays the house from the fresh state that Play's constructor builds: no prefs file
 * yet, quit flag cleared, time scale 1, nothing paused, and House.Start run. Input goes in through
 * Click, E, Press, WalkTo and Wait. Results are read back from what is active on screen, the
 * player's x and inventory, the feelings bar, the video clip's name and the lines the engine
 * writes to Screen. Facts that begin later in the house call ContinueAt, which writes a save and
 * loads it through Continue. Wait counts 50 frames to the second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

/// <summary>One short test a job, through the example's house.</summary>
public class JobTests : Play
{
    /// <summary>
    /// The object named UI carries the VideoPlayer for menus and cutscenes, so its clip's name
    /// tells which screen is up.
    /// </summary>
    static VideoPlayer Video => GameObject.Find("UI").GetComponent<VideoPlayer>();

    [Fact]
    public void MainMenuWithoutASaveGoesToControlsCreditsBackAndExits()
    {
        // The constructor deleted the prefs file, so there is no save: the no-save buttons show
        // and Continue does not.
        Assert.True(Shown("MenuButtonsNoSave"));
        Assert.False(Shown("Continue"));
        Assert.Equal("MainMenuNoSave", Video.clip.name);
        Click("Controls");
        Assert.Equal(("ControlsMenu", true, false), (Video.clip.name, Shown("Back"), Shown("NewGame")));
        Click("Back");
        Click("Credits");
        Assert.Equal("CreditsMenu", Video.clip.name);
        Click("Back");
        Assert.Equal(("MainMenuNoSave", false, true), (Video.clip.name, Shown("Back"), Shown("NewGame")));
        Click("Exit");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void NewGameStartsInTheBedroom()
    {
        Click("NewGame");
        Assert.False(Shown("MainMenu"));
        Assert.True(Player.GetComponent<BoxCollider>().enabled);
        // A new game puts her at x -5.33 with the bar at 50, the same bar value ContinueAt writes
        // into a save.
        Assert.Equal((-5.33f, 50f), (X, Bar));
        // At the end the video shows the main menu again, with none of its buttons.
        Player.GetComponent<Rigidbody>().position = new Vector3(93, 1.35f, -3.74f);
        WalkTo(94);
        Assert.True(Shown("MainMenu") && !Shown("NewGame"));
    }

    [Fact]
    public void WalkingBothWaysTheCameraFollowsWithinTheRoom()
    {
        Click("NewGame");
        WalkTo(4);
        // Wait(2) gives the camera 100 frames to settle; x 4 lies inside the bedroom's camera
        // bounds of -2.82 to 8.3, so the camera centres on her.
        Wait(2);
        var cam = Camera.main.transform.position;
        Assert.InRange(cam.x, 3.9f, 4.1f);
        Assert.Equal(2.53f, cam.y);
        WalkTo(-5);
        Wait(2);
        Assert.True(X <= -5);
        // At x -5 she is past the lower bound -2.82, so the camera holds there instead of
        // following her.
        Assert.Equal(-2.82f, Camera.main.transform.position.x);
    }

    [Fact]
    public void TutorialTextsShowByTheirTriggersAndGoWithFirstTuto()
    {
        Click("NewGame");
        Wait(0.1f);
        Assert.Equal("A and D to walk.", Text("TutorialText"));
        WalkTo(-3.5f);
        Assert.StartsWith("E to look and take", Text("TutorialText"));
        // Wait(5) runs 250 frames, after which the tutorial and its text must both be hidden.
        Wait(5);
        Assert.False(Shown("FirstTuto"));
        Assert.False(Shown("TutorialText"));
    }

    [Fact]
    public void LighterComesFromTheDrawerAndShiftLightsItHidingHints()
    {
        Click("NewGame");
        WalkTo(-2);
        E();
        Assert.True(Shown("DrawerPopUp"));
        Click("TakeLighter");
        Assert.Equal(new[] { "Lighter" }, Inventory);
        Assert.False(Shown("Drawer"));
        E();
        Press(KeyCode.LeftShift);
        Assert.True(Shown("LighterFlame"));
        // While the flame burns, the hint arrow, hint mark and LightOff are hidden; the next Shift
        // brings them back.
        Assert.False(Shown("HintArrow") || Shown("HintMark") || Shown("LightOff"));
        Press(KeyCode.LeftShift);
        Assert.True(Shown("HintArrow") && Shown("LightOff"));
        // Standing still behind a text until the body sleeps, Shift still works.
        Press(KeyCode.LeftShift);
        WalkTo(0.5f);
        E();
        // Wait(1) runs 50 frames, more than the 0.4 seconds after which Rigidbody.IsSleeping turns
        // true, so the Shift below meets a sleeping body.
        Wait(1);
        Press(KeyCode.LeftShift);
        Assert.False(Shown("LighterFlame"));
    }

    [Fact]
    public void PickingUpAnItemShowsItAndKeepsIt()
    {
        // TakeLighter ends with Shift, so the lighter is lit; with it off, E at an item does
        // nothing.
        TakeLighter();
        WalkTo(0.5f);
        E();
        Assert.Equal(("I found the doll.", true, false), (Text("DialogueText"), Shown("ItemCloseIn"), Shown("Doll")));
        Assert.Equal(new[] { "Lighter", "Doll" }, Inventory);
        Assert.True(House.Data.inventoryObjects.Single(i => i.newObject.name == "Doll").picked);
        E();
        Assert.False(Shown("ItemCloseIn") || Player.isOpen);
    }

    [Fact]
    public void KeepingAMementoLowersTheBarAndDestroyingOneRaisesIt()
    {
        TakeLighter();
        WalkTo(2);
        E();
        Assert.StartsWith("The letter brings it all back", Text("MementoText"));
        Click("Keep");
        // Keeping the letter takes the bar from 50 to 40; destroying the ribbon below brings it
        // from 40 back to 50.
        Assert.Equal(40, Bar);
        Assert.Contains("Letter", Inventory);
        E();
        WalkTo(3.5f);
        E();
        Click("Destroy");
        Assert.Equal((50f, "I let the ribbon go."), (Bar, Text("DialogueText")));
        Assert.DoesNotContain("Ribbon", Inventory);
        Assert.False(Shown("Ribbon"));
    }

    [Fact]
    public void InventoryShowsTheItemsAndTheirDescriptions()
    {
        TakeLighter();
        WalkTo(0.5f);
        // Two presses open and close the doll's text, so Tab finds no window open and shows two
        // slots for the two items.
        E(2);
        Press(KeyCode.Tab);
        Assert.True(Shown("InventoryWindow") && Shown("Slot0") && Shown("Slot1") && !Shown("Slot2"));
        Click("Slot1");
        Assert.Equal("The doll, from the old house.", Text("Description"));
        Click("HideDescription");
        Assert.False(Shown("Description"));
        Press(KeyCode.Tab);
        Assert.False(Shown("InventoryWindow") || Player.isOpen);
    }

    [Fact]
    public void ASignWithOptionsAsksAndAnswers()
    {
        Click("NewGame");
        // WalkTo stops once a text opens, so she halts at the window sign and the question shows
        // without E.
        WalkTo(6.5f);
        Assert.Equal("The window is open. Close it?", Text("DialogueText"));
        E();
        Assert.True(Shown("PopUpOptions"));
        Click("Yes");
        Assert.Equal("The night is quiet again.", Text("DialogueText"));
        E();
        Assert.False(Shown("Window") || Player.isOpen);
    }

    [Fact]
    public void AConversationPlaysItsDialoguesInTurn()
    {
        // At x 24, inside ContinueAt's 15 to 50 band, she is in the hall, with nothing picked.
        ContinueAt(24, new string[0]);
        WalkTo(25.5f);
        Assert.Equal("Mum? Are you up?", Text("DialogueText"));
        E(2);
        Assert.Equal("Go back to bed, Abby.", Text("DialogueText"));
        E();
        Assert.Equal("The voice comes from upstairs.", Text("DialogueText"));
        E(2);
        Assert.False(Shown("Conversation") || Player.isOpen);
    }

    [Fact]
    public void TheKeyOpensTheBedroomDoorIntoTheHall()
    {
        ContinueAt(11.7f, new[] { "Lighter" });
        Press(KeyCode.LeftShift);
        WalkTo(12);
        E(2);
        WalkTo(13.2f);
        Assert.False(Shown("DoorHint"));
        E();
        // Wait(2.1) runs 105 frames, enough for the door to leave her at x 21; two more seconds
        // let the camera reach the hall's bound 24.5.
        Wait(2.1f);
        Assert.Equal(21, X);
        Wait(2);
        Assert.Equal(24.5f, Camera.main.transform.position.x);
        Assert.False(Shown("BlackFade") || Player.isOpen);
    }

    [Fact]
    public void TheEndDoorAsksFirstAndLeadsToTheLastRoom()
    {
        // The save marks dialogue index 8 as picked, and the next assert expects the keys already
        // shown.
        ContinueAt(69, new[] { "Lighter" }, 8);
        Assert.True(Shown("Keys"));
        Press(KeyCode.LeftShift);
        WalkTo(69.5f);
        E(2);
        WalkTo(71);
        E();
        WalkTo(73);
        E();
        Wait(4);
        Assert.Equal(34, X);
        WalkTo(36);
        E();
        Assert.True(Shown("EndDoorWindow") && Player.isOpen);
        Click("EndNo");
        Assert.False(Shown("EndDoorWindow") || Player.isOpen);
        E();
        Click("EndYes");
        Wait(2.1f);
        Assert.Equal(91, X);
    }

    [Fact]
    public void TheBedShadowHidesAndComesBack()
    {
        ContinueAt(9, new string[0]);
        WalkTo(11);
        // Saw searches the lines the Animator writes to Screen, one for each parameter whose value
        // changes.
        Assert.True(Saw("animator BedShadow: start = True"));
        WalkTo(9.5f);
        Assert.True(Saw("animator BedShadow: start = False") && Saw("animator BedShadow: end = True"));
    }

    [Fact]
    public void TheAtticScenePlaysThroughToTheKeys()
    {
        ContinueAt(29, new[] { "Lighter", "Key", "celular" });
        WalkTo(30.5f);
        E();
        WalkTo(33);
        E();
        Wait(2.1f);
        Assert.Equal(61, X);
        Press(KeyCode.LeftShift);
        var box = GameObject.Find("Box").transform;
        // Walking to 62.5 must push the box off x 63.5; from 64.5 it must not move during the next
        // five frames.
        WalkTo(62.5f);
        Wait(0.1f);
        Assert.NotEqual(63.5f, box.position.x);
        WalkTo(64.5f);
        var still = box.position.x;
        Wait(0.1f);
        Assert.Equal(still, box.position.x);
        WalkTo(68);
        Assert.True(Shown("Shadow"));
        // Fifty-seven presses go through the shadow's talk to the DestroyPhone choice; three more
        // must leave it waiting.
        E(57);
        Assert.True(Shown("DestroyPhone"));
        E(3);
        Assert.False(Shown("ShadowTalk") || Shown("Keys"));
        Click("DestroyPhone");
        Assert.DoesNotContain("celular", Inventory);
        Assert.Equal("Then it is gone.", Text("DialogueText"));
        E(2);
        Assert.True(Shown("Keys") && Shown("Particles") && Shown("AbbyShadow"));
        Assert.Equal(60, Bar);
    }

    [Fact]
    public void ThePhonePlaysItsVideoAndIsPickedAfter()
    {
        ContinueAt(65.5f, new[] { "Lighter" });
        Press(KeyCode.LeftShift);
        E();
        Assert.True(Shown("MementoVideo") && Player.isOpen);
        Assert.Equal(("TNTWECutscene", true), (Video.clip.name, Video.isPlaying));
        // After 155 frames the video is over, its window hidden and the phone in the inventory.
        Wait(3.1f);
        Assert.False(Shown("MementoVideo"));
        Assert.Contains("celular", Inventory);
        Assert.Equal("I found the celular.", Text("DialogueText"));
    }

    [Fact]
    public void PauseStopsPlayShowsHelpAndQuitsToTheMenu()
    {
        Click("NewGame");
        Press(KeyCode.Escape);
        Assert.True(Shown("PauseWindow"));
        // Holding D for 20 frames while paused must leave her at -5.33.
        House.Hold(KeyCode.D, 20);
        Assert.Equal(-5.33f, X);
        Click("Help");
        Assert.True(Shown("HelpWindow"));
        Click("Resume");
        Assert.False(Shown("PauseWindow") || Shown("HelpWindow"));
        WalkTo(-5);
        Press(KeyCode.Escape);
        Click("Quit");
        Assert.True(Shown("MainMenu") && Shown("MenuButtonsNoSave"));
        Assert.Equal((1f, -5.33f), (Time.timeScale, X));
    }

    [Fact]
    public void ASaveContinuesInTheSameRunAndAfterARestart()
    {
        TakeLighter();
        WalkTo(2);
        E();
        Click("Keep");
        E();
        Press(KeyCode.Escape);
        // The prefs file path stays the same for the whole fact, so House.Start below reads this
        // save as after a restart.
        Click("Save");
        Assert.True(Shown("GameSaved"));
        Click("Quit");
        Assert.True(Shown("Continue"));
        Assert.Equal("MainMenu", GameObject.Find("UI").GetComponent<VideoPlayer>().clip.name);
        House.Start();
        Click("Continue");
        Assert.Equal(new[] { "Lighter", "Letter" }, Inventory);
        Assert.False(Shown("Letter") || Shown("Lighter"));
        // WalkTo stops on the first frame at or past 2, so she can stand a little beyond it.
        Assert.InRange(X, 2, 2.1f);
        Assert.Equal(40, Bar);
        // The bar goes on from the saved value, not from the start value.
        Press(KeyCode.LeftShift);
        WalkTo(3.5f);
        E();
        Click("Destroy");
        Assert.Equal(50, Bar);
    }

    [Fact]
    public void TheEndShowsItsVideoThenTheCountsAndRestartsOrExits()
    {
        ContinueAt(93, new[] { "Lighter", "Doll", "Letter" });
        WalkTo(94);
        Assert.Equal(("EndCutscene", true), (Video.clip.name, Shown("MainMenu")));
        Wait(3.1f);
        Assert.True(Shown("EndScreen"));
        Assert.Equal(("3", "6"), (Text("PickedCount"), Text("AllCount")));
        Click("ExitEnd");
        Assert.True(Engine.HasQuit);
        // HasQuit is cleared by hand so that Restart can be checked in the same fact.
        Engine.HasQuit = false;
        Click("Restart");
        Assert.True(Shown("MenuButtonsNoSave") && !Shown("EndScreen"));
        Assert.All(House.Data.inventoryObjects, i => Assert.False(i.picked));
    }
}
