/*
 * Marks a mission point; both gizmo callbacks route to DrawGizmos, which draws nothing.
 */
using UnityEngine;

public class MotorMissionPoint : MonoBehaviour
{
    void OnDrawGizmos()
    {
        DrawGizmos(false);
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmos(true);
    }

    void DrawGizmos(bool selected)
    {        
    }
}
