/*
 * Plays all game sound through the static Instance, with one AudioSource per channel: ambience,
 * dialogue, footsteps, lighter and two effect channels. Each Play method assigns a clip to its
 * channel and restarts it, so a new sound cuts off whatever that channel was playing, while sounds
 * on different channels overlap. PlaySfx, PlayNoise and PlayPickItem share SFX2Ch, and the door,
 * stairs, attic and drawer sounds share SFXCh.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    [SerializeField] AudioSource AmbienceCh;
    [SerializeField] AudioSource DialoguesCh;
    [SerializeField] AudioSource FootstepsCh;
    [SerializeField] AudioSource SFXCh;
    [SerializeField] AudioSource SFX2Ch;
    [SerializeField] AudioSource lighterCh;

    [SerializeField] AudioClip ambienceClip, menuClip, doorClip, doorClip2, doorLockedClip, AtticClip, stairsClip, footSteps, lighter1, lighter2
        ,drawerOpen, drawerClose, pickItem, noiseOutsideClip;

    void Awake()
    {
        // Only the first instance to wake becomes Instance. A later one stays in the scene but
        // cannot be reached through Instance.
        if(Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        // The menu clip plays as ambience from the start, and PlayAmbienceStart later switches to
        // ambienceClip.
        PlayAmbience(menuClip);
    }


    public void PlayAmbience(AudioClip clip)
    {
        AmbienceCh.clip = clip;
        AmbienceCh.Play();
    }

    public void StopAmbience()
    {
        AmbienceCh.Stop();
    }

    public void PlayAmbienceStart()
    {
        AmbienceCh.clip = ambienceClip;
        AmbienceCh.Play();
    }

    public void PlayDialogues(AudioClip clip)
    {
        DialoguesCh.clip = clip;
        DialoguesCh.Play();
    }

    public void StopDialogues()
    {
        DialoguesCh.Stop();  
    }

    /// <summary>
    /// Each call restarts the footsteps clip from the beginning, which is why Abby_animation guards
    /// its calls with animPlay.
    /// </summary>
    public void PlayFootstepsBoth()
    {
        FootstepsCh.clip = footSteps;
        FootstepsCh.Play();
    }

    public void StopFootstepsBoth()
    {
        FootstepsCh.Stop();
    }

    public void PlaySfx(AudioClip clip)
    {
        SFX2Ch.clip = clip;
        SFX2Ch.Play();
    }

    public void PlayNoise()
    {
        SFX2Ch.clip = noiseOutsideClip;
        SFX2Ch.Play();
    }

    public void PlayDoor()
    {
        SFXCh.clip = doorClip;
        SFXCh.Play();
    }

    public void PlayDoor2()
    {
        SFXCh.clip = doorClip2;
        SFXCh.Play();
    }

    public void PlayStairs()
    {
        SFXCh.clip = stairsClip;
        SFXCh.Play();
    }

    public void PlayDoorLocked()
    {
        SFXCh.clip = doorLockedClip;
        SFXCh.Play();
    }

    public void PlayAttic()
    {
        SFXCh.clip = AtticClip;
        SFXCh.Play();
    }

    public void PlayLighter1()
    {
        lighterCh.clip = lighter1;
        lighterCh.Play();
    }

    public void PlayLighter2()
    {
        lighterCh.clip = lighter2;
        lighterCh.Play();
    }

    public void PlayDrawer1()
    {
        SFXCh.clip = drawerOpen;
        SFXCh.Play();
    }

    public void PlayDrawer2()
    {
        SFXCh.clip = drawerClose;
        SFXCh.Play();
    }

    public void PlayPickItem()
    {
        SFX2Ch.clip = pickItem;
        SFX2Ch.Play();
    }
}
