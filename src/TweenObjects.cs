using System;
using UnityEngine;

/// <summary>
/// Position specific tween class.
/// </summary>
[System.Serializable]
public class TweenPositionObject : BaseTweenObject
{
    /// <summary>
    /// Class constructor.
    /// </summary>
    public TweenPositionObject()
    {
        // Each subclass fixes its own tweenType; keep it matching the type of its tweenValue.
        tweenType = TweenType.TweenPosition;
    }
    public Vector3 tweenValue;


    /// <summary>
    /// Private field without SerializeField, so Unity does not serialize it; startValue is
    /// runtime-only, unlike the public tweenValue.
    /// </summary>
    Vector3 _startValue;
    public Vector3 startValue
    {
        set
        {
            _startValue = value;
        }
        get
        {
            return _startValue;
        }
    }
}

/// <summary>
/// Rotation specific tween class.
/// </summary>
[System.Serializable]
public class TweenRotationObject : BaseTweenObject
{
    /// <summary>
    /// Class constructor.
    /// </summary>
    public TweenRotationObject()
    {
        tweenType = TweenType.TweenRotation;
    }


    public Vector3 tweenValue;


    Vector3 _startValue;
    public Vector3 startValue
    {
        set
        {
            _startValue = value;
        }
        get
        {
            return _startValue;
        }
    }

}

/// <summary>
/// Alpha specific tween class.
/// </summary>
[System.Serializable]
public class TweenAlphaObject : BaseTweenObject
{
    /// <summary>
    /// Class constructor.
    /// </summary>
    public TweenAlphaObject()
    {
        tweenType = TweenType.TweenAlpha;
    }


    /// <summary>
    /// Alpha tweens a single float rather than a vector.
    /// </summary>
    public float tweenValue;


    float _startValue;
    public float startValue
    {
        set
        {
            _startValue = value;
        }
        get
        {
            return _startValue;
        }
    }

}
