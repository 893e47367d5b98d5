/*
 * Follows the character each physics step, using SmoothDamp on x and on y (aimed 0.5 above the
 * character). It then clamps the result to minCamPos and maxCamPos, which Door replaces on each
 * room change.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public GameObject character;
    public Vector2 minCamPos,maxCamPos;
    public float smoothTime;
    private Vector2 velocity;
 
    private void FixedUpdate()
    {
        float posX = Mathf.SmoothDamp(transform.position.x, character.transform.position.x, ref velocity.x, smoothTime);
        float posY = Mathf.SmoothDamp(transform.position.y, character.transform.position.y+0.5f, ref velocity.y, smoothTime);

        transform.position = new Vector3(Mathf.Clamp(posX, minCamPos.x, maxCamPos.x), Mathf.Clamp(posY, minCamPos.y, maxCamPos.y),transform.position.z);
    }
}
