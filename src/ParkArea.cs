/*
 * Posts ParkComplete once, the first time an object named ParkCube enters its trigger.
 */
using UnityEngine;

public class ParkArea : MonoBehaviour
{
    public bool succeed;

    void OnTriggerEnter(Collider other)
    {
        if (!succeed && other.gameObject.name == "ParkCube")
        {
            succeed = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "ParkComplete");
        }
    }
}
