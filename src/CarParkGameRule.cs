/*
 * Runs one parking level. Start sets up the exit arrow and light button and subscribes to three
 * notifications, and Update counts elapsed time until the run ends. MissionComplete and OutSide
 * share the isOver flag, so whichever comes first ends the run and the other is ignored. A win
 * pays coins for stars and unused time, and a loss opens the fail panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule instanse;
    public float time;
    public InGameMission ingameMission = new InGameMission();
    public RCCCarControllerV2 userCar;
    public RoadMapCreator creator;
    public ParkingLotArrow arrow;
    public CarParkUICtrl uiCtrl;
    public int starCoin;
    public int timeCoin;
    bool isOver;

    [System.Serializable]
    public class InGameMission
    {
        public List<Transform> mainTarget = new List<Transform>();
        public List<Transform> othertarget = new List<Transform>();
    }

    void Awake()
    {
        instanse = this;
    }

    void Start()
    {
        arrow.Init(creator, this);
        arrow.SearchExit();
        uiCtrl.lightButton.Init();
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");
    }

    void Update()
    {
        if (!isOver)
        {
            time += Time.deltaTime;
        }
    }

    void MissionComplete()
    {
        if (isOver)
        {
            return;
        }
        isOver = true;
        int stars = 1;
        // With BestTime 30, a 25 s run earns 3 stars, a 50 s run earns 2 and a 70 s run earns 1.
        if (time <= creator.BestTime)
        {
            stars = 3;
        }
        else if (time <= creator.BestTime * 2)
        {
            stars = 2;
        }
        // Whole seconds under BestTime, floored at 0. For example, BestTime 30 and time 25.6 give
        // 4, so with starCoin 10 and timeCoin 5 the pay is 30 + 20.
        int timeLeft = Mathf.Max(0, (int)(creator.BestTime - time));
        int starB = stars * starCoin;
        int timeB = timeLeft * timeCoin;
        Main.Sington().GetUserData().money += starB + timeB;
        uiCtrl.SetWinInfo(starB, timeB, stars + " x " + starCoin, "" + timeLeft, "x" + timeCoin);
        uiCtrl.OpenWin();
    }

    void OutSide()
    {
        if (isOver)
        {
            return;
        }
        isOver = true;
        uiCtrl.OpenFail();
    }

    void GoodChange(NotificationCenter.Notification note)
    {
        uiCtrl.FreashGoodData("" + ((GoodTriger)note.sender).totleGoods);
    }
}
