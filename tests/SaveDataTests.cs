/*
 * Tests that PlayerData saves player progress and loads it back. One test marks an item and a
 * dialogue, sets feelings, saves the position and camera bounds, and then loads them into a fresh
 * instance. The other checks that loading with no save gives new-game values. Each test uses its
 * own empty prefs path.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveDataTests
{
    /// <summary>
    /// Builds the objects in the same order each time, so picked flags match by index between the
    /// saved and loaded instances.
    /// </summary>
    static PlayerData Data()
    {
        var data = new PlayerData
        {
            inventoryObjects = new[] { "Lighter", "Doll", "Key" }.Select(n => new InventoryObjects { newObject = new GameObject(n) }).ToArray(),
            dialogues = new[] { "Window", "Radio" }.Select(n => new Dialogues { dialogue = new GameObject(n) }).ToArray(),
        };
        return data;
    }

    public SaveDataTests()
    {
        // GetTempFileName creates the file, and the delete leaves a unique path where no save
        // exists yet.
        Engine.PrefsFile = Path.GetTempFileName();
        File.Delete(Engine.PrefsFile);
    }

    [Fact]
    public void SaveDataThenLoadDataGivesBackTheProgress()
    {
        var saved = Data();
        saved.NewGame();
        saved.AddInventory(saved.inventoryObjects[1].newObject);
        saved.AddDialogue(saved.dialogues[1].dialogue);
        saved.feelingsBar = 40;
        saved.SaveData(new Vector3(21, 1.35f, -3.74f), new Vector2(32.5f, 2.52f), new Vector2(24.5f, 2.53f));

        var loaded = Data();
        loaded.LoadData();
        // Only index 1 was added, so only Doll and Radio come back picked.
        Assert.Equal(new[] { false, true, false }, loaded.inventoryObjects.Select(i => i.picked));
        Assert.Equal(new[] { false, true }, loaded.dialogues.Select(d => d.picked));
        Assert.Equal((21f, 1.35f, -3.74f), (loaded.position.x, loaded.position.y, loaded.position.z));
        Assert.Equal((32.5f, 2.52f, 24.5f, 2.53f), (loaded.camMax.x, loaded.camMax.y, loaded.camMin.x, loaded.camMin.y));
        Assert.Equal(40, loaded.feelingsBar);
    }

    [Fact]
    public void LoadDataWithNoSaveStartsANewGame()
    {
        var data = Data();
        data.inventoryObjects[0].picked = true;
        data.feelingsBar = 10;
        data.LoadData();
        Assert.All(data.inventoryObjects, i => Assert.False(i.picked));
        // New-game defaults must overwrite the picked flag and the feelingsBar of 10 set above.
        Assert.Equal((-5.33f, 50), (data.position.x, data.feelingsBar));
        Assert.Equal((8.3f, -2.82f), (data.camMax.x, data.camMin.x));
    }
}
