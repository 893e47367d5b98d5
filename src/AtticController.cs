/*
 * Runs a scripted attic scene as a step counter: after the player enters the trigger, each E press
 * advances dialogue, and Update applies the poses, triggers and sounds tied to particular step
 * values. At step 57, pause freezes the counter while destroyBoton is shown, and DestroyCellphone
 * releases it, shows nextDialogue and removes picked items named celular. Step 59 shows keys,
 * particles and shadowAbby, calls GoodBarStatus and clears start, so E stops counting until the
 * trigger is entered again. Shake and StopShake separately drive a decaying random jitter of box
 * that Update applies each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class AtticController : MonoBehaviour
{
    [SerializeField] private GameObject shadow;
    [SerializeField] private GameObject shadowAbby;
    [SerializeField] private Animator shadowAnim;
    [SerializeField] private Animator abbyAnim;
    [SerializeField] private GameObject hand;
    [SerializeField] private Animator handAnim;
    [SerializeField] private GameObject keys;
    [SerializeField] private GameObject shadowBed;
    [SerializeField] private Abby_animation abby_Animation;
    [SerializeField] private GameObject particles;
    [SerializeField] private GameObject nextDialogue;
    [SerializeField] private GameObject destroyBoton;
    [SerializeField] private InteractionSystem player;

    [SerializeField] private AudioClip startClip, destroyClip;

    private Vector3 originPosition;
    private Quaternion originRotation;
    /// <summary>
    /// Amount the jitter shrinks per frame. With intensity 0.3 and decay 0.002, a shake lasts 150
    /// frames (0.3 / 0.002).
    /// </summary>
    public float shake_decay = 0.002f;
    public float shake_intensity = .3f;
    /// <summary>
    /// Any value above zero makes Update shake box, and Shake resets it to shake_intensity.
    /// </summary>
    private float temp_shake_intensity = 0;

    [SerializeField]
    private GameObject box;

    bool start = false;

    /// <summary>
    /// Step counter advanced by E. The scene's actions key off its exact values, not ranges, except
    /// the 58 threshold below.
    /// </summary>
    int dialogue = 0;
    Vector3 handPos;

    private bool pause;

    private bool stepDone;

    private void Start()
    {
        handPos = hand.transform.localPosition;
    }

    void Update()
    {
        if (temp_shake_intensity > 0)
        {
            // The position moves to a random point within a sphere of the current radius, and each
            // rotation component is nudged directly by up to a fifth of it.
            box.transform.position = originPosition + Random.insideUnitSphere * temp_shake_intensity;
            box.transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                originRotation.y + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                originRotation.z + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                originRotation.w + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f);
            temp_shake_intensity -= shake_decay;
        }
        // Before the scene starts, shadowAbby is hidden every frame until dialogue reaches 58.
        // After the scene ends at 59 it is left visible, and the next check returns anyway.
        if (!start)
        {
            if (dialogue >= 58)
            { 

            }
            else
            {
                if (shadowAbby.activeInHierarchy)
                {
                    shadowAbby.SetActive(false);
                }
                return;
            }
        }

        if (!start)
            return;



        if (Input.GetKeyDown(KeyCode.E))
        {
            // This return leaves Update for the whole frame, so the step checks below are skipped
            // on any frame where E is pressed while paused.
            if (pause)
                return;
            dialogue++;
            Debug.Log(dialogue);
        }

        // These checks repeat every frame while dialogue holds the value, so one-shot work is
        // guarded by stepDone.
        if(dialogue == 0)
        {
            Debug.Log("0");
            // Setting attic makes Abby_animation ignore the lighter key for the whole scene, until
            // step 59 clears it.
            abby_Animation.attic = true;
            if(!stepDone)
            {
                AudioManager.Instance.PlaySfx(startClip);
                abby_Animation.TurnOnLighterAttic();
                stepDone = true;
            }
            
            shadowBed.SetActive(false);
            abbyAnim.SetTrigger("Surprise");
            // Moves the hand 0.6 left of its stored local position, every frame that dialogue
            // stays at 0.
            hand.transform.localPosition = new Vector3(handPos.x-(0.6f), handPos.y, handPos.z);
        }

        if (dialogue == 13)
        {
            // Clearing stepDone here re-arms the one-shot block at step 59.
            stepDone = false;
            // An x offset of 60 moves the hand far from its base. Step 55 repeats this, and step
            // 59 restores handPos.
            hand.transform.localPosition = new Vector3(handPos.x - 60, handPos.y, handPos.z);
            abbyAnim.SetTrigger("3");
            abbyAnim.ResetTrigger("2");
        }
        // From here to step 55, triggers 2 and 3 alternate, and each step resets the other one so
        // only one stays pending.
        if (dialogue == 16)
        {
            abbyAnim.ResetTrigger("3");
            abbyAnim.SetTrigger("2");
        }
        if (dialogue == 22)
        {
            abbyAnim.ResetTrigger("2");
            abbyAnim.SetTrigger("3");
        }
        if (dialogue == 28)
        {
            abbyAnim.ResetTrigger("3");
            abbyAnim.SetTrigger("2");
        }
        if (dialogue == 37)
        {
            abbyAnim.ResetTrigger("2");
            abbyAnim.SetTrigger("3");
        }
        if (dialogue == 48)
        {
            abbyAnim.ResetTrigger("3");
            abbyAnim.SetTrigger("2");
        }
        if (dialogue == 52)
        {
            abbyAnim.ResetTrigger("2");
            abbyAnim.SetTrigger("3");

        }
        if (dialogue == 55)
        {
            abbyAnim.ResetTrigger("3");
            hand.transform.localPosition = new Vector3(handPos.x - 60, handPos.y, handPos.z);
            abbyAnim.SetTrigger("2");
            abbyAnim.ResetTrigger("Surprise");
        }
        // destroyBoton appears only while nextDialogue is inactive, and pause then holds the
        // counter here until DestroyCellphone hides the button.
        if (dialogue == 57)
        {
            if (!nextDialogue.activeInHierarchy)
            {
                destroyBoton.SetActive(true);
            }
            player.isOpen = true;
            if (destroyBoton.activeInHierarchy)
            {

                pause = true;
            }



        }
        // Clearing start at the end means this block runs for a single frame per trigger entry. On
        // a re-entry, stepDone keeps the shadow move, the bar change and the sound from happening
        // twice.
        if (dialogue == 59)
        {
            particles.SetActive(true);
            shadowAbby.SetActive(true);
            abby_Animation.attic = false;
            abbyAnim.SetTrigger("3");
            shadowAnim.SetTrigger("Off");

            if (!stepDone)
            {

                keys.SetActive(true);
                // Moves the shadow 2 units forward on z from wherever it currently is.
                shadow.transform.position = new Vector3(shadow.transform.position.x, shadow.transform.position.y, shadow.transform.position.z + (2f));
                hand.transform.localPosition = handPos;
                // Lowers the bar by 10 once; stepDone stops this from repeating on later
                // frames.
                player.GoodBarStatus(-10);

                stepDone = true;
                AudioManager.Instance.PlaySfx(destroyClip);
            }


            start = false;
        }
}
    /// <summary>
    /// Entering does not reset dialogue, so re-entering the trigger resumes at the current step.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            start = true;
            shadow.SetActive(true);
        }
    }

    public void DestroyCellphone()
    {
        pause = false;
        nextDialogue.SetActive(true);
        destroyBoton.SetActive(false);
        // Items are matched by name, and the inventory is refreshed after each removal.
        for (int q = 0; q < player.pickedItems.Count; q++)
        {
            if (player.pickedItems[q].name == "celular")
            {
                player.pickedItems.Remove(player.pickedItems[q]);
                player.UpdateInventory();
            }
        }
    }

    public void AtticEnd()
    {
        keys.SetActive(true);
    }

    public void Shake()
    {
        // Records box's current pose as the centre for the jitter. StopShake zeroes the intensity
        // but leaves box at its last jittered pose.
        originPosition = box.transform.position;
        originRotation = box.transform.rotation;
        temp_shake_intensity = shake_intensity;
    }
    public void StopShake()
    {
        temp_shake_intensity = 0f;
    }

}
