// Stand-in for Realistic Car Controller: the car's controller, without the driving physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour { }
