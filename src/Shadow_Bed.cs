using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// script for creepy behaviour of the shadow
/// </summary>
public class Shadow_Bed : MonoBehaviour
{
    public void HideShadow()
    {
        // The flag makes repeated calls do nothing until the other state is reached.
        if(!hide)
        {
            AudioManager.Instance.PlaySfx(shadowHide);
            shadowBedAnimator.SetTrigger("start");
            hide = true;
        }
    }
    /// <summary>
    /// makes the shadow come back
    /// </summary>
    public void ComeBack()
    {
        if (hide)
        {
            hide = false;
            // Clears a hide trigger that may still be pending so it does not fire again after the
            // return.
            shadowBedAnimator.ResetTrigger("start");
            shadowBedAnimator.SetTrigger("end");
        }
    }
    private bool hide = false;
    [SerializeField]
    private Animator shadowBedAnimator;
    [SerializeField]
    private AudioClip shadowHide;
}
