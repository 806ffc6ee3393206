using UnityEngine;

public class LevelListMaker : MonoBehaviour
{
}
