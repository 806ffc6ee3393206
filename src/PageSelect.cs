using UnityEngine;

public class PageSelect : MonoBehaviour
{
    public int nowPage;
    public RectTransform content;

    public int GetClampNowPage
    {
        get { return Mathf.Clamp(nowPage, 0, content.childCount - 1); }
    }

    public void SetNowPage(int page)
    {
        nowPage = page;
        RectTransform target = content.GetChild(GetClampNowPage).GetComponent<RectTransform>();
        content.anchoredPosition = new Vector2(-target.anchoredPosition.x, content.anchoredPosition.y);
        NotificationCenter.DefaultCenter.PostNotification(target, "FreashInfo");
    }
}
