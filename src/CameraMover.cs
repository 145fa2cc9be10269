/*
 * Eases the camera's height toward targetY, which CollisionHandler raises. After a loss the camera
 * holds still and its target is set to 2.5.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour {

    public float targetY;
    public float tempTargetY;

    // Update is called once per frame
    void Update ()
    {
        if (FindObjectOfType<DeathTrigger>().hasLost == false)
        {
            Vector3 newPos = transform.position;
            // Lerping by deltaTime closes that fraction of the remaining gap each frame.
            newPos.y = Mathf.Lerp(transform.position.y, targetY, 1 * Time.deltaTime);
            transform.position = newPos;
            tempTargetY = targetY;
        }
        else if (FindObjectOfType<DeathTrigger>().hasLost == true)
        {
            targetY = 2.5f;
        }
    }
}
