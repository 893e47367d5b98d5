/*
 * Drives the player's walk animation, shadow facing, hand position and footstep sound each frame
 * from the A and D keys, and toggles a lighter with Left Shift. Both animators get the same walk
 * flags, but only the second gets the lighter flag. animPlay lets footsteps start once per stride:
 * it is set when walking begins and cleared on key release or when the rigidbody sleeps. The
 * lighter key does nothing unless hasLighter is set and attic is clear, while TurnOnLighterAttic
 * lets other code light it regardless of those flags.
 */
using UnityEngine;

public class Abby_animation : MonoBehaviour
{
    [SerializeField] private Animator charAnimator;
    [SerializeField] private Animator charAnimator2;
    [SerializeField] private Transform charTransform2;
    [SerializeField] private Transform sombra;
    [SerializeField] private Animator sombraAnimator;

    private bool lighter = false;

    private Rigidbody rb;

    public bool hasLighter;
    public bool attic;
    private bool animPlay;

    Vector3 positionHand;
    [SerializeField] InteractionSystem interaction;
    // Start is called before the first frame update
    void Start()
    {
        // Captures the hand's starting local position. Walking right restores exactly this value,
        // and every other hand pose is an offset from it.
        positionHand = charTransform2.localPosition;
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // A sleeping body is treated as standing still: both walk flags clear and footsteps stop,
        // and the walk keys are not read; the lighter key still is.
        if (rb.IsSleeping())
        {
            charAnimator.SetBool("isLeft", false);
            charAnimator.SetBool("isRight", false);
            charAnimator2.SetBool("isLeft", false);
            charAnimator2.SetBool("isRight", false);
            animPlay = false;
            AudioManager.Instance.StopFootstepsBoth();
        }
        else if (Input.GetKey(KeyCode.D))
        {
            charAnimator.SetBool("isRight", true);
            charAnimator2.SetBool("isRight", true);
            charTransform2.localPosition = positionHand;
            // An x scale of -1 mirrors the shadow to face left, and +1 faces it right again.
            sombra.localScale = new Vector3(1, 1, 1);
            if (!animPlay)
            {
                AudioManager.Instance.PlayFootstepsBoth();
                animPlay = true;
            }
        }
        else if (Input.GetKey(KeyCode.A))
        {
            charAnimator.SetBool("isLeft", true);
            charAnimator2.SetBool("isLeft", true);
            // Walking left shifts the hand 0.35 back on x and 0.5 back on z, so a stored (1, 0, 0)
            // becomes (0.65, 0, -0.5).
            charTransform2.localPosition = new Vector3(positionHand.x - (0.35f), positionHand.y, positionHand.z - (0.5f));
            sombra.localScale = new Vector3(-1, 1, 1);
            if (!animPlay)
            {
                AudioManager.Instance.PlayFootstepsBoth();
                animPlay = true;
            }
        }
        
        // The release poses differ from the walking ones. Releasing A keeps the left offset and
        // raises y by 0.24, and releasing D moves x by +0.15 from the base.
        if (Input.GetKeyUp(KeyCode.A))
        {
            charAnimator.SetBool("isLeft", false);
            charAnimator2.SetBool("isLeft", false);
            charTransform2.localPosition = new Vector3(positionHand.x - (0.35f), positionHand.y+(0.24f), positionHand.z - (0.5f));
            animPlay = false;
            AudioManager.Instance.StopFootstepsBoth();
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            charAnimator.SetBool("isRight", false);
            charAnimator2.SetBool("isRight", false);
            charTransform2.localPosition = new Vector3(positionHand.x+(0.15f), positionHand.y, positionHand.z);
            animPlay = false;
            AudioManager.Instance.StopFootstepsBoth();
        }

        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            if (!hasLighter)
                return;
            if (attic)
                return;
            // The flag is written from the old value just before lighter flips, so the animator
            // and the field end up agreeing.
            charAnimator2.SetBool("isLighterOn", !lighter);
            lighter = !lighter;
            if (lighter==true)
            {
                AudioManager.Instance.PlayLighter1();
            }
            else
            {
                AudioManager.Instance.PlayLighter2();
            }

           

            // The Off trigger fires on every toggle, whether the lighter turns on or off.
            sombraAnimator.SetTrigger("Off");
        }
    }

    public void TurnOnLighterAttic()
    {
        // Unlike the key toggle, this ignores hasLighter and attic and returns when already lit,
        // so repeated calls leave the lighter on.
        if (lighter == true)
            return;
        charAnimator2.SetBool("isLighterOn", !lighter);
        lighter = !lighter;
        if (lighter == true)
        {
            AudioManager.Instance.PlayLighter1();
        }
        else
        {
            AudioManager.Instance.PlayLighter2();
        }
        sombraAnimator.SetTrigger("Off");
    }
}
