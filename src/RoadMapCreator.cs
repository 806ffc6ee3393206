/*
 * Builds a road level out of map-piece prefabs held by a RoadMapLoader. The CreatMap context menu
 * generates a random layout: it places pieces under per-difficulty quotas, each one grid cell past
 * the previous piece's exit, and records their name, position, angle and stop flag in parallel
 * lists. It then adds start and end pieces and stores their placement. CreatLevel replays those
 * stored lists by instantiating the prefabs whose names match, and adds the start and end pieces.
 * It also moves the scene object FinalPointLoad to the saved end position. In play mode CreatLevel
 * runs only once, from Awake when autoCreat is set.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
public class RoadMapCreator : MonoBehaviour
{
    public bool autoCreat = true;
    public RoadMapLoader mapLoader;
    public int easyCount;
    public int mediumCount;
    public int hardCount;
    private int easyCountSave;
    private int mediumCountSave;
    private int hardCountSave;
    public int nowIndex;

    /// <summary>
    /// Grid cell of each generated piece; one cell is 130 world units.
    /// </summary>
    public List<Vector2> mapIndex = new List<Vector2>();
    public List<Map> loadmap = new List<Map>();
    /// <summary>
    /// mapsName, mapsPosition, mapsAnlge and stopsActive are read together by index in CreatLevel,
    /// so they must keep the same length and order.
    /// </summary>
    public List<string> mapsName;
    public List<Vector3> mapsPosition;
    public List<Vector3> mapsAnlge;

    public Vector3 startMapPosition;
    public Vector3 endMapPosition;

    public Vector3 startMapAngle;
    public Vector3 endMapAngle;

    public float BestTime;

    public List<bool> stopsActive;

    public Vector3 endPosition;
    public Vector3 endRotation;

    public Vector2 nowVec = Vector2.zero;

    public int roadNumber = 10;

    public GameObject finalPark;

    public ParkingLotControl startParkingLot;
    public ParkingLotControl finalParkingLot;

    public bool hasCreatLevel = true;

    public List<ParkArea> parkMissionList = new List<ParkArea>();

    private void Awake()
    {
        // Cleared here so a serialized true value cannot block the play-mode build that follows.
        hasCreatLevel = false;
        if (autoCreat)
        {
            CreatLevel();
        }
    }
    void Start()
    {
    }

    [ContextMenu("保存停车点位置")]
    public void SaveEndPosition()
    {
        // Captures the current FinalPointLoad placement, which CreatLevel later applies to it.
        endPosition = GameObject.Find("FinalPointLoad").transform.position;
        endRotation = GameObject.Find("FinalPointLoad").transform.eulerAngles;
    }

    [ContextMenu("InstantiateLevel")]
    public void CreatLevel()
    {
        // Outside play mode, for example from the context menu, the guard is skipped and the level
        // can be rebuilt any number of times.
        if (Application.isPlaying)
        {
            if (hasCreatLevel)
            {
                return;
            }
            hasCreatLevel = true;
        }
        print("Create Level " + Time.time);
        ClearInstantiateLevel();

        for (int i = 0; i < mapsName.Count; i++)
        {
            for (int j = 0; j < mapLoader.maps.Length; j++)
            {
                // Matching is by prefab name, and the inner loop does not stop at the first match,
                // so every prefab with that name is instantiated.
                if (mapsName[i] == mapLoader.maps[j].name)
                {
                    GameObject map = (GameObject)Instantiate(mapLoader.maps[j], mapsPosition[i], Quaternion.Euler(mapsAnlge[i]));
                    loadmap.Add(map.GetComponent<Map>());
                    map.transform.parent = transform;
                    // Pieces without an active stop have their bus stop removed; the others supply
                    // a ParkArea to the park mission list.
                    if (!stopsActive[i])
                    {
                        map.GetComponent<Map>().DestoryBusStop();
                    }
                    else
                    {
                        parkMissionList.Add(map.GetComponentInChildren<ParkArea>());
                    }
                }
            }
        }

        GameObject start = (GameObject)Instantiate(mapLoader.startMap, startMapPosition, Quaternion.Euler(startMapAngle));
        start.transform.parent = transform;
        // The start piece goes in front, so loadmap ends up ordered start, road pieces, end.
        loadmap.Insert(0, start.GetComponent<Map>());
        startParkingLot = start.GetComponentInChildren<ParkingLotControl>();

        GameObject end = (GameObject)Instantiate(mapLoader.endMap, endMapPosition, Quaternion.Euler(endMapAngle));
        end.transform.parent = transform;
        loadmap.Add(end.GetComponent<Map>());
        finalParkingLot = end.GetComponentInChildren<ParkingLotControl>();

        // FinalPointLoad is found by name, moved under this object's parent, and placed at the
        // saved endPosition and endRotation.
        finalPark = GameObject.Find("FinalPointLoad");
        finalPark.transform.parent = transform.parent;

        finalPark.transform.position = endPosition;
        finalPark.transform.eulerAngles = endRotation;

    }

    [ContextMenu("ClearInstantiateLevel")]
    public void ClearInstantiateLevel()
    {
        ExtensityMethod.ClearListItemGameObject<Map>(ref loadmap);
        startParkingLot = null;
        finalParkingLot = null;

        finalPark = null;

        ExtensityMethod.ClearNullItem<ParkArea>(ref parkMissionList);

    }


    [ContextMenu("CreatMap")]
    void CrearWorld()
    {
        Clear();

        easyCountSave = easyCount;
        mediumCountSave = mediumCount;
        hardCountSave = hardCount;

        // Caps the loop at 1000 attempts. An attempt whose piece is over its difficulty quota
        // places nothing.
        int count_EMH = 1000;
        while (easyCountSave >= 0 && mediumCountSave >= 0 && hardCountSave >= 0)
        {
            CreatOne();
            count_EMH--;
            if (count_EMH <= 0)
            {
                break;
            }
        }

        // The start piece always sits at the origin with no rotation.
        GameObject start = (GameObject)Instantiate(mapLoader.startMap, Vector3.zero, Quaternion.Euler(0, 0, 0));

        loadmap.Insert(0, start.GetComponent<Map>());
        start.transform.parent = transform;

        startMapPosition = start.transform.position;
        startMapAngle = start.transform.eulerAngles;
        // Steps one cell past the last piece's exit; the end piece goes there, for example at
        // (130, 0, 390) for cell (1, 3).
        nowVec += loadmap[loadmap.Count - 1].outMapVec;
        GameObject end = (GameObject)Instantiate(mapLoader.endMap, new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0));

        // The end piece is turned to face back along the exit direction. When both components are
        // nonzero, the later checks override the earlier ones.
        if (loadmap[loadmap.Count - 1].outMapVec.x == 1)
        {
            end.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.x == -1)
        {
            end.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == 1)
        {
            end.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == -1)
        {
            end.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        loadmap.Add(end.GetComponent<Map>());
        end.transform.parent = transform;

        endMapPosition = end.transform.position;
        endMapAngle = end.transform.eulerAngles;

        // Target time allows 13 per road piece, so 10 pieces give 130.
        BestTime = mapsName.Count * 13;
    }
    void Clear()
    {
        // Resets the grid walk and destroys the earlier pieces with DestroyImmediate, as this runs
        // from the editor menu.
        nowIndex = 0;
        nowVec = Vector2.zero;

        for (int i = 0; i < loadmap.Count; i++)
        {
            if (loadmap[i] != null)
            {
                DestroyImmediate(loadmap[i].gameObject);
            }
        }

        stopsActive.Clear();
        mapIndex.Clear();
        loadmap.Clear();
        mapsName.Clear();
        mapsPosition.Clear();
        mapsAnlge.Clear();
    }
    void CreatOne()
    {
        int index = UnityEngine.Random.Range(0, mapLoader.maps.Length);
        // A piece uses up one unit of each quota it is flagged for. If a needed quota is already
        // at zero, the attempt ends without placing anything.
        if (mapLoader.maps[index].GetComponent<Map>().easy)
        {
            if (easyCountSave > 0)
            {
                easyCountSave--;
            }
            else
            {
                return;
            }
        }
        if (mapLoader.maps[index].GetComponent<Map>().medium)
        {
            if (mediumCountSave > 0)
            {
                mediumCountSave--;
            }
            else
            {
                return;
            }
        }
        if (mapLoader.maps[index].GetComponent<Map>().hard)
        {
            if (hardCountSave > 0)
            {
                hardCountSave--;
            }
            else
            {
                return;
            }
        }

        Vector2 mapOutVec;
        if (nowIndex == 0)
        {
            // The first piece always advances along +y from the start piece at the origin.
            mapOutVec = new Vector2(0, 1);
        }
        else
        {
            // Later pieces continue from the exit of the piece placed before them, after its
            // ChooseRotateRandom call.
            mapOutVec = loadmap[loadmap.Count - 1].outMapVec;
        }
        nowVec += mapOutVec;
        GameObject map = (GameObject)Instantiate(mapLoader.maps[index], new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0));
        map.name = mapLoader.maps[index].name;
        Map mapScript = map.GetComponent<Map>();
        mapScript.ChooseRotateRandom(mapOutVec);
        map.transform.parent = transform;
        loadmap.Add(mapScript);
        mapIndex.Add(nowVec);
        // Every generated piece starts with its stop flag off.
        stopsActive.Add(false);
        mapsName.Add(map.name);
        mapsPosition.Add(map.transform.position);
        mapsAnlge.Add(map.transform.eulerAngles);
        nowIndex++;
    }
}
