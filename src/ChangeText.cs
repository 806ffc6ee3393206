/*
 * Cycles a Text component through strs, starting one past a random index and advancing every
 * changetime seconds. Each new string fades in from transparent over half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeText : MonoBehaviour {
    public string[] strs;
    public int nowIndex = 0;
    public float changetime = 2f;
    void Start()
    {
        nowIndex = Random.Range(0, strs.Length);
        Change();
    }
    void Change()
    {
        nowIndex++;
        // Wraps past the end: with three strings, index 2 advances to 0.
        if (nowIndex>=strs.Length)
        {
            nowIndex = 0;
        }
        this.GetComponent<Text>().text = strs[nowIndex];
        Invoke("Change", changetime);
        this.GetComponent<Text>().color = new Color(this.GetComponent<Text>().color.r, this.GetComponent<Text>().color.g, this.GetComponent<Text>().color.b,0f);
        this.GetComponent<Text>().DOFade(1,0.5f);
    }
    [ContextMenu("NextText")]
    void NextText()
    {
        nowIndex++;
        if (nowIndex >= strs.Length)
        {
            nowIndex = 0;
        }
        this.GetComponent<Text>().text = strs[nowIndex];
    }
}
