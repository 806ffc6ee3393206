/*
 * Empty MonoBehaviour with no fields or logic, only a component type.
 */
using UnityEngine;

public class RandomBarrierCar : MonoBehaviour
{
}
