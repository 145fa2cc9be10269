using UnityEngine;

/// <summary>
/// Lets the player drag pieces: a press on a piece grabs it and tags it "taggrabbed", it follows
/// the pointer while held, and on release it is let go. While the freeze power runs, released
/// pieces stay kinematic and freezcnt counts them.
/// </summary>
public class MouseManager : MonoBehaviour
{
    public static bool istouch;
    public int freezcnt;
    Rigidbody2D grabbed;

    void Update()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            Collider2D hit = Physics2D.OverlapPoint(point);
            if (hit != null && hit.GetComponent<Rigidbody2D>() != null)
            {
                grabbed = hit.GetComponent<Rigidbody2D>();
                grabbed.tag = "taggrabbed";
                istouch = true;
            }
        }
        if (grabbed == null)
            return;
        if (Input.GetMouseButton(0))
        {
            grabbed.transform.position = new Vector3(point.x, point.y, grabbed.transform.position.z);
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (DeathTrigger.isfreez)
            {
                grabbed.isKinematic = true;
                freezcnt++;
            }
            grabbed = null;
            istouch = false;
        }
    }
}
