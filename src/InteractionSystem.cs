/*
 * Drives the player's interactions: the trigger callbacks record which item, dialogue sign or door
 * the player stands at, and Update turns E and Tab presses into pick-ups, memento choices, text
 * reading, door checks and inventory toggling. The shared isOpen flag marks that a window or
 * dialogue holds the player, so Player_Controls skips movement and the triggers stop detecting
 * items. Picked objects go into pickedItems, are mirrored into PlayerData and drawn into the
 * items_image slots, and ContinueGame rebuilds this state from PlayerData. Hint objects show only
 * while the lighter is off, and memento choices move the feelings bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// script that manages the player interaction with everything
/// </summary>
public class InteractionSystem : MonoBehaviour
{
    #region Inventory variables
    //Variable to know wether the player is closer to an object or not
    public bool DetectObject;

    //Variable to 'save' the selected object
    public GameObject itemDetected;

    //Obj to show the inventory
    public GameObject InventoryWindow;

    //A list for all the objects we've picked up
    public List<GameObject> pickedItems = new List<GameObject>();

    //A list for all the images related to the objects we've picked
    public Image[] items_image;

    //Boolean to know if the inventory is open or not
    public bool isOpen;

    /// <summary>
    /// Large image and text shown by ShowDescription for one inventory slot and hidden again by
    /// HideDescription.
    /// </summary>
    public Image itemImage;

    public Text itemD;
    #endregion

    #region Lighter variables
    //Obj of the Light emitting Lighter and its off version
    public GameObject Lighter;
    /// <summary>
    /// Unlit lighter object; LighterUpdate always keeps it in the opposite active state to Lighter.
    /// </summary>
    public GameObject Luz_apagado;

    //Boolean to know if the lighter is on or not
    public bool isLighterOn;
    #endregion

    //Insert the starting value for the feelings bar
    public int startStatus = 50;

    /// <summary>
    /// Every object tagged Hint that is active when Start runs; LighterUpdate reuses this array, so
    /// hints created later or inactive at that moment are never toggled.
    /// </summary>
    private GameObject[] Hints;

    #region Memento variables
    //Object to show the memento related variables
    public GameObject MementoWindow;
    public Image MementoImage;
    public Text MementoText;
    #endregion

    private void Start()
    {
        isLighterOn = false;

        Hints = GameObject.FindGameObjectsWithTag("Hint");

        for (int i = 0; i < Hints.Length; i++)
        {
            // With the lighter off at start, every hint begins visible.
            Hints[i].SetActive(!isLighterOn);
        }
        // The bar value and its display both start from startStatus, for example 50 unless changed
        // in the inspector.
        currentStatus = startStatus;
        feelingsBar.SetMaxBar(startStatus);


    }
    private void Update()
    {

        // ReadText runs first each frame, so the same E press that advances a sign is also seen by
        // the item and door checks below.
        ReadText();

        // DetectObject is set together with itemDetected by the trigger callbacks, and only while
        // no window holds isOpen.
        if(Input.GetKeyDown(KeyCode.E) && DetectObject)
        {
            Debug.Log("Interact");
            Memento();
        }

        // Tab opens or closes the inventory, subject to the guard in ToggleInventory.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            ToggleInventory();
        }
        // WithDoor and door are set while the player stands in a Door trigger and cleared on exit.
        if (Input.GetKeyDown(KeyCode.E) && WithDoor)
        {
            DoorCheck();
        }
    }

    /// <summary>
    /// Restores a loaded game from playerData: position, picked items (hidden in the scene and put
    /// back in pickedItems), dialogues already heard, and the feelings bar.
    /// </summary>
    public void ContinueGame()
    {
        transform.position = playerData.position;
        for (int i = 0; i < playerData.inventoryObjects.Length; i++)
        {
            if(playerData.inventoryObjects[i].picked)
            {
                pickedItems.Add(playerData.inventoryObjects[i].newObject.gameObject);
                playerData.inventoryObjects[i].newObject.gameObject.SetActive(false);
            }
        }
        for(int i = 0; i < pickedItems.Count; i++)
        {
            if(pickedItems[i].name == "Lighter")
            {
                // Owning the lighter is tracked on the animation component, which Memento also
                // sets when the lighter is found in the drawer.
                GetComponent<Abby_animation>().hasLighter = true;
            }
            GameObject.Find(pickedItems[i].name).SetActive(false);
        }
        for (int i = 0; i < playerData.dialogues.Length; i++)
        {
            if (playerData.dialogues[i].picked)
            {
                // Dialogue triggers already seen are deactivated so they do not play again.
                GameObject.Find(playerData.dialogues[i].dialogue.name).SetActive(false);
            }
        }
        // Redraws the slots from the rebuilt list and clears isOpen so movement and detection
        // resume.
        UpdateInventory();
        isOpen = false;
        currentStatus = playerData.feelingsBar;
        feelingsBar.SetMaxBar(playerData.feelingsBar);
        
    }
    /// <summary>
    /// Opens the current door when it needs no key or when the player holds its key; end doors call
    /// endDoorCheck instead of fadeIn.
    /// </summary>
    private void DoorCheck()
    {
        // A door with no key opens for any player.
        if(door.key == null)
        {
            if(door.end)
            {
                door.endDoorCheck();
            }
            else
            {
                door.fadeIn();
            }
            return;
        }
        // An empty inventory cannot hold the key, so the locked sound plays at once.
        if (pickedItems.Count > 0)
        {
            foreach (GameObject item in pickedItems)
            {
                // Keys are matched by object name here and by reference in the Contains check
                // below.
                if (item.name == door.key.name)
                {
                    if (door.end)
                    {
                        door.endDoorCheck();
                    }
                    else
                    {
                        door.fadeIn();
                    }
                }
                else if(!door.isAttic && door.key.name != "Lighter" && !pickedItems.Exists(held => held.name == door.key.name))
                {
                    //DoorLocked
                    AudioManager.Instance.PlayDoorLocked();
                }
            }
            if (pickedItems.Contains(door.key))
            {
                if (door.end)
                {
                    door.endDoorCheck();
                }
                else
                {
                    door.fadeIn();
                }
            }
        }
        else {
            //DoorLocked
            AudioManager.Instance.PlayDoorLocked();
        }
        
    }
    

    ///<summary>
    ///function for when the player reads the objects
    ///</summary>
    private void ReadText()
    {
        // Runs only while a sign's text is open; each E press shows the sign's current text.
        if(insideText && Input.GetKeyDown(KeyCode.E))
        {
            

            ui.ShowText(currentSign.GetCurrentText(), currentSign.isShadow);
            
            if (pickedItems.Count > 0)
            {
                // The section counter is taken from the most recently picked item's D_Item.
                int seccion = pickedItems[pickedItems.Count - 1].gameObject.GetComponent<D_Item>().currentSection;
                // A counter past the number of texts in that section means it has run out: a
                // non-memento multi-section sign moves to its next section while one remains, and
                // single-section signs, or those whose last picked item is a memento, end reading
                // and rewind.
                if (pickedItems[pickedItems.Count - 1].gameObject.GetComponent<D_Item>().currentText >
                pickedItems[pickedItems.Count - 1].gameObject.GetComponent<D_Item>().Sections[seccion].texts.Length)
                {
                    if (currentSign.Sections.Length > 1 && !pickedItems[pickedItems.Count - 1].CompareTag("Memento"))
                    {

                        if (currentSign.Sections.Length - 1 > pickedItems[pickedItems.Count - 1].gameObject.GetComponent<D_Item>().currentSection)
                        {
                            currentSign.NextSection();
                        }
                    }
                    else
                    {
                        insideText = false;
                        isOpen = false;
                        currentSign.ReturnToZero();
                    }
                }
            }
            // If a close-up object is assigned, it is hidden on the same press and isOpen is
            // released.
            if (ItemCloseIn)
            {
                    isOpen = false;
                    ItemCloseIn.SetActive(false);
            }
            

        }
        
    }

    /// <summary>
    /// function to update lighter status
    /// </summary>
    /// <param name="accion"></param>
    public void LighterUpdate(int accion)
    {
        //to turn it off
        if (accion == 0)
        {
            // Off: the unlit model and every hint become visible.
            isLighterOn = false;
            Lighter.SetActive(false);
            Luz_apagado.SetActive(true);
            for (int i = 0; i < Hints.Length; i++)
            {
                Hints[i].SetActive(true);
            }
        }
        //to turn it on
        else if (accion == 1)
        {
            isLighterOn = true;
            Lighter.SetActive(true);
            Luz_apagado.SetActive(false);
            for (int i = 0; i < Hints.Length; i++)
            {
                Hints[i].SetActive(false);
            }
        }
        //to revert the status
        else
        {
            // Any value other than 0 or 1 flips the state, e.g. 2 while lit turns it off; hints
            // follow the opposite of the lighter.
            isLighterOn = !isLighterOn;
            Lighter.SetActive(isLighterOn);
            Luz_apagado.SetActive(!isLighterOn);

            for (int i = 0; i < Hints.Length; i++)
            {
                Hints[i].SetActive(!isLighterOn);
            }
        }
    }
    
    /// <summary>
    /// function to show the Memento Window
    /// </summary>
    private void Memento()
    {
        // E on an item only acts with the lighter lit, except for the object named Lighter, which
        // responds only while unlit.
        if (isLighterOn)
        {
            Debug.Log(itemDetected.tag);
            if (itemDetected.tag == "Memento")
            {
                Debug.Log("Es memento");
                // Mementos open the choice window with their sprite and PreMementoDialogue;
                // keepMemento or destroyMemento settles the choice, and isOpen holds the player
                // until then.
                MementoImage.sprite = itemDetected.GetComponent<Image>().sprite;
                MementoText.text = itemDetected.GetComponent<Item_Description>().PreMementoDialogue;
                MementoWindow.SetActive(true);


                isOpen = true;
            }
            else if (itemDetected.tag == "Item" || itemDetected.tag =="I_Hint")
            {
                // The object named celular plays a video through ui instead of being picked up.
                if(itemDetected.name == "celular")
                {
                    ui.MementoVideo();
                }
                else
                {
                    isOpen = true;
                    PickUp();
                }
                
            }
        }
        else
        {
            if (itemDetected.name == "Lighter")
            {
                // Finding the lighter opens the drawer pop-up and marks it as owned; the object
                // stays in the scene and is not added to pickedItems.
                drawer.popUpOn();
                AudioManager.Instance.PlayDrawer1();
                GetComponent<Abby_animation>().hasLighter = true;
            }
        }

    }

    public void destroyMemento()
    {
        // A memento with dialogue advances to its next section and shows it before itemDetected is
        // cleared below, because DialogoObjeto reads itemDetected.
        if(itemDetected.gameObject.GetComponent<D_Item>())
        {
            itemDetected.gameObject.GetComponent<D_Item>().currentSection++;
            DialogoObjeto();
        }
        itemDetected.SetActive(false);
        itemDetected = null;
        DetectObject = false;
        MementoWindow.SetActive(false);
        isOpen = false;
        // Passing -10 raises the bar, e.g. 50 becomes 60, since GoodBarStatus subtracts its
        // argument.
        GoodBarStatus(-10);
    }
    public void keepMemento()
    {
        MementoWindow.SetActive(false);
        isOpen = false;
        PickUp();
        // Keeping lowers the bar by 10, e.g. 50 to 40.
        GoodBarStatus(10);
    }
    /// <summary>
    /// Subtracts decision from currentStatus, redraws the bar and stores the value in playerData so
    /// SaveData writes it.
    /// </summary>
    public void GoodBarStatus(int decision)
    {
        currentStatus -= decision;
        feelingsBar.SetMaxBar(currentStatus);
        playerData.feelingsBar = currentStatus;
    }

    /// <summary>
    /// The D_Item whose text is on screen; set by DialogoObjeto and OnTriggerEnter and read by
    /// ReadText, OnTriggerStay and OnTriggerExit.
    /// </summary>
    private D_Item currentSign;
    /// <summary>
    /// Shows the current text of the detected item's D_Item and marks text as open so later E
    /// presses go through ReadText.
    /// </summary>
    private void DialogoObjeto()
    {
        currentSign = itemDetected.gameObject.GetComponent<D_Item>();
            insideText = true;
        ui.ShowText(currentSign.GetCurrentText(), currentSign.isShadow);
        
        
    }

    /// <summary>
    /// function to show pick a item, if it has a dialoge shows it
    /// </summary>
    public void PickUp()
    {
        // Items with dialogue get a close-up at native sprite size and show their text; this must
        // happen before itemDetected is cleared.
        if(itemDetected.gameObject.GetComponent<D_Item>())
        {
            ItemClose.sprite = itemDetected.GetComponent<Image>().sprite;
            ItemClose.SetNativeSize();
            ItemCloseIn.SetActive(true);
            DialogoObjeto();
        }
        // Only Item and Memento tags enter the inventory; I_Hint objects are shown but stay where
        // they are.
        if (itemDetected.tag == "Item" || itemDetected.tag == "Memento")
        {
            pickedItems.Add(itemDetected);
            // playerData records the pick by name so SaveData and ContinueGame can restore it.
            playerData.AddInventory(itemDetected);
            itemDetected.SetActive(false);
        }
        AudioManager.Instance.PlayPickItem();
        itemDetected = null;
        DetectObject = false;
        UpdateInventory();
    }

    /// <summary>
    /// function to show the inventory
    /// </summary>
    public void ToggleInventory()
    {
        // When isOpen is held by another window, such as the memento window or a dialogue, Tab is
        // ignored so it cannot clear that hold.
        if(isOpen && !InventoryWindow.activeInHierarchy)
        {
            return;
        }
        isOpen = !isOpen;
        InventoryWindow.SetActive(isOpen);
    }

    /// <summary>
    /// Hides every slot, then fills slot i with the sprite of pickedItems[i]; with 5 slots and 7
    /// items only items 0 to 4 are shown.
    /// </summary>
    public void UpdateInventory()
    {
        foreach (Image image in items_image)
        {
            image.gameObject.SetActive(false);
        }

        for (int i = 0; i < pickedItems.Count; i++)
        {
            if (i < items_image.Length)
            {
                items_image[i].sprite = pickedItems[i].GetComponent<Image>().sprite;
                items_image[i].gameObject.SetActive(true);
            }
        }
    }
    

    /// <summary>
    /// True while a sign's text is open; ReadText only reacts while it is set.
    /// </summary>
    bool insideText;
    private bool WithDoor;
    private Door door;
    public GameObject ItemCloseIn;
    public Image ItemClose;
    /// <summary>
    /// Bar display and its current value, changed through GoodBarStatus and restored by
    /// ContinueGame.
    /// </summary>
    public FeelingsBar feelingsBar;
    public int currentStatus;
    #region Enter and exit trigger methods
    /// <summary>
    /// script that detects if you are still close to an object
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerStay(Collider other)
    {
        // While a window holds isOpen, nearby items are not detected, so E cannot pick up
        // something else mid-dialogue.
        if (other.gameObject.tag == "Item" || other.gameObject.tag == "Memento" || other.gameObject.tag =="I_Hint")
        {
            if(isOpen)
            {
                DetectObject = false;
            }
            else
            {
                itemDetected = other.gameObject;
                DetectObject = true;
            }
        }
        else if(other.gameObject.tag == "Dialogue" || other.gameObject.tag == "Dialogue_Move")
        {
            // Dialogue signs hold the player through isOpen while Dialogue_Move signs let them
            // keep walking; once the text counter passes the section's texts, the sign moves on or
            // ends, and a finished Dialogue object is switched off.
            insideText = true;
            if(other.gameObject.tag == "Dialogue")
            {
                isOpen = true;
            }
            int seccion = other.gameObject.GetComponent<D_Item>().currentSection;
            if (other.gameObject.GetComponent<D_Item>().currentText >
                other.gameObject.GetComponent<D_Item>().Sections[seccion].texts.Length)
            {
                if (currentSign.Sections.Length > 1)
                {

                    if (currentSign.Sections.Length - 1 > other.gameObject.GetComponent<D_Item>().currentSection)
                    {
                        currentSign.NextSection();
                    }
                    else
                    {
                        insideText = false;
                        currentSign.ReturnToZero();
                        if (other.gameObject.tag == "Dialogue")
                        {
                            other.gameObject.SetActive(false);
                        }
                        isOpen = false;
                    }
                }
                else
                {
                    insideText = false;
                    currentSign.ReturnToZero();
                    if (other.gameObject.tag == "Dialogue")
                    {
                        other.gameObject.SetActive(false);
                    }
                    isOpen = false;
                }
            }
        }
        else if(other.gameObject.tag == "Door")
        {
            // Staying in a door trigger keeps door current even if another trigger changed it.
            WithDoor = true;
            door = other.GetComponent<Door>();
        }
        else
        {
            // Any other trigger clears item detection, though itemDetected keeps its last value.
            DetectObject = false;
        }
    }

    /// <summary>
    /// Saved progress shared with PauseControl; written on pick-ups, dialogues and bar changes.
    /// </summary>
    [SerializeField]
    private PlayerData playerData;
    /// <summary>
    /// script that detects when you are close to an object
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.tag == "Dialogue" || other.gameObject.tag== "Dialogue_Move")
        {
            
            // Entering a sign shows its current text at once, without pressing E.
            currentSign = other.gameObject.GetComponent<D_Item>();
            insideText = true;
            ui.ShowText(currentSign.GetCurrentText(), currentSign.isShadow);
            if (other.gameObject.tag == "Dialogue")
            {
                // Dialogue triggers are recorded so ContinueGame can deactivate them after
                // loading.
                playerData.AddDialogue(other.gameObject);
                if (other.name == "Dialogue_Noise")
                {
                    AudioManager.Instance.PlayNoise();
                }
                isOpen = true;
            }
        }
        else if(other.gameObject.tag == "Door")
        {
            WithDoor = true;
            door = other.GetComponent<Door>();
            // If the player already holds the key, by reference or by name, the door's prompt is
            // hidden.
            if (pickedItems.Contains(door.key))
            {
                if(door.dialoge != null)
                    door.dialoge.SetActive(false);
            }
            foreach (var item in pickedItems)
            {
                // With no key there is nothing to match by name, so the loop is left.
                if (door.key == null)
                {
                    //It's final door!
                    return;
                }
                if (item.name == door.key.name)
                {
                    if(door.dialoge != null)
                        door.dialoge.SetActive(false);
                }
            }
            
        }
        else if (other.gameObject.tag == "Item" || other.gameObject.tag == "Memento" || other.gameObject.tag == "I_Hint")
        {
            if(isOpen)
            {
                DetectObject = false;
            }
            else
            {
                itemDetected = other.gameObject;
                DetectObject = true;
            }

        }
        else if (other.gameObject.tag == "ShadowHide")
        {
            shadow_Bed.HideShadow();
        }else if(other.gameObject.tag == "ShadowUp")
        {
            shadow_Bed.ComeBack();
        }
        // These name checks run whatever the tag, so caja1 starts the attic shake and caja2 stops
        // it.
        if (other.gameObject.name == "caja1")
        {
            Debug.Log("Shake");
        atticController.Shake();

        }
            else if (other.gameObject.name == "caja2")
        {
            Debug.Log("NoShake");
            atticController.StopShake();

        }

    }

    /// <summary>
    /// script that detects when you are no longer close to an object
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Item" || other.gameObject.tag == "Memento" || other.gameObject.tag == "I_Hint")
        {
            // Leaving an item drops it from detection and hides any close-up.
            itemDetected = null;
            DetectObject = false;
            ItemCloseIn.SetActive(false);
        }
        else if(other.gameObject.tag == "Dialogue" || other.gameObject.tag == "Dialogue_Move")
        {
            // Leaving a sign rewinds it to its first text and hides the text box.
            insideText = false;
            currentSign.ReturnToZero();
            ui.ShutDownText();
        }
        else if (other.gameObject.tag == "Door")
        {
            WithDoor = false;
            door = null;
        }

    }
    #endregion
    /// <summary>
    /// id is a slot index; UpdateInventory fills slots in pickedItems order, so slot i shows
    /// pickedItems[i].
    /// </summary>
    public void ShowDescription(int id)
    {
        
        itemImage.sprite = pickedItems[id].GetComponent<Image>().sprite;
        itemD.text = pickedItems[id].GetComponent<Item_Description>().IteDescription;
        itemImage.gameObject.SetActive(true);
        itemD.gameObject.SetActive(true);
    }
    public void HideDescription()
    {

        itemImage.gameObject.SetActive(false);
        itemD.gameObject.SetActive(false);
    }

    /// <summary>
    /// UI controller used to show and hide text and to play the phone video.
    /// </summary>
    public UI_Control ui;

    /// <summary>
    /// Drawer pop-up opened when the lighter is found.
    /// </summary>
    [SerializeField]
    private DrawerInteraction drawer;

    /// <summary>
    /// Shadow animator toggled by ShadowHide and ShadowUp triggers.
    /// </summary>
    [SerializeField]
    private Shadow_Bed shadow_Bed;
    /// <summary>
    /// Attic controller whose shake is started and stopped by the caja triggers.
    /// </summary>
    [SerializeField]
    private AtticController atticController;
}
