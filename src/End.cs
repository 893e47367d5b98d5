/*
 * When the player touches this trigger, it starts the end cutscene through UI_Control, sets
 * interaction.isOpen, and shows how many inventory objects are marked picked out of the total.
 * OpenEndScreen shows the screen, RestartGame resets the player data and reloads the current
 * scene, and ExitEnd quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class End : MonoBehaviour
{

    [SerializeField] PlayerData playerData;
    [SerializeField] InteractionSystem interaction;
    [SerializeField] private GameObject endScreen;
    [SerializeField] Text pickedItems, allItems;
    int itemCount = 0, totalItems = 0;

    [SerializeField] AudioClip clickClip;

    [SerializeField] UI_Control uI_Control;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            EndScreen();
        }
    }
    private void EndScreen()
    {
        uI_Control.EndVideoCutscene();

        interaction.isOpen = true;

        // Resetting before counting keeps a second entry from adding to the earlier count. For
        // example, 3 of 8 picked shows 3 and 8.
        itemCount = 0;
        foreach (InventoryObjects i in playerData.inventoryObjects)
        {
            if (i.picked == true)
            {
                itemCount++;
            }
        }

        pickedItems.text = itemCount.ToString();
        totalItems = playerData.inventoryObjects.Length;
        allItems.text = totalItems.ToString();
    }

    public void OpenEndScreen()
    {
        endScreen.SetActive(true);
    }



    public void ExitEnd()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        Debug.Log("Exit Game");
        Application.Quit();
    }

    public void RestartGame()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        playerData.NewGame();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
