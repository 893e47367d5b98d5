/*
 * Moves the player between rooms behind a black fade. fadeIn plays a door, stairs or attic sound
 * and fades to black over two seconds, then Fade calls fadeOut, which moves the player rigidbody
 * to room, swaps the camera bounds and fades back. The static changingroom flag blocks any further
 * transition until FadeOff clears it two seconds after the fade back starts. endDoorCheck,
 * endDoorNo and endDoorYes show the end-door prompt, then close it or start the transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Door : MonoBehaviour
{
    public Image blackFade;
    public Rigidbody player;
    public GameObject room, key;
    public Vector2 minNextRoom,maxNextRoom;
    public CameraScript cam;

    public GameObject dialoge;

    [SerializeField] InteractionSystem interaction;

    /// <summary>
    /// Static, so a transition in progress on one door blocks every door.
    /// </summary>
    public static  bool changingroom;

    public bool end;
    [SerializeField] private GameObject endDoor;
    [SerializeField] private bool isStairs;
    public bool isAttic;

    [SerializeField] AudioClip clickClip;

    // Start is called before the first frame update
    void Start()
    {
        // Every Door fades the overlay in from black when the scene starts, and FadeOff then hides
        // it.
        blackFade.gameObject.SetActive(true);
        blackFade.canvasRenderer.SetAlpha(1f);
        blackFade.CrossFadeAlpha(0f, 2f, false);
        StartCoroutine(FadeOff());
    }

    public void endDoorCheck()
    {
        interaction.isOpen = true;
        endDoor.SetActive(true);
    }

    public void endDoorNo()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        interaction.isOpen = false;
        endDoor.SetActive(false);
    }

    public void endDoorYes()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        endDoor.SetActive(false);
        fadeIn();
    }

    public void fadeIn()
    {
        if (changingroom == true)
            return;
        changingroom = true;
        interaction.isOpen = true;
        if (isStairs)
        {
            AudioManager.Instance.PlayStairs();
        }
        else if (isAttic)
        {
            AudioManager.Instance.PlayAttic();
        }
        else
        {
            AudioManager.Instance.PlayDoor();
        }
        blackFade.gameObject.SetActive(true);
        blackFade.canvasRenderer.SetAlpha(0f);
        blackFade.CrossFadeAlpha(1f, 2f, false);

        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        yield return new WaitForSeconds(2f);
        fadeOut();
    }

    public void fadeOut()
    {
        // Stairs and attic skip the closing door sound because fadeIn already played their single
        // sound.
        if (!isStairs && !isAttic)
        {
            AudioManager.Instance.PlayDoor2();
        }
        player.position = room.transform.position;
        cam.maxCamPos = maxNextRoom;
        cam.minCamPos = minNextRoom;
        blackFade.canvasRenderer.SetAlpha(1f);
        blackFade.CrossFadeAlpha(0f, 2f, false);
        StartCoroutine(FadeOff());
        interaction.isOpen = false;
    }

    IEnumerator FadeOff()
    {
        yield return new WaitForSeconds(2f);
        blackFade.gameObject.SetActive(false);
        changingroom = false;
    }

    /// <summary>
    /// Fades from black without moving the player or setting changingroom, although FadeOff still
    /// clears that flag.
    /// </summary>
    public void fadeOutGlobal()
    {
        blackFade.canvasRenderer.SetAlpha(1f);
        blackFade.gameObject.SetActive(true);
        blackFade.CrossFadeAlpha(0f, 2f, false);
        StartCoroutine(FadeOff());
    }
}
