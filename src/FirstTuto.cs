/*
 * StartGame destroys this object five seconds after it is called.
 */
using UnityEngine;

public class FirstTuto : MonoBehaviour
{
    public void StartGame()
    {
        Destroy(this.gameObject, 5f);
    }
}
