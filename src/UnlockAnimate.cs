using UnityEngine;
using DG.Tweening;

public class UnlockAnimate : MonoBehaviour {
    public Transform[] list;
    private Vector3 s1;
    private Vector3 s2;
    // Use this for initialization
    void Start () {
        s1 = list[0].transform.localScale;
        s2 = list[1].transform.localScale;
    }

    public void shake()
    {
        Invoke("Play2", 0f);
        Invoke("Play1", 0.1f);
    }

    void Play1()
    {
        list[0].transform.localScale = s1*0.5f;
        list[0].DOScale(s1, 0.5f).SetEase(Ease.OutElastic);
    }

    void Play2()
    {
        list[1].transform.localScale = s2 * 0.5f;
        list[1].DOScale(s2, 0.5f).SetEase(Ease.OutElastic);
    }
}
