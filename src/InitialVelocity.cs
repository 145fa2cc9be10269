/*
 * Sets the attached Rigidbody2D's velocity to initVel once, at start.
 */
using UnityEngine;

public class InitialVelocity : MonoBehaviour
{
    public Vector3 initVel;

    void Start()
    {
        GetComponent<Rigidbody2D>().velocity = initVel;
    }
}
