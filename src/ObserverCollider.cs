using UnityEngine;

public delegate void ObserverColliderTouchEventHandler(ObserverTouch source);

/// <summary>
/// The touch that a button's collider reports to its observers.
/// </summary>
public class ObserverTouch
{
    public Collider2D TouchCollider;
}

/// <summary>
/// Sits on a button beside its Collider2D and raises TouchDown and TouchUp when it is pressed
/// and released.
/// </summary>
public class ObserverCollider : MonoBehaviour
{
    public event ObserverColliderTouchEventHandler TouchDown;
    public event ObserverColliderTouchEventHandler TouchUp;

    void OnMouseDown()
    {
        if (TouchDown != null)
            TouchDown(new ObserverTouch { TouchCollider = GetComponent<Collider2D>() });
    }

    void OnMouseUp()
    {
        if (TouchUp != null)
            TouchUp(new ObserverTouch { TouchCollider = GetComponent<Collider2D>() });
    }
}
