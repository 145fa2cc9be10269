/*
 * xUnit checks of small helper scripts: a renderer's screen rectangle, the internet check against
 * the stubbed reachability, the quartic ease-out and its curve, a body's starting velocity and the
 * tween value objects. Checks that touch a scene call Play.Start first, which gives a fresh prefs
 * file, an online device and time scale 1. The pure-function checks skip it.
 */
using UnityEngine;
using Xunit;

public class HelperTests
{
    [Fact]
    public void BoundingRectIsTheRenderersScreenBoxFromTheTopLeft()
    {
        Play.Start();
        GameObject box = new GameObject("box");
        box.AddComponent<SpriteRenderer>();
        box.transform.position = new Vector3(1, 3.5f, 0);
        box.transform.localScale = new Vector3(2, 1, 1);
        Rect rect = CommonFunctions.getBoundingRect(box.transform, Camera.main);
        // Each value is compared within 0.01. The expected width 160 for a box scaled 2 and height
        // 80 for scale 1 both give 80 pixels per unit of scale on the 480 by 800 stub screen.
        Assert.Equal(new[] { 240f, 280f, 160f, 80f }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => System.Math.Abs(a - b) < 0.01);
    }

    [Fact]
    public void InternetFollowsReachability()
    {
        Play.Start();
        Assert.True(CommonFunctions.CheckInternetConnection());
        Play.Run("offline");
        Assert.False(CommonFunctions.CheckInternetConnection());
    }

    [Fact]
    public void EaseOutQuartEndsAtTheDistanceAndTheCurveLeavesAtTwiceTheSlope()
    {
        // The third call passes a time of 5, beyond the 4 of the last argument, and expects 10,
        // the first two arguments summed, so the value stops at its end.
        Assert.Equal(2, Interpolations.EaseOutQuart(2, 8, 0, 4));
        Assert.Equal(9.5f, Interpolations.EaseOutQuart(2, 8, 2, 4));
        Assert.Equal(10, Interpolations.EaseOutQuart(2, 8, 5, 4));
        Keyframe[] keys = Interpolations.EaseOutCurve(0, 1, 2, 5).keys;
        Assert.Equal((0f, 1f, 0f, 4f), (keys[0].time, keys[0].value, keys[0].inTangent, keys[0].outTangent));
        Assert.Equal((2f, 5f, 0f, 0f), (keys[1].time, keys[1].value, keys[1].inTangent, keys[1].outTangent));
    }

    [Fact]
    public void InitialVelocityStartsTheBody()
    {
        Play.Start();
        GameObject body = new GameObject("body");
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<InitialVelocity>().initVel = new Vector3(1, 2, 0);
        Play.Run("wait 0.02");
        Assert.Equal(new Vector2(1, 2), body.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void TweenObjectsCarryTheirTypeAndValues()
    {
        TweenPositionObject position = new TweenPositionObject { tweenValue = new Vector3(1, 2, 3), startValue = new Vector3(4, 5, 6) };
        TweenAlphaObject alpha = new TweenAlphaObject { tweenValue = 0.5f, startValue = 1 };
        Assert.Equal(TweenType.TweenPosition, position.tweenType);
        Assert.Equal(TweenType.TweenRotation, new TweenRotationObject().tweenType);
        Assert.Equal(TweenType.TweenAlpha, alpha.tweenType);
        Assert.Equal((2f, 5f, 0.5f, 1f), (position.tweenValue.y, position.startValue.y, alpha.tweenValue, alpha.startValue));
    }
}
