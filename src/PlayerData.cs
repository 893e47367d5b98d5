using UnityEngine;

/// <summary>
/// Scriptable object of the player data we need for keeping track of player progress
/// </summary>
[CreateAssetMenu(fileName = "PlayerData", menuName = "ScriptableObjects/PlayerData")]
public class PlayerData : ScriptableObject
{
    /// <summary>
    /// Adds an object to the keeping track list when the player adds an object to his inventory
    /// </summary>
    /// <param name="newObject"></param>
    public void AddInventory(GameObject newObject)
    {
        // Matches by name, so every entry with that name is marked. A name not in the list changes
        // nothing.
        for (int i = 0; i < inventoryObjects.Length; i++)
        {
            if (inventoryObjects[i].newObject.name == newObject.name)
            {
                inventoryObjects[i].picked = true;
            }
        }
    }

    /// <summary>
    /// Adds dialogue when the player interacts with a dialogue, so we know that the dialogue happened
    /// </summary>
    /// <param name="newDialogue"></param>
    public void AddDialogue(GameObject newDialogue)
    {
        for (int i = 0; i < dialogues.Length; i++)
        {
            if (dialogues[i].dialogue.name == newDialogue.name)
            {
                dialogues[i].picked = true;
            }
        }
    }

    /// <summary>
    /// Saves the data of the player as a string, we can't directly save it
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="max"></param>
    /// <param name="min"></param>
    public void SaveData(Vector3 pos, Vector2 max, Vector2 min)
    {
        string objectstate = "";
        string dialoguestate = "";

        for (int i = 0; i < inventoryObjects.Length; i++)
        {
            // One "1" or "0" plus "*" per entry. For picked, not picked, picked, this gives
            // "1*0*1*".
            objectstate += inventoryObjects[i].picked ? 1 : 0;
            objectstate += "*";
        }
        PlayerPrefs.SetString("itemsPicked", objectstate);

        PlayerPrefs.SetFloat("posX", pos.x);
        PlayerPrefs.SetFloat("posY", pos.y);
        PlayerPrefs.SetFloat("posZ", pos.z);

        PlayerPrefs.SetFloat("maxX", max.x);
        PlayerPrefs.SetFloat("maxY", max.y);

        PlayerPrefs.SetFloat("minX", min.x);
        PlayerPrefs.SetFloat("minY", min.y);

        PlayerPrefs.SetInt("bar", feelingsBar);


        for (int i = 0; i < dialogues.Length; i++)
        {
            dialoguestate += dialogues[i].picked ? 1 : 0;
            dialoguestate += "*";
        }
        PlayerPrefs.SetString("dialoguesPicked", dialoguestate);
    }

    /// <summary>
    /// loads the data of the player from the data that was saved as a string
    /// </summary>
    public void LoadData()
    {
        // Whether a save exists is decided only by the "itemsPicked" key.
        if (!PlayerPrefs.HasKey("itemsPicked"))
        {
            //There is no save file so creates a new game!
            NewGame();
            return;
        }
        string stateObjects = PlayerPrefs.GetString("itemsPicked");
        string[] objects = stateObjects.Split('*');
        for (int i = 0; i < inventoryObjects.Length; i++)
        {
            // Flags are read back by index, so inventoryObjects must keep the same order as when
            // it was saved.
            inventoryObjects[i].picked = (objects[i] == "1" ? true : false);
        }

        position = new Vector3(PlayerPrefs.GetFloat("posX"),
            PlayerPrefs.GetFloat("posY"),
            PlayerPrefs.GetFloat("posZ"));

        camMax = new Vector2(PlayerPrefs.GetFloat("maxX"),
            PlayerPrefs.GetFloat("maxY"));

        camMin = new Vector2(PlayerPrefs.GetFloat("minX"),
            PlayerPrefs.GetFloat("minY"));

        feelingsBar = PlayerPrefs.GetInt("bar");

        string stateDialogue = PlayerPrefs.GetString("dialoguesPicked");
        string[] dialogue = stateDialogue.Split('*');
        for (int i = 0; i < dialogues.Length; i++)
        {
            // Read by index as well, so the order of dialogues has to stay the same.
            dialogues[i].picked = (dialogue[i] == "1" ? true : false);

        }

    }

    /// <summary>
    /// starts a new game
    /// </summary>
    public void NewGame()
    {
        for (int i = 0; i < inventoryObjects.Length; i++)
        {
            // Turns the scene objects back on so they can be collected again.
            inventoryObjects[i].newObject.gameObject.SetActive(true);
            inventoryObjects[i].picked = false;
        }
        position = new Vector3(-5.33f, 1.35f, -3.74f);
        camMax = new Vector2(8.3f, 2.52f);
        camMin = new Vector3(-2.82f, 2.53f);
        for (int i = 0; i < dialogues.Length; i++)
        {
            dialogues[i].dialogue.gameObject.SetActive(true);
            dialogues[i].picked = false;
        }
        // Only this key is removed. The other saved values stay, but LoadData ignores them without
        // it.
        PlayerPrefs.DeleteKey("itemsPicked");
        // Matches InteractionSystem.startStatus's default.
        feelingsBar = 50;
    }

    public InventoryObjects[] inventoryObjects;
    public Dialogues[] dialogues;
    public Vector3 position;
    public Vector2 camMax;
    public Vector2 camMin;
    public int feelingsBar;
}

/// <summary>
/// class for the Inventory
/// </summary>
[System.Serializable]
public class InventoryObjects
{
    public GameObject newObject;
    public bool picked;
}
/// <summary>
/// class for the Dialogues
/// </summary>
[System.Serializable]
public class Dialogues
{
    public GameObject dialogue;
    public bool picked;
}
