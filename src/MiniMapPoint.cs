/*
 * Gives an object a minimap icon. Start creates an Image named after the object under the scene's
 * MiniMap and registers there, and OnDestroy removes the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPoint : MonoBehaviour
{
    public enum MiniPointType { Player, Mission, Entrance, Exit, Final }
    public MiniPointType type;
    public Color uiColor = Color.white;
    public Image inMiniMapUI;

    void Start()
    {
        // A MiniMap must exist in the scene when Start runs.
        MiniMap map = FindObjectOfType<MiniMap>();
        inMiniMapUI = new GameObject(name).AddComponent<Image>();
        inMiniMapUI.transform.SetParent(map.transform, false);
        map.points.Add(this);
    }

    void OnDestroy()
    {
        if (inMiniMapUI != null)
        {
            Destroy(inMiniMapUI.gameObject);
        }
    }
}
