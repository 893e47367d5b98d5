using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script for tutorial text on the beginning of the game,
/// we can create new instructions by just attaching it to a gameobject and putting a textfield wiht the instruction
/// </summary>
public class TutorialText : MonoBehaviour
{

    [SerializeField]
    [TextArea]
    private string instructions = "abc";
    [SerializeField]
    private Text tutoText;
    private bool withobject;

    /// <summary>
    /// method to detect triggers and show collider when near the trigger, shows text if it's the player
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            withobject = true;
            tutoText.text = instructions;
            tutoText.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// method to detect triggers, but for the exit
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerExit(Collider other)
    {
        // Cleared when any collider leaves, not only the player.
        withobject = false;
        if (other.gameObject.tag == "Player")
        {
            tutoText.gameObject.SetActive(false);
        }
    }

    private void FixedUpdate()
    {
        // Keeps the text 2.3 units above this object in screen space. It needs a camera tagged
        // MainCamera.
        Vector3 viewPos = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, 2.3f, 0));
        tutoText.transform.position = viewPos;

    }

    /// <summary>
    /// Hides the text when this object is disabled. The null check covers the text already being
    /// destroyed.
    /// </summary>
    private void OnDisable()
    {
        if(tutoText != null)
        tutoText.gameObject.SetActive(false);
    }
}
