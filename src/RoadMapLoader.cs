/*
 * Holds the map-piece prefabs, plus the start and end prefabs, that RoadMapCreator instantiates.
 */
using UnityEngine;

public class RoadMapLoader : MonoBehaviour
{
    public GameObject[] maps;
    public GameObject startMap;
    public GameObject endMap;
}
