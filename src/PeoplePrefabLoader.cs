/*
 * Empty MonoBehaviour that can sit on a GameObject but adds nothing.
 */
using UnityEngine;

public class PeoplePrefabLoader : MonoBehaviour
{
}
