/*
 * Easing helpers: a quartic ease-out value, and a two-key curve that starts steep and ends flat.
 */
using UnityEngine;

public class Interpolations
{
    public static float EaseOutQuart(float start, float distance, float elapsedTime, float duration)
    {
        elapsedTime = elapsedTime > duration ? 1.0f : elapsedTime / duration;
        elapsedTime--;
        // With t at half, (t-1)^4 is 0.0625, giving start plus 0.9375 of distance. When t is 1 the
        // result is start plus distance.
        return -distance * (elapsedTime * elapsedTime * elapsedTime * elapsedTime - 1.0f) + start;
    }

    public static AnimationCurve EaseOutCurve(float timeStart, float valueStart, float timeEnd, float valueEnd)
    {
        float dy = (valueEnd - valueStart) / (0.5f*(timeEnd - timeStart));
        return new AnimationCurve(new Keyframe(timeStart, valueStart, 0.0f,dy), new Keyframe(timeEnd, valueEnd,0.0f,0.0f));
    }
}
