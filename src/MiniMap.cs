/*
 * Each frame it drops destroyed points and moves each remaining point's icon to that point's x-z
 * offset from center times mapScale. It also tints the icon and hides it while the point is
 * inactive. For example, offset (10, 0, -4) at scale 2 gives (20, -8).
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class MiniMap : MonoBehaviour
{
    public List<MiniMapPoint> points = new List<MiniMapPoint>();
    public Transform center;
    public float mapScale = 1f;

    void Update()
    {
        ExtensityMethod.ClearNullItem(ref points);
        for (int i = 0; i < points.Count; i++)
        {
            MiniMapPoint point = points[i];
            Vector3 offset = point.transform.position - center.position;
            point.inMiniMapUI.rectTransform.anchoredPosition = new Vector2(offset.x, offset.z) * mapScale;
            point.inMiniMapUI.color = point.uiColor;
            point.inMiniMapUI.enabled = point.gameObject.activeInHierarchy;
        }
    }
}
