/*
 * Holds a level's mission-point lists, prefabs and helpers, and exposes itself through a static
 * instance set in Awake, so GetInstance returns the most recently awakened LevelMap. Runtime
 * helpers filter points by horizontal distance, lift a point to park-area height and pick a random
 * barrier car prefab. Editor context-menu actions gather points from the hierarchy and clone them:
 * SearchChildrenTrashPointList fills searchResultList, and CopySearchResult then instantiates
 * copyObjectPrefab at each result under copyObjectTargetParent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelMap : MonoBehaviour
{
    public GameObject carStartPointPrefab;
    public GameObject finalPointPrefab;
   
    public MotorMissionPoint motorMissionPointPrefab;
    public MotorMissionPoint motorMissionFinalPointPrefab;

    public GameObject motorGetOnAreaPrefab;
    public GameObject motorGetOffAreaPrefab;

    public PeoplePrefabLoader peoplePrefabLoader;

    public float carHeight = 3;
    
    public float parkingLotParkAreaLength = 0;

    public List<MotorMissionPoint> motorStartPointList = new List<MotorMissionPoint>();
    public List<MotorMissionPoint> motorMissionPointList = new List<MotorMissionPoint>();
    public List<MotorMissionPoint> motorMissionFinalPointList = new List<MotorMissionPoint>();
    public List<RandomBarrierCar> barrierCarPrefabs = new List<RandomBarrierCar>();


    private static LevelMap _Instance = null;
    public static LevelMap GetInstance()
    {
        return LevelMap._Instance;
    }

    public GameObject copyObjectPrefab;
    public Transform copyObjectTargetParent;

    private void Awake()
    {
        LevelMap._Instance = this;
    }
    
    private void Start()
    {
       
    }
    [ContextMenu("GetPointList")]
    public void GetPointList()
    {
        motorMissionPointList.Clear();
        // Replaces the list with every active MotorMissionPoint under this object, including one
        // on this object itself.
        motorMissionPointList.AddRange(this.gameObject.GetComponentsInChildren<MotorMissionPoint>());
    }


    /// <summary>
    /// Returns a new list; with no transform every point is kept, otherwise only points whose
    /// horizontal distance lies strictly between minDistance and maxDistance.
    /// </summary>
    public List<MotorMissionPoint> GetAvailableMotorMissionPointList(List<MotorMissionPoint> targetList, Transform targetTransform = null, float maxDistance = float.MaxValue, float minDistance = 0)
    {
        List<MotorMissionPoint> availableList = new List<MotorMissionPoint>();
        if (targetList == null || targetList.Count < 1)
        {
            return availableList;
        }
        Vector3 distanceVector = Vector3.zero;
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetTransform != null)
            {
                distanceVector = targetList[i].transform.position - targetTransform.position;
                // Height is ignored: a point offset by (3, 10, 4) counts as 5 away.
                distanceVector.y = 0;
            }
            if (targetTransform == null || (targetTransform !=null && distanceVector.magnitude < maxDistance && distanceVector.magnitude > minDistance))
            {
                availableList.Add(targetList[i]);
            }
        }
        return availableList;
    }

    public Transform root;
    public string parentKeyStr;
    public List<MotorMissionPoint> searchResultList = new List<MotorMissionPoint>();
    [ContextMenu("SearchChildrenTrashPointList")]
    public void SearchChildrenTrashPointList()
    {
        if (root == null)
        {
            return;
        }
        // The list is not cleared first, so repeated runs append duplicates.
        SearchChildrenTrashPointList(root, ref searchResultList);
    }
    public void SearchChildrenTrashPointList(Transform target, ref List<MotorMissionPoint> resultList)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            Transform child = target.GetChild(i);
            MotorMissionPoint missionPoint = child.gameObject.GetComponent<MotorMissionPoint>();
            if (missionPoint != null)
            {
                // A point is kept only when its direct parent's name contains parentKeyStr; the
                // search does not descend below any child that carries a MotorMissionPoint.
                if (target.name.Contains(parentKeyStr))
                {
                    resultList.Add(missionPoint);
                }
            }
            else
            {
                SearchChildrenTrashPointList(child , ref resultList);
            }
        }
    }
    public Vector3 MissionPointPositionToParkAreaPosition(MotorMissionPoint targetMissionPoint)
    {
        // With carHeight 3 the position is raised by 1.5 units.
        return targetMissionPoint.transform.position + Vector3.up * carHeight / 2;
    }

    public GameObject GetRandomBarrierCarPrefab(bool getCarAreaPrefab)
    {
        // Random.Range with ints excludes its upper bound and the modulo keeps the result below
        // Count, so the index is always valid; the list needs at least one entry.
        return barrierCarPrefabs[UnityEngine.Random.Range(0, barrierCarPrefabs.Count * 100) % barrierCarPrefabs.Count].gameObject;
    }
    [ContextMenu("CopySearchResult")]
    public void CopySearchResult()
    {
        for (int i = 0; i < searchResultList.Count; i++)
        {
            GameObject tempTarget = CreateMissionPoint(searchResultList[i], copyObjectPrefab, false);
            tempTarget.transform.parent = copyObjectTargetParent;
        }
    }
    public GameObject CreateMissionPoint(MotorMissionPoint targetPoint, GameObject targetPrefab, bool useParkAreaPosition)
    {
        GameObject retMissionPointObj = Instantiate(targetPrefab);
        retMissionPointObj.transform.rotation = targetPoint.transform.rotation;
        // Setting localScale while under the point's parent, then unparenting with the world
        // transform kept, leaves the clone at roughly the point's world scale.
        retMissionPointObj.transform.parent = targetPoint.transform.parent;
        retMissionPointObj.transform.localScale = targetPoint.transform.localScale;
        retMissionPointObj.transform.parent = null;
        if (useParkAreaPosition)
        {
            retMissionPointObj.transform.position = MissionPointPositionToParkAreaPosition(targetPoint);
        }
        else
        {
            retMissionPointObj.transform.position = targetPoint.transform.position;
        }

        return retMissionPointObj;
    }
}
