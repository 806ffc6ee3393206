/*
 * Slides a UI panel between shown and hidden anchored positions with DOTween. The static methods
 * act on every UITween found with the given tweenName, and isTweening stays true while a slide
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UITween : MonoBehaviour
{
    public string tweenName;
    public Vector2 showPosition;
    public Vector2 hidePosition;
    public float duration = 0.5f;
    public bool isTweening;

    public void Show()
    {
        MoveTo(showPosition);
    }

    public void Hide()
    {
        MoveTo(hidePosition);
    }

    void MoveTo(Vector2 position)
    {
        RectTransform rect = GetComponent<RectTransform>();
        // Killing the running slide first keeps two slides from fighting, leaving only this one to
        // clear isTweening.
        rect.DOKill();
        isTweening = true;
        rect.DOAnchorPos(position, duration).OnComplete(() => isTweening = false);
    }

    static List<UITween> Named(string name)
    {
        List<UITween> list = new List<UITween>();
        // FindObjectsOfType skips inactive objects, so inactive panels are left alone.
        foreach (UITween t in FindObjectsOfType<UITween>())
        {
            if (t.tweenName == name) list.Add(t);
        }
        return list;
    }

    public static void ShowTween(string name)
    {
        foreach (UITween t in Named(name)) t.Show();
    }

    public static void HideTween(string name)
    {
        foreach (UITween t in Named(name)) t.Hide();
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween t in Named(name))
        {
            RectTransform rect = t.GetComponent<RectTransform>();
            rect.DOKill();
            t.isTweening = false;
            // Jumps without animation after stopping any slide, so GetIsTweening reports false at
            // once.
            rect.anchoredPosition = t.hidePosition;
        }
    }

    public static bool GetIsTweening(string name)
    {
        foreach (UITween t in Named(name))
        {
            if (t.isTweening) return true;
        }
        return false;
    }
}
