using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clock of the scene animations: it counts the seconds since the first frame it ran and poses
/// every registered animation at that time, held within the animation's own start and end.
/// </summary>
public static class SolderaAnimationController
{
    private static List<ISolderaAnimation> animations = new List<ISolderaAnimation>();
    private static float lastFrameTime = -1f;

    public static float timer { get; private set; }

    public static void registerAnimation(ISolderaAnimation animation)
    {
        if (animation != null && !animations.Contains(animation))
        {
            animations.Add(animation);
        }
    }

    public static void unregisterAnimation(ISolderaAnimation animation)
    {
        animations.Remove(animation);
    }

    /// <summary>
    /// Advances the clock by the frame's time; further calls in the same frame do nothing.
    /// </summary>
    public static void update()
    {
        if (Time.time == lastFrameTime)
        {
            return;
        }
        if (lastFrameTime >= 0f)
        {
            timer += Time.deltaTime;
        }
        lastFrameTime = Time.time;
        List<ISolderaAnimation> running = new List<ISolderaAnimation>(animations);
        for (int i = 0; i < running.Count; i++)
        {
            running[i].evaluate(Mathf.Clamp(timer, running[i].startTime, running[i].endTime));
        }
    }
}
