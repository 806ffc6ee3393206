/*
 * Checks level-building and editor tools: road pieces and the random road chain, point gathering
 * in LevelMap, material and light switching, select-screen layout helpers, shop button filling,
 * tip text, camera reading, IK targets and tree removal. Click runs several methods on one object
 * in order, and Names joins object names with spaces. Kids lists a transform's descendants,
 * skipping the transform itself, which GetComponentsInChildren returns first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests
{
    static void Click(string o, params string[] ms) { foreach (string m in ms) Game.Do($"click {o} {m}"); }
    static T G<T>(string n) => Game.Get<T>(n);
    static string Names(IEnumerable<Object> os) => string.Join(" ", os.Select(o => o.name));
    static Transform[] Kids(string n) => G<Transform>(n).GetComponentsInChildren<Transform>().Skip(1).ToArray();

    /// <summary>
    /// Works in the XZ plane. A piece's openings are back and either right (for a 90-degree piece)
    /// or forward, rotated by its y angle. Travel in direction way must enter through one opening
    /// and next must leave through the other. For example, with angle 0, a straight piece and way
    /// (0,1), the openings are (0,-1) and (0,1), so next must be (0,1).
    /// </summary>
    static void Joins(Vector2 way, float angle, bool is90, Vector2 next)
    {
        var open = new[] { -Vector3.forward, is90 ? Vector3.right : Vector3.forward }.Select(v => Quaternion.Euler(0, angle, 0) * v).Select(v => new Vector2(v.x, v.z));
        Assert.True(open.Contains(way * -1) && open.Contains(next) && next != way * -1);
    }

    [Fact]
    public void RoadPieceLeavesWhereTheNextEnters()
    {
        Game.Open("Level");
        foreach (string n in new[] { "0Road", "90Road" })
        {
            var data = Resources.Load<GameObject>("RoadMapData/" + n).GetComponent<Map>().mapDatas;
            // Each road resource has data for exactly four distinct entry directions, and every
            // exit must join its entry.
            Assert.Equal(4, data.GroupBy(d => d.inMap).Count());
            foreach (MapData d in data)
                for (int i = 0; i < d.outMap.Length; i++) Joins(d.inMap, d.outRotate[i], n == "90Road", d.outMap[i]);
        }
    }

    [Fact]
    public void RandomRoadsAreChainedSavedAndCleared()
    {
        Game.Open("Level");
        // loadmap holds the start piece, n middle pieces and the end piece. The expected values
        // are 2 easy and 1 medium pieces, n = 3, BestTime 39 and the moved end position.
        Game.Do("click RoadMapCreator CrearWorld", "move FinalPointLoad 5 0 500", "click RoadMapCreator SaveEndPosition");
        var c = G<RoadMapCreator>("RoadMapCreator");
        var m = c.loadmap;
        int n = m.Count - 2;
        Assert.Equal((2, 1, 3, 39f, new Vector3(5, 0, 500)), (m.Count(x => x.easy), m.Count(x => x.medium), n, c.BestTime, c.endPosition));
        var way = new Vector2(0, 1);
        // Each piece sits 130 units beyond the previous one along the current direction. A middle
        // piece's outMapVec becomes the direction for the next step.
        for (int i = 1; i <= n + 1; i++)
        {
            Assert.Equal(m[i - 1].transform.position + new Vector3(way.x, 0, way.y) * 130, m[i].transform.position);
            if (i <= n) Joins(way, m[i].transform.eulerAngles.y, m[i].is90, way = m[i].outMapVec);
        }
        // The end piece faces back along the last direction.
        Assert.Equal(new Vector3(-way.x, 0, -way.y), Quaternion.Euler(c.endMapAngle) * Vector3.forward);
        // The saved lists must match each middle piece's name, position and angles, with every
        // stop inactive.
        Assert.Equal(m.Skip(1).Take(n).Select(x => (x.name, x.transform.position, x.transform.eulerAngles, false)),
            c.mapsName.Select((s, i) => (s, c.mapsPosition[i], c.mapsAnlge[i], c.stopsActive[i])));
        Click("RoadMapCreator", "ClearInstantiateLevel");
        Assert.Empty(Object.FindObjectsOfType<Map>());
        // Creating, clearing and creating again must leave exactly one chain of n + 2 pieces.
        Click("RoadMapCreator", "CreatLevel", "ClearInstantiateLevel", "CreatLevel");
        Assert.Equal(n + 2, Object.FindObjectsOfType<Map>().Length);
    }

    [Fact]
    public void LevelMapGathersCopiesAndPicks()
    {
        Game.Open("Level");
        Click("LevelMap", "GetPointList", "SearchChildrenTrashPointList", "CopySearchResult");
        var map = G<LevelMap>("LevelMap");
        // X joins x positions and ends with a semicolon, so one string covers all points, the
        // search result, the copied children, and the points GetAvailableMotorMissionPointList
        // keeps for arguments 50 and 15.
        string X(IEnumerable<Component> cs) => string.Join(" ", cs.Select(p => p.transform.position.x)) + ";";
        Assert.Equal("10 20 40 60;10 20 60;10 20 60;20 40;", X(map.motorMissionPointList) + X(map.searchResultList) + X(Kids("CopiedPoints"))
            + X(map.GetAvailableMotorMissionPointList(map.motorMissionPointList, map.transform, 50, 15)));
        Assert.Contains(map.GetRandomBarrierCarPrefab(false).GetComponent<RandomBarrierCar>(), map.barrierCarPrefabs);
    }

    [Fact]
    public void MaterialReplaceSearchesAndSwitches()
    {
        Game.Open("Level");
        var r = G<MaterialReplace>("MaterialReplace");
        string State() => Names(r.mapRendererList) + string.Concat(r.mapRendererList.Select(x => x.material.name)
            .Concat(r.mapPointLightList.Select(l => l.gameObject.activeSelf ? "+" : "-")));
        // The light list is emptied so the search refills it. The first pass finds two houses,
        // sets night materials and turns both lights off.
        r.mapPointLightList.Clear();
        Click("MaterialReplace", "SearchChildrenTargetType", "SearchChildrenPointLightTargetType", "ChangeToNight", "TogglePointLightOff");
        Assert.Equal("House0 House1Night0Night1--", State());
        // With parentKeyStr empty, the search also takes Road, and day materials and the lights
        // return.
        r.parentKeyStr = "";
        Click("MaterialReplace", "SearchChildrenTargetType", "SearchChildrenPointLightTargetType", "ChangeToDay", "TogglePointLightOn");
        Assert.Equal("House0 House1 RoadDay0Day1Material++", State());
    }

    [Fact]
    public void SelectScreenToolsOrderSizeSpellFill()
    {
        Game.Open("SceneSelect");
        // Moving Card-30 to z 90 puts it first under ChangeOrderByZ. Reset sizes the element to
        // 260 by 80, and the sorted sprites spell $12.5 with one sprite per character.
        Game.Do("wait 0.2", "move Card-30 0 0 90", "click LayoutElementAdjust Reset", "click ImageNumberFontData SortNumberSprite", "click SceneButton0 GoShop");
        Assert.Equal("Card-30 Card50 Card20 Card0", Names(Kids("ChangeOrderByZ")));
        var e = G<LayoutElement>("LayoutElementAdjust");
        Assert.Equal((260f, 80f), (e.preferredWidth, e.preferredHeight));
        Assert.Equal("dollar num_1 num_2 dot num_5", Names(G<ImageNumberFontData>("ImageNumberFontData").GetSourceSprite("$12.5")));
        // GetCashButtons follows sibling order, so Cash5 comes first. FillInfos fills by position,
        // giving Cash5 $ 0.99 and showing tempPriceText only on Cash2 to Cash4.
        GameObject.Find("Cash5").transform.SetSiblingIndex(0);
        Click("popShopInMenu(Clone)", "GetCashButtons", "FillInfos");
        var cash = G<Shop>("popShopInMenu(Clone)").cashButtons;
        Assert.Equal("Cash5 Cash0 Cash1 Cash2 Cash3 Cash4;$ 0.99;Cash2 Cash3 Cash4", Names(cash) + ";" + cash[0].priceText.text + ";" + Names(cash.Where(b => b.tempPriceText.gameObject.activeSelf)));
    }

    [Fact]
    public void TipCameraIKAndTreeEntries()
    {
        Game.Open("Loading");
        var tip = G<ChangeText>("Tip");
        // The expected tip wraps to index 0 after the last string.
        string next = tip.strs[(tip.nowIndex + 1) % tip.strs.Length];
        Game.Do("click Tip NextText");
        Assert.Equal(next, G<Text>("Tip").text);
        Game.Open("Garage");
        // ReadTargetCamera copies the camera position into targetPosition.
        Game.Do("wait 0.6", "move Camera 1 2 3", "click Bus0(Clone) ReadTargetCamera");
        Assert.Equal(new Vector3(1, 2, 3), G<ShowCarCameraInfo>("Bus0(Clone)").targetPosition);
        Game.Open("Cover");
        Game.Do("scene Level");
        var ik = G<SetIKPosition>("Police");
        (ik.target, ik.animator) = (null, null);
        Game.Do("click Police GetChildTarget");
        Assert.Equal((G<Transform>("RightHand"), G<Animator>("Police")), (ik.target, ik.animator));
        Assert.NotNull(GameObject.Find("Tree"));
        Game.Do("click Dontde DestroyTrees");
        Assert.Null(GameObject.Find("Tree"));
    }
}
