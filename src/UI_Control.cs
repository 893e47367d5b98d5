/*
 * Runs a Unity scene's main menu and its cutscenes through one VideoPlayer on the same object.
 * Start and ControlVideo choose which menu clip and button set to show, based on whether the
 * "itemsPicked" PlayerPrefs key exists. MementoVideo and EndVideoCutscene start a non-looping clip
 * and raise flags. Update polls those flags every frame to detect when playback ends, then
 * restores ambience and fades. Continue and NewGameStart close the menu, load or reset player
 * data, and leave mementoClip stopped on the player for the next MementoVideo call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class UI_Control : MonoBehaviour
{
    [SerializeField] GameObject dialogue;
    public Text dialogueText;
    [SerializeField] GameObject dialogueShadow;
    [SerializeField] Text dialogueTextShadow;

    public GameObject popUpOptions;
    public GameObject popUp3Options;
    VideoPlayer vp;
    [SerializeField] GameObject mainMenu;
    [SerializeField] PlayerData playerData;
    [SerializeField] InteractionSystem player;
    [SerializeField] CameraScript cam;
    [SerializeField] FirstTuto tuto;
    [SerializeField] AtticController attic;
    [SerializeField] AllowAttic allowAttic;
    /// <summary>
    /// mementoStart marks that a cutscene was launched. mementoEnd is set only once Update has seen
    /// the video playing, so the finish branch cannot fire before playback has begun.
    /// </summary>
    bool mementoStart, mementoEnd;
    [SerializeField] GameObject mementoVideo;
    [SerializeField] VideoClip mementoClip;
    [SerializeField] GameObject mainMenuButtons;
    [SerializeField] GameObject controlsButtons;
    [SerializeField] Door fadeOut;
    [SerializeField] VideoClip MenuSave;
    [SerializeField] VideoClip MenuNoSave;
    [SerializeField] GameObject mainMenuButtonsNoSave;
    [SerializeField] AudioClip clickClip;
    [SerializeField] VideoClip endVideoClip;
    [SerializeField] End end;

    /// <summary>
    /// Each flag routes Update to one cutscene branch and is cleared when that cutscene finishes.
    /// </summary>
    bool startMemento;
    bool startEnd;

    void Start()
    {
        vp = GetComponent<VideoPlayer>();
        // No "itemsPicked" key means no saved game, so the menu without the continue option is
        // shown.
        if (!PlayerPrefs.HasKey("itemsPicked"))
        {
            vp.clip = MenuNoSave;
            mainMenuButtons.SetActive(false);
            mainMenuButtonsNoSave.SetActive(true);
        }
        else
        {
            vp.clip = MenuSave;
            mainMenuButtons.SetActive(true);
            mainMenuButtonsNoSave.SetActive(false);
        }
    }

    private void Update()
    {
        if (startMemento)
        {
            // On the first playing frame mementoEnd is still false, so E only skips from the
            // second frame on. The return keeps the finish branch from running on the same frame.
            if (mementoStart && vp.isPlaying)
            {
                if (Input.GetKeyDown(KeyCode.E) && mementoEnd)
                {
                    vp.Stop();
                }
                mementoEnd = true;
                return;
            }
            else if (!vp.isPlaying && mementoStart && mementoEnd)
            {
                mementoVideo.SetActive(false);
                AudioManager.Instance.PlayAmbienceStart();
                mementoStart = false;
                mementoEnd = false;
                // Only this clip triggers a pickup on the player once it finishes.
                if (vp.clip.name == "TNTWECutscene")
                {
                    player.PickUp();
                }
                fadeOut.fadeOutGlobal();
                startMemento = false;
            }
        }

        if(startEnd)
        {
            // The end cutscene has no skip key; it only waits for playback to stop before showing
            // the end screen.
            if (mementoStart && vp.isPlaying)
            {
                mementoEnd=true;
            }
            else if (!vp.isPlaying && mementoStart && mementoEnd)
            {
                mainMenu.SetActive(false);
                AudioManager.Instance.PlayAmbienceStart();
                mementoStart = false;
                mementoEnd = false;
                end.OpenEndScreen();
                fadeOut.fadeOutGlobal();
                startEnd = false;
            }
        }
    }

    public void MementoVideo()
    {
        player.isOpen = true;
        fadeOut.fadeOutGlobal();
        // Play is called before Prepare. The coroutine waits until isPrepared before showing the
        // video object and stopping ambience.
        vp.Play();
        vp.Prepare();
        StartCoroutine(prepareVideo());
        vp.isLooping = false;
        mementoStart = true;
        startMemento = true;
    }

    IEnumerator prepareVideo()
    {
        while (!vp.isPrepared)
        {

            yield return null;
        }

        mementoVideo.SetActive(true);
        AudioManager.Instance.StopAmbience();
    }

    IEnumerator prepareVideoEnd()
    {
        while (!vp.isPrepared)
        {

            yield return null;
        }

        mainMenu.SetActive(true);
        AudioManager.Instance.StopAmbience();
    }

    public void ShowText(string text, bool shadow)
    {
        // An empty string hides both panels rather than showing blank text.
        if (text == "")
        {
            ShutDownText();
        }
        else
        {
            // Only the chosen panel is shown, and the other panel keeps its current state.
            if (!shadow)
            {
                dialogue.SetActive(true);
                dialogueText.text = text;

            }
            else if (shadow)
            {
                dialogueShadow.SetActive(true);
                dialogueTextShadow.text = text;

            }
        }
    }
    public void ShutDownText()
    {
        dialogue.SetActive(false);
        dialogueShadow.SetActive(false);

    }

    public void ControlVideo(VideoClip video)
    {
        AudioManager.Instance.PlaySfx(clickClip);
        vp.clip = video;
        // Returning to the main menu replaces the passed clip with the save or no-save menu clip,
        // using the same key test as Start.
        if (video.name == "MainMenuNoContinueCredits")
        {
            if (!PlayerPrefs.HasKey("itemsPicked"))
            {
                vp.clip = MenuNoSave;
                mainMenuButtonsNoSave.SetActive(true);
            }
            else
            {
                vp.clip = MenuSave;
                mainMenuButtons.SetActive(true);
            }
            controlsButtons.SetActive(false);
        }
        else if(video.name == "ControlsMenu" || video.name == "CreditsMenu")
        {
            mainMenuButtons.SetActive(false);
            mainMenuButtonsNoSave.SetActive(false);
            controlsButtons.SetActive(true);
        }
    }
    public void EndVideoCutscene()
    {
        vp.clip = endVideoClip;
        // VideoPlayer.Stop resets playback time to zero, so the end clip starts from the
        // beginning.
        vp.Stop();
        player.isOpen = true;
        fadeOut.fadeOutGlobal();
        vp.Play();
        vp.Prepare();
        StartCoroutine(prepareVideoEnd());
        vp.isLooping = false;
        // mementoStart is shared with the memento path, and startEnd sends Update to the end
        // branch.
        mementoStart = true;
        startEnd = true;
    }

    public void Continue()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        playerData.LoadData();
        player.ContinueGame();
        player.gameObject.GetComponent<BoxCollider>().enabled = true;
        cam.maxCamPos = playerData.camMax;
        cam.minCamPos = playerData.camMin;
        // The picked flags on these dialogue entries restore the attic state saved in earlier
        // play.
        if (playerData.dialogues[7].picked)
        {
            allowAttic.allowAttic();
        }
        if (playerData.dialogues[8].picked)
        {
            attic.AtticEnd();
        }

        fadeOut.fadeOutGlobal();
        mainMenu.SetActive(false);
        // mementoClip is assigned and stopped, so the next MementoVideo call plays it from the
        // start.
        vp.clip = mementoClip;
        vp.Stop();
        mainMenuButtons.SetActive(false);
        controlsButtons.SetActive(false);
        tuto.gameObject.SetActive(false);
        AudioManager.Instance.PlayAmbienceStart();

    }

    public void NewGameStart()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        playerData.NewGame();
        mainMenu.SetActive(false);
        fadeOut.fadeOutGlobal();
        vp.clip = mementoClip;
        vp.Stop();
        vp.Prepare();
        mainMenuButtons.SetActive(false);
        mainMenuButtonsNoSave.SetActive(false);
        controlsButtons.SetActive(false);
        player.gameObject.GetComponent<BoxCollider>().enabled = true;

        // The spawn position comes from playerData after NewGame has reset it.
        player.gameObject.transform.position = playerData.position;
        tuto.StartGame();
        AudioManager.Instance.PlayAmbienceStart();
    }

    public void Exit()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        Application.Quit();
    }
}
