/*
 * Moves content left by the chosen child page's x position. Update reapplies the clamped nowPage
 * whenever it differs from the page shown, and each change posts FreashInfo from that page.
 */
using UnityEngine;

public class PageSelect : MonoBehaviour
{
    public int nowPage;
    public RectTransform content;

    public int GetClampNowPage
    {
        // With three pages, 5 gives 2 and -1 gives 0.
        get { return Mathf.Clamp(nowPage, 0, content.childCount - 1); }
    }

    int showPage = -1;

    void Update()
    {
        if (GetClampNowPage != showPage)
        {
            SetNowPage(nowPage);
        }
    }

    public void SetNowPage(int page)
    {
        nowPage = page;
        showPage = nowPage = GetClampNowPage;
        RectTransform target = content.GetChild(GetClampNowPage).GetComponent<RectTransform>();
        content.anchoredPosition = new Vector2(-target.anchoredPosition.x, content.anchoredPosition.y);
        NotificationCenter.DefaultCenter.PostNotification(target, "FreashInfo");
    }
}
