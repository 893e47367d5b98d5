using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Controller for the pause window, contains all the methods for the different buttons
/// </summary>
public class PauseControl : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and kept when the scene reloads.
    /// </summary>
    public static bool IsPaused = false;

    public GameObject pauseWindow;
    public GameObject helpWindow;
    [SerializeField]
    private PlayerData playerData;
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private CameraScript cam;
    [SerializeField]
    private GameObject gameSaved;
    [SerializeField]
    private AudioClip clickClip;
    void Start()
    {

    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(IsPaused)
            {
                Resume();
            } else
            {
                Pause();
            }
        }
    }
    /// <summary>
    /// pauses the game
    /// </summary>
    public void Pause()
    {
        pauseWindow.SetActive(true);
        // Freezes physics and time-scaled motion. Update still runs, so Escape can resume.
        Time.timeScale = 0f;
        IsPaused = true;
    }

    /// <summary>
    /// continues the game
    /// </summary>
    public void Resume()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        gameSaved.SetActive(false);
        helpWindow.SetActive(false);
        pauseWindow.SetActive(false);
        Time.timeScale = 1f;
        IsPaused = false;
    }

    /// <summary>
    /// shows the help window
    /// </summary>
    public void Help()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        helpWindow.SetActive(!helpWindow.activeSelf);
    }

    /// <summary>
    /// restarts the game, and continues time so you dont end up in the pause window
    /// </summary>
    public void Quit()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        Debug.Log("Quit the game");
        Time.timeScale = 1f;
        IsPaused = false;
        // Quit reloads the current scene instead of exiting. timeScale is global and would stay at
        // 0 across the load, so it is reset first.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// saves the game
    /// </summary>
    public void Save()
    {
        AudioManager.Instance.PlaySfx(clickClip);
        // Writes to PlayerPrefs on this device. Only the "saved" notice changes on screen.
        playerData.SaveData(player.transform.position, cam.maxCamPos, cam.minCamPos);
        gameSaved.SetActive(true);
    }
}
