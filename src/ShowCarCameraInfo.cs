/*
 * Every time this is enabled, tweens the main camera's local position to targetPosition over half
 * a second. The ReadTarget menu stores the camera's current local position as that target.
 */
using UnityEngine;
using DG.Tweening;

public class ShowCarCameraInfo : MonoBehaviour
{
    public Vector3 targetPosition;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        Camera.main.transform.DOLocalMove(targetPosition, 0.5f);
    }
    [ContextMenu("ReadTarget")]
    void ReadTargetCamera()
    {
        targetPosition = Camera.main.transform.localPosition;
    }
}
