/*
 * When this object is hit above the camera while no touch is held, raises the camera's target to
 * its height. After a loss it retags itself "taggrabbed".
 */
using UnityEngine;

public class CollisionHandler : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (Camera.main.transform.position.y < transform.position.y
                    && (MouseManager.istouch==false))
        {
            Camera.main.GetComponent<CameraMover>().targetY = transform.position.y;
        }

    }

    void Update() {
        if (FindObjectOfType<DeathTrigger>().hasLost)
            this.gameObject.tag = "taggrabbed";
    }
}
