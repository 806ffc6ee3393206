/*
 * Pins one Animator IK goal to a target transform's position and rotation at full weight during
 * each IK pass. GetChildTarget fills in the animator and finds the target as the child named after
 * the goal, such as LeftHand.
 */
using UnityEngine;

public class SetIKPosition : MonoBehaviour
{
    public Transform target;
    public Animator animator ;
    public AvatarIKGoal type;
    void Start()
    {
    }

    void OnAnimatorIK()
    {
        animator.SetIKPositionWeight(type, 1.0f);

        animator.SetIKPosition(type, target.position);

        animator.SetIKRotationWeight(type, 1.0f);

        animator.SetIKRotation(type, target.rotation);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(target.position, 0.1f);
    }

    [ContextMenu("GetChildTarget")]
    public void GetChildTarget()
    {
        animator = gameObject.GetComponent<Animator>();
        target = transform.FindChild(type.ToString());
    }
}
