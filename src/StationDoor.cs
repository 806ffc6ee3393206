/*
 * On Awake, moves this object up one level in the hierarchy. Whenever any collider enters its
 * trigger, it shows the first two door tweens.
 */
using UnityEngine;

public class StationDoor : MonoBehaviour
{
    public UITween[] doors;
    void Awake()
    {
        transform.parent = transform.parent.parent;
    }

    void OnTriggerEnter(Collider other)
    {
        doors[0].Show();
        doors[1].Show();
    }
}
