/*
 * Plays a bounce on two transforms. shake halves each one's scale and tweens it back with an
 * elastic ease, the second item first and the first 0.1 s later.
 */
using UnityEngine;
using DG.Tweening;

public class UnlockAnimate : MonoBehaviour {
    public Transform[] list;
    private Vector3 firstScale;
    private Vector3 secondScale;
    // Use this for initialization
    void Start () {
        // Resting scales are captured once, so repeated shakes always return to the same size.
        firstScale = list[0].transform.localScale;
        secondScale = list[1].transform.localScale;
    }

    public void shake()
    {
        Invoke("Play2", 0f);
        Invoke("Play1", 0.1f);
    }

    void Play1()
    {
        list[0].transform.localScale = firstScale*0.5f;
        list[0].DOScale(firstScale, 0.5f).SetEase(Ease.OutElastic);
    }

    void Play2()
    {
        list[1].transform.localScale = secondScale * 0.5f;
        list[1].DOScale(secondScale, 0.5f).SetEase(Ease.OutElastic);
    }
}
