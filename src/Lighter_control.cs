using UnityEngine;

public class Lighter_control : MonoBehaviour
{

    /// <summary>
    /// calls the Lighter function in the interaction system
    /// </summary>
    /// <param name="action"></param>
    public void lighter(int action) {
        // 0 is off, 1 is on, and any other value toggles.
        interaction.LighterUpdate(action);


    }
    /// <summary>
    /// Plays the sound only. The light state changes through lighter().
    /// </summary>
    public void lighterOn()
    {
        AudioManager.Instance.PlayLighter1();
    }
    public void lighterOff()
    {
        AudioManager.Instance.PlayLighter2();
    }

    [SerializeField]
    private InteractionSystem interaction;
}
