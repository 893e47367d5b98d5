/*
 * popUpOn shows the drawer box and sets player.isOpen. popUpOff plays the close sound, has the
 * player pick up, and hides both the box and this drawer.
 */
using UnityEngine;

public class DrawerInteraction : MonoBehaviour
{
    [SerializeField] GameObject popUpBox;

    [SerializeField] InteractionSystem player;

    public void popUpOff()
    {
        AudioManager.Instance.PlayDrawer2();

        player.PickUp();

        popUpBox.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void popUpOn()
    {
            
        popUpBox.SetActive(true);
        player.isOpen = true;
        Debug.Log("Preciono E");

    }

        
    

    
}
