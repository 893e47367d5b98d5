/*
 * Clears the door's key and hides its dialogue, when the player enters this trigger or allowAttic
 * is called.
 */
using UnityEngine;

public class AllowAttic : MonoBehaviour
{
    [SerializeField] Door door;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            door.key = null;
            door.dialoge.SetActive(false);
        }
    }

    public void allowAttic()
    {
        door.key = null;
        door.dialoge.SetActive(false);
    }
}
