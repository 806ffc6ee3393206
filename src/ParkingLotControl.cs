/*
 * Holds a lot's entrance, exit and footprint size. It tests whether a point lies in that footprint
 * and toggles the entrance and exit minimap markers.
 */
using UnityEngine;

public class ParkingLotControl : MonoBehaviour
{
    public Transform entrance;
    public Transform exit;
    public Vector3 size;
    public GameObject entranceMiniMapPoint;
    public GameObject exitMiniMapPoint;

    public bool IsParkAreaInParkingLot(Transform target)
    {
        // Local space makes the test follow the lot's rotation; height is ignored.
        Vector3 p = transform.InverseTransformPoint(target.position);
        return Mathf.Abs(p.x) <= size.x / 2 && Mathf.Abs(p.z) <= size.z / 2;
    }

    public void ToggleEntranceMiniMapPoint(bool show)
    {
        entranceMiniMapPoint.SetActive(show);
    }

    public void ToggleExitMiniMapPoint(bool show)
    {
        exitMiniMapPoint.SetActive(show);
    }
}
