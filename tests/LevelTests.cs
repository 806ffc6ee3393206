/*
 * Drives the Level scene and the screens around it through the Game harness. The tests check how
 * the road is built from saved pieces, how the mission chain, guide arrow and mini map follow the
 * bus, and how winning, failing, pausing and the tip screens change the timer, the time scale and
 * the user's coins. The enter and exit commands stand for trigger contacts, move for bus motion
 * and mouse for taps. The last test builds mission nodes directly, without a scene.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static GameObject O(string name) => GameObject.Find(name);
    static T G<T>(string name) => Game.Get<T>(name);
    static string Text(string name) => G<Text>(name).text;

    [Fact]
    public void BuildLaysOutTheSavedPiecesInTheMapsSkin()
    {
        Game.Open("Level");
        // Picking Scene2 before reloading the level makes the builder use that map's skin.
        Main.Sington().GetUserData().nowScene = "Scene2";
        Game.Do("scene Level");
        RoadMapCreator c = G<RoadMapCreator>("RoadMapCreator");
        // Pieces are laid 130 units apart along z, and the last one is turned 180 degrees.
        Assert.Equal(new[] { 0f, 130, 260, 390 }, c.loadmap.Select(m => m.transform.position.z));
        Assert.Equal(180, c.loadmap[3].transform.eulerAngles.y, 3);
        // The start lot lives in the first piece and the final lot in the last.
        Assert.Equal(new[] { c.startParkingLot, c.finalParkingLot }, new[] { 0, 3 }.Select(i => c.loadmap[i].GetComponentInChildren<ParkingLotControl>()));
        // Only piece 2 carries a bus stop, so the mission list holds that stop's single park area.
        Assert.True(c.loadmap[1].busStop == null);
        Assert.Equal(new[] { c.loadmap[2].busStop.GetComponent<DancePeople>().parkArea }, c.parkMissionList);
        // The final point sits 5 units past the last piece, at 390 + 5.
        Assert.Equal(new Vector3(0, 0, 395), O("FinalPointLoad").transform.position);
        foreach (Map m in c.loadmap)
            Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => m.transform.Find("" + i).gameObject.activeSelf));
        SceneChanger s = G<SceneChanger>("SceneChanger");
        Assert.Equal("Road2 Bottom2", s.road.GetTexture("_MainTex").name + " " + s.bottom.GetTexture("_MainTex").name);
        Assert.Equal(0.8f, G<Light>("Directional light").intensity);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void MissionsRunFromTheStartLotThroughTheStopToTheFinalPark()
    {
        Game.Open("Level");
        // About a second in, the bus is at its start and the level tip has stopped time with a
        // time scale of 0.
        Game.Do("wait 1.1");
        Assert.True(O("Bus").transform.position == new Vector3(0, 0, -5) && O("LevelTip") != null && Time.timeScale == 0);
        // A tap at once and another half a second later leave the tip up; a third after another
        // half second closes it and restores a time scale of 1.
        Game.Do("mouse", "wait 0.5", "mouse");
        Assert.True(O("LevelTip") != null && Time.timeScale == 0);
        Game.Do("wait 0.5", "mouse");
        Assert.True(O("LevelTip") == null && Time.timeScale == 1);
        RoadMapCreator c = G<RoadMapCreator>("RoadMapCreator");
        PeopleGetOnCarNode people = G<PeopleGetOnCarNode>("PeopleGetOnCarNode");
        Assert.Same(c.parkMissionList[0], people.parkArea);
        // Parking in the stop's area completes its one mission: the counter reads 1/1, the waiting
        // people hide and the arrow turns to the final lot's entrance, while the final park does
        // not exist yet.
        Game.Do("enter ParkArea ParkCube", "wait 1.1");
        Assert.Equal("1/1", Text("NodeText"));
        Assert.True(people.isParkOk && !people.dancePeople.people.gameObject.activeSelf);
        Assert.Same(c.finalParkingLot.entrance, G<ParkingLotArrow>("ParkingLotArrow").target);
        Assert.Null(O("FinalPark"));
        // The final park appears only after the bus passes the guide point, and parking in it
        // wins.
        Game.Do("enter GuidePointNode ParkCube", "enter FinalPark ParkCube", "wait 0.2");
        Assert.NotNull(O("Win"));
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(30, 2)]
    [InlineData(60, 1)]
    public void WinPaysStarsAndTimeOnce(float time, int stars)
    {
        Game.Open("Level");
        CarParkGameRule rule = G<CarParkGameRule>("CarParkGameRule");
        rule.time = time;
        Game.Do("enter EndTriger Bus");
        // Bonus is 50 per star plus 5 per whole second under 26: at time 0 with 3 stars that is
        // 150 + 130 = 280, and at 30 and 60 the time part is 0, giving 100 and 50.
        int bonus = stars * 50 + System.Math.Max(0, (int)(26 - rule.time)) * 5;
        Assert.Equal(stars + " x 50 " + bonus, Text("StarInfo") + " " + Text("TotalBonus"));
        GameDataEditor.GDEUserData user = Main.Sington().GetUserData();
        Assert.Equal(2000 + bonus, user.money);
        float stopped = rule.time;
        // A second win half a second later must neither move the stopped timer nor pay again.
        Game.Do("wait 0.5", "enter EndTriger Bus");
        Assert.Equal(stopped, rule.time);
        Assert.Equal(2000 + bonus, user.money);
    }

    [Fact]
    public void LeavingTheRoadFailsOnce()
    {
        Game.Open("Level");
        // Leaving the road fails the level; after that, leaving again or reaching the end neither
        // wins nor restarts the timer.
        Game.Do("enter OutSideTriger Bus");
        CarParkGameRule rule = G<CarParkGameRule>("CarParkGameRule");
        float stopped = rule.time;
        Game.Do("wait 0.5", "enter OutSideTriger Bus", "enter EndTriger Bus");
        Assert.True(O("Fail") != null && O("Win") == null && stopped == rule.time);
    }

    [Fact]
    public void TimerPauseAndTheChosenControls()
    {
        Game.Open("Level");
        // Saving control type 1 before reloading shows only the second control set.
        PlayerPrefs.SetInt("CtrlType", 1);
        Game.Do("scene Level");
        G<CarParkGameRule>("CarParkGameRule").time = 75;
        // 75 seconds shows as 01:15 once the timer text refreshes.
        Game.Do("wait 0.02");
        Assert.Equal("01:15", Text("Time"));
        CarParkUICtrl ui = G<CarParkUICtrl>("CarParkUICtrl");
        Assert.Equal(new[] { false, true, false }, ui.ctrls.Select(c => c.activeSelf));
        // Pausing pauses the police sound group and slides the pause panel to the centre.
        Game.Do("click CarParkUICtrl OpenPause", "wait 0.6");
        Assert.Equal("paused", MasterAudio.groups["police"]);
        Assert.Equal(Vector2.zero, ((RectTransform)O("Pause").transform).anchoredPosition);
        // A control choice changed while paused takes effect on closing: the police group resumes
        // at once, the panel stays for about a second, then the third control set replaces the
        // second.
        PlayerPrefs.SetInt("CtrlType", 2);
        Game.Do("click CarParkUICtrl ClosePause", "wait 0.9");
        Assert.True(MasterAudio.groups["police"] == "playing" && O("Pause") != null);
        Game.Do("wait 0.2");
        Assert.True(O("Pause") == null && ui.ctrls[2].activeSelf && !ui.ctrls[1].activeSelf);
    }

    [Fact]
    public void GoodsLeavingAndEnteringChangeTheCount()
    {
        Game.Open("Level");
        // Each exit of a goods item lowers the count by one and each enter raises it by one.
        Game.Do("exit GoodTriger good", "exit GoodTriger good");
        Assert.Equal("1", Text("Goods"));
        Game.Do("enter GoodTriger good");
        Assert.Equal("2", Text("Goods"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void ChosenLevelOpensThroughLoadingAndOnlyTheFirstShowsItsTip(int level)
    {
        Game.Open("Garage");
        // Play from the garage leads to level select, and picking a level stores it as nowlevel
        // and goes through Loading.
        Game.Do("click Garage Play", "wait 1.1", "click Level" + level);
        Assert.Equal(("Loading", level), (Game.Scene, Main.Sington().GetUserData().nowlevel));
        // Only level 1 shows its first tip on the tip trigger, removes the trigger and stops time;
        // level 2 keeps running.
        Game.Do("wait 2.1", "enter TipTrigrt Bus");
        Assert.Equal("Level", Game.Scene);
        Assert.Equal(level == 1, O("FirstTip(Clone)") != null);
        Assert.Equal(level == 1, O("TipTrigrt") == null);
        Assert.Equal(level == 1 ? 0 : 1, Time.timeScale);
        // A tap after another second closes the tip, and level 1 resumes.
        Game.Do("wait 1.1", "mouse");
        Assert.True(O("FirstTip(Clone)") == null && (level > 1 || Time.timeScale == 1));
    }

    [Fact]
    public void MiniMapPointsFollowTheirPlacesAroundTheBus()
    {
        Game.Open("Level");
        GuidePointNode guide = G<GuidePointNode>("GuidePointNode");
        // isOther turns the guide point red both on the mini map and on its 3D view.
        guide.isOther = true;
        Game.Do("wait 0.1", "move Bus 10 0 -5", "wait 0.1");
        MiniMap map = G<MiniMap>("MiniMap");
        MiniMapPoint final = map.points.First(p => p.name == "FinalPoint");
        // Each live point has exactly one image under the mini map.
        Assert.Equal(map.points.Count(p => p != null), map.GetComponentsInChildren<Image>().Length);
        // After the bus moves to x 10, the final point's mini map place is set relative to the
        // bus, and the track marker follows that point's UI.
        Assert.Equal(new Vector2(-5, 200), final.inMiniMapUI.rectTransform.anchoredPosition);
        Assert.Equal(final.inMiniMapUI.rectTransform.position, G<RectTransform>("MiniMapPointTrack").position);
        Assert.Equal(Color.red, guide.view.GetComponent<MiniMapPoint>().uiColor);
        Assert.Equal(Color.red, guide.view.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void ArrowChoosesNextStopThenEntranceThenFinalPark()
    {
        Game.Open("Level");
        Game.Do("wait 0.1");
        RoadMapCreator c = G<RoadMapCreator>("RoadMapCreator");
        ParkingLotArrow arrow = G<ParkingLotArrow>("ParkingLotArrow");
        Assert.Same(c.startParkingLot.exit, arrow.target);
        // Index -1 means no mission is done, so the target is the first park area; index 0 is the
        // only mission, so finishing it moves the target to the final lot entrance.
        arrow.currentParkMissionIndex = -1;
        arrow.SearchNextMission();
        Assert.Same(c.parkMissionList[0].transform, arrow.target);
        arrow.currentParkMissionIndex = 0;
        arrow.SearchNextMission();
        Assert.Same(c.finalParkingLot.entrance, arrow.target);
        Transform bus = O("Bus").transform;
        // At z 365 the bus is still outside the final lot and at 385 inside; once it is inside,
        // the arrow points to the final park.
        foreach (float z in new[] { 365f, 385 })
        {
            Game.Do("move Bus 0 0 " + z);
            Assert.Equal(z > 370, c.finalParkingLot.IsParkAreaInParkingLot(bus));
        }
        Assert.Same(c.finalPark.transform, arrow.target);
    }

    [Fact]
    public void CompletingANodeStartsEachNextNode()
    {
        // Nodes are built without a scene, and n0 leads to both n1 and n2.
        MissionNode[] n = Enumerable.Range(0, 3).Select(i => new GameObject("n" + i).AddComponent<MissionNode>()).ToArray();
        n[0].nextNodes.AddRange(new[] { n[1], n[2] });
        n[0].MissionInit();
        n[0].MissionStart();
        Assert.True(n[0].isActive && !n[1].isActive && !n[2].isActive);
        // Completing n0 ends it and starts both of its next nodes.
        n[0].MissionComplete();
        Assert.True(!n[0].isActive && n[1].isActive && n[2].isActive);
    }
}
