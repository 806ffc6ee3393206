/*
 * Records the scene in lastSceneName, then loads it after half the given time through a DOTween
 * delayed call.
 */
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ChangeScene
{
    public static string lastSceneName;

    public static void StartChange(string scene, float time)
    {
        lastSceneName = scene;
        DOVirtual.DelayedCall(time / 2, () => SceneManager.LoadScene(scene));
    }
}
