using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the example's house from a fresh start as a player would, with keys, clicks and frames, and
/// reads what the screen shows. A test fails if the engine counted an error while it ran.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter Screen = new StringWriter();
    readonly int errors;

    protected Play()
    {
        Engine.PrefsFile = Path.GetTempFileName();
        File.Delete(Engine.PrefsFile);
        Engine.Out = Screen;
        Engine.HasQuit = false;
        Time.timeScale = 1;
        PauseControl.IsPaused = false;
        Door.changingroom = false;
        House.Start();
        errors = Engine.Errors;
    }

    public void Dispose() => Assert.Equal(errors, Engine.Errors);

    protected static InteractionSystem Player => House.Player;
    protected static float X => Player.transform.position.x;
    protected static float Bar => GameObject.Find("FeelingsBar").GetComponent<Slider>().value;
    protected static string[] Inventory => Player.pickedItems.Select(i => i.name).ToArray();
    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>The text of a label on screen, or null.</summary>
    protected static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    protected bool Saw(string line) => Screen.ToString().Contains(line);

    protected static void E(int times = 1) => House.Press(KeyCode.E, times);
    protected static void Press(KeyCode key) => House.Press(key);
    protected static void Wait(float seconds) => House.Frames((int)(seconds * 50));
    protected static void Click(string name) => Assert.True(House.Click(name), name + " is not on screen");

    /// <summary>Holds D or A until the player stands at x, or something stops her.</summary>
    protected static void WalkTo(float x)
    {
        var key = x > X ? KeyCode.D : KeyCode.A;
        Engine.Press(key);
        for (int i = 0; i < 3000 && (key == KeyCode.D ? X < x : X > x) && !Player.isOpen; i++) Engine.Frame();
        Engine.Release(key);
        House.Frames(1);
    }

    protected static void TakeLighter()
    {
        Click("NewGame");
        WalkTo(-2);
        E();
        Click("TakeLighter");
        E();
        Press(KeyCode.LeftShift);
    }

    /// <summary>A save at x with these items and dialogue indices picked, loaded by Continue from the menu.</summary>
    protected static void ContinueAt(float x, string[] items, params int[] dialogues)
    {
        var data = House.Data;
        foreach (var i in data.inventoryObjects) i.picked = items.Contains(i.newObject.name);
        for (int d = 0; d < data.dialogues.Length; d++) data.dialogues[d].picked = dialogues.Contains(d);
        data.feelingsBar = 50;
        // The camera bounds of the room at x: bedroom, hall, attic, last room.
        var (min, max) = x < 15 ? (-2.82f, 8.3f) : x < 50 ? (24.5f, 32.5f) : x < 80 ? (64.5f, 70.5f) : (94f, 96f);
        data.SaveData(new Vector3(x, 1.35f, -3.74f), new Vector2(max, 2.52f), new Vector2(min, 2.53f));
        Engine.LoadScene("House");
        House.Frames(1);
        Click("Continue");
    }
}
