using UnityEngine;

/// <summary>
/// Controller for the player movement, we need to prevent it when its viewing certain animations or dialogues
/// </summary>
public class Player_Controls : MonoBehaviour
{
    public float speed = 2f;
    private Rigidbody rb;
    private Vector3 movement;
    private InteractionSystem inventario;


    void Start()
    {
        //We call the rigidbody
        rb = GetComponent<Rigidbody>();
        inventario = GetComponent<InteractionSystem>();
    }
    void Update()
    {
        //We check the input
        if (Input.GetKey(KeyCode.D))
        {
            // Speed is in units per second. FixedUpdate scales it by the step, so speed 2 with a
            // 0.02 s step moves 0.04 units.
            movement.x = speed;
        }
        else if (Input.GetKey(KeyCode.A))
        {
            movement.x = -speed;
        }
        else
        {
            movement.x = 0;
        }
    }

    void FixedUpdate()
    {
        // Movement stops while anything is open. Input is still read, so walking resumes at once.
        if (inventario.isOpen)
        {
            return;
        }

        rb.MovePosition(rb.position + movement * Time.deltaTime);
    }




    
}
