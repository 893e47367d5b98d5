/*
 * Steps through a series of dialogue objects while the player is inside the trigger. Each E press
 * increments contador, and once it exceeds the line count of the current dialogue's first section,
 * the next dialogue object is moved to this object's position. After the last dialogue the object
 * deactivates itself. Leaving the trigger resets both counters to the first dialogue.
 */
using UnityEngine;

public class Conversations : MonoBehaviour
{
    [SerializeField] GameObject[] dialogos;
    int conversation = 0;

    /// <summary>
    /// Starts at 1 to match the line being shown. With three lines, the third E press moves on,
    /// because contador goes from 1 to 4 and 4 exceeds 3.
    /// </summary>
    int contador = 1;
    bool start = false;


    // Start is called before the first frame update
    void Start()
    {
        dialogos[conversation].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            if(Input.GetKeyDown(KeyCode.E))
            {
                contador++;
            }
            if(contador > dialogos[conversation].GetComponent<D_Item>().Sections[0].texts.Length)
            {
                conversation++;
                if (conversation <= dialogos.Length-1)
                {
                    dialogos[conversation].GetComponent<Rigidbody>().MovePosition(transform.position);
                    
                    // The next dialogue shows its first line on arrival, as when the player enters.
                    contador = 1;
                }
                else
                {
                    this.gameObject.SetActive(false);
                }
            }
            if (conversation > dialogos.Length - 1)
                this.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            start = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            start = false;
            contador = 1;
            conversation = 0;
            
        }
    }
}
