/// <summary>
/// What a tween object animates.
/// </summary>
public enum TweenType
{
    TweenPosition,
    TweenRotation,
    TweenAlpha
}

/// <summary>
/// Base of the tween objects; each subclass sets its own tweenType.
/// </summary>
[System.Serializable]
public class BaseTweenObject
{
    public TweenType tweenType;
}
