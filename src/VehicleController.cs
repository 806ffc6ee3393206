/*
 * MonoBehaviour with only a public isCanUse flag and no logic.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour
{
    public bool isCanUse;
}
