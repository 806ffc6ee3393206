/*
 * Sends message to target at the fade's midpoint, which falls delay plus half of time from now.
 */
using UnityEngine;
using DG.Tweening;

public static class FadeEffect
{
    public static void DoFade(float time, GameObject target, string message, float delay)
    {
        DOVirtual.DelayedCall(delay + time / 2, () => target.SendMessage(message));
    }
}
