/*
 * Points a guide arrow from the followed car toward the current target: a park mission, the start
 * lot exit, the final lot entrance or the final park area. Init must supply the level creator and
 * game rule before Update runs. ParkComplete records which mission was finished, and
 * BusPeopleGoInOver then advances the target through SearchNextMission. Update hides the arrow by
 * zero scale whenever it should not show, and while showArrowLeftTime runs it holds a fixed
 * rotation instead of turning toward the target.
 */
using UnityEngine;
using System;

public class ParkingLotArrow : MonoBehaviour
{
    public Transform currentFollow;
    public Transform target;
    public float minDistance = 2;
    public float maxDistance = 20000;
    public Vector3 distanceVector = Vector3.zero;
    public int showArrowDuration = 10;
    /// <summary>
    /// Countdown in seconds; while positive, the arrow keeps zero local rotation and the entrance
    /// arrow may show. The Search methods reset it to showArrowDuration.
    /// </summary>
    public float showArrowLeftTime = -1;
    public bool showFinalParkingLotWidthParkMission = true;

    public RoadMapCreator currentLevelCreator;
    public CarParkGameRule gameRule;
    public ParkArea currentParkArea;
    public int currentParkMissionIndex = 0;
    public bool alwayShowFinalParkingLotEntrance = false;
    public bool alwayShowFinalParkArea = true;
    void Start()
    {
        this.transform.localScale = Vector3.zero;
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
    }
    void ParkComplete(NotificationCenter.Notification note)
    {
        this.currentParkArea = (ParkArea)note.sender;
        // IndexOf gives -1 for an area not in the mission list, which makes the next search target
        // the first mission when the list is not empty.
        this.currentParkMissionIndex = this.currentLevelCreator.parkMissionList.IndexOf(this.currentParkArea);
    }
    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        SearchNextMission();
    }
    public void Init(RoadMapCreator targetLevelCreator , CarParkGameRule targetGameRule)
    {
        this.currentLevelCreator = targetLevelCreator;
        this.gameRule = targetGameRule;
        this.currentFollow = gameRule.userCar.transform;
    }
    void Update()
    {
        if (this.showArrowLeftTime > 0)
        {
            this.showArrowLeftTime -= Time.deltaTime;
            transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        else
        {
            if (target != null)
            {
                // Once the countdown ends, any target other than the final lot entrance, start lot
                // exit or final park is dropped, so a mission target stays visible only during the
                // countdown.
                if (target != this.currentLevelCreator.finalParkingLot.entrance && target != this.currentLevelCreator.startParkingLot.exit && target != this.currentLevelCreator.finalPark.transform)
                {
                    target = null;
                }
            }

        }


        if (currentFollow == null || target == null)
        {
            transform.localScale = Vector3.zero;
            return;
        }
        // Targets are classified by a substring of their name, so an entrance transform must have
        // "entrance" or "Entrance" in its name.
        if (target.name.Contains("entrance") || target.name.Contains("Entrance"))
        {
            if (this.currentLevelCreator.finalParkingLot.IsParkAreaInParkingLot(this.transform)) 
            {
                transform.localScale = Vector3.zero;
                this.currentLevelCreator.finalParkingLot.ToggleEntranceMiniMapPoint(false);
                // With both the arrow and the car inside the final lot, the target moves on to the
                // final park area, or is cleared if alwayShowFinalParkArea is off.
                if (this.currentLevelCreator.finalParkingLot.IsParkAreaInParkingLot(this.gameRule.userCar.transform))
                {
                    if (this.alwayShowFinalParkArea)
                    {
                        SearchFinalParking();
                    }
                    else
                    {
                        target = null;
                    }
                }
                return;
            }
            else
            {
                this.currentLevelCreator.finalParkingLot.ToggleEntranceMiniMapPoint(true);
                // Outside the final lot, the entrance arrow shows only during the countdown unless
                // alwayShowFinalParkingLotEntrance is set; the minimap entrance marker is shown
                // either way.
                if (!this.alwayShowFinalParkingLotEntrance && this.showArrowLeftTime <= 0)
                {
                    transform.localScale = Vector3.zero;
                    return;
                }
            }
            
        }
        if (target.name.Contains("exit") || target.name.Contains("Exit"))
        {
            // The exit arrow shows only while both the arrow and the user car are still inside the
            // start lot.
            if (!this.currentLevelCreator.startParkingLot.IsParkAreaInParkingLot(this.transform) || 
                !this.currentLevelCreator.startParkingLot.IsParkAreaInParkingLot(this.gameRule.userCar.transform))
            {
                transform.localScale = Vector3.zero;
                if (this.currentLevelCreator.startParkingLot != null)
                {
                    this.currentLevelCreator.startParkingLot.ToggleExitMiniMapPoint(false);
                }
                return;
            }
            else
            {
                this.currentLevelCreator.startParkingLot.ToggleExitMiniMapPoint(true);
            }
        }

        distanceVector = target.position - currentFollow.position;
        distanceVector.y = 0;
        
       
        // Distance is horizontal; with the defaults, a target 1.5 or 25000 away hides the arrow,
        // while one 10 away shows it.
        if (distanceVector.magnitude > maxDistance || distanceVector.magnitude < minDistance)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
            // During the countdown the arrow is visible but not turned toward the target.
            if (showArrowLeftTime <= 0)
            {
                transform.forward = distanceVector.normalized;
            }
        }
    }

    public bool SearchExit()
    {
        bool isSucess = false;
        if (this.currentLevelCreator.startParkingLot != null)
        {
            target = this.currentLevelCreator.startParkingLot.exit;
            this.currentLevelCreator.startParkingLot.ToggleExitMiniMapPoint(true);
            isSucess = true;
        }
        if (!isSucess)
        {
            target = null;
        }
        return isSucess;
    }
    public bool SearchEntrance()
    {
        bool isSucess = false;
        if (this.currentLevelCreator.finalParkingLot != null)
        {
            target = this.currentLevelCreator.finalParkingLot.entrance;
            this.currentLevelCreator.finalParkingLot.ToggleEntranceMiniMapPoint(true);
            // The countdown starts for the entrance only when showFinalParkingLotWidthParkMission
            // is set.
            if (this.showFinalParkingLotWidthParkMission)
            {
                this.showArrowLeftTime = this.showArrowDuration;
            }
            isSucess = true;
        }
        if (!isSucess)
        {
            target = null;
        }
        return isSucess;
    }
    public bool SearchNextMission()
    {
        bool isSucess = false;
        // Example: with three missions, index 1 targets mission 2, while index 2 falls through to
        // the final lot entrance.
        if (this.currentParkMissionIndex < this.currentLevelCreator.parkMissionList.Count - 1)
        {
            this.showArrowLeftTime = this.showArrowDuration;
            this.target = this.currentLevelCreator.parkMissionList[this.currentParkMissionIndex + 1].transform;
            isSucess = true;
        }
        else
        {
            isSucess = SearchEntrance();
        }
        if (!isSucess)
        {
            this.target = null;
        }
        return isSucess;
    }
    public bool SearchFinalParking()
    {
        bool isSucess = false;
        if (this.currentLevelCreator.finalPark.gameObject != null)
        {
            this.target = this.currentLevelCreator.finalPark.transform;
            isSucess = true;
        }
        if (!isSucess)
        {
            this.target = null;
        }
        return isSucess;
    }
    public void SetAnchorPosition(Transform anchorPosition)
    {
        this.transform.parent = anchorPosition;
        this.transform.localPosition = Vector3.zero;
        // Scale is set to one here, but the next Update may set it back to zero.
        this.transform.localScale = Vector3.one;
    }

}
