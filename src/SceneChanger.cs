/*
 * Re-skins level materials to match the user's current scene record. ReloadSceneData reads the
 * record for the user's nowScene and takes its itemSkin as the skin index. FreashScene then copies
 * texture and colour from the skin set at that index plus one into set 0. When no sets are
 * assigned, it instead loads each texture from Resources by the path stored in the record. Finally
 * it sets the intensity of the object named Directional light.
 */
using UnityEngine;
using GameDataEditor;

[System.Serializable]
public class SceneMaterials
{
    public Material road;
    public Material roadTwoSide;
    public Material ground;
    public Material[] cliffs;
    public Material[] trees;


    /// <summary>
    /// Changes the target material in place, copying both _MainTex and _Color; the target reference
    /// itself is not reassigned.
    /// </summary>
    public static void SetMainTexture(ref Material target, Material textureSourceMateril)
    {
        target.SetTexture("_MainTex", textureSourceMateril.GetTexture("_MainTex"));
        target.SetColor("_Color", textureSourceMateril.GetColor("_Color"));
    }


    public static void SetMainTexture(ref SceneMaterials target, SceneMaterials textureSourceMateril)
    {
        SetMainTexture(ref target.road, textureSourceMateril.road);
        SetMainTexture(ref target.roadTwoSide, textureSourceMateril.roadTwoSide);
        SetMainTexture(ref target.ground, textureSourceMateril.ground);

        // Stops at the shorter array, so 3 target cliffs and 2 source cliffs update only the first
        // two.
        for (int i = 0; i < target.cliffs.Length && i < textureSourceMateril.cliffs.Length; i++)
        {
            SetMainTexture(ref target.cliffs[i], textureSourceMateril.cliffs[i]);
        }

        for (int i = 0; i < target.trees.Length && i < textureSourceMateril.trees.Length; i++)
        {
            SetMainTexture(ref target.trees[i], textureSourceMateril.trees[i]);
        }
    }
}

public class SceneChanger : MonoBehaviour
{
    public Material road;
    public Material cliff;
    public Material two;
    public Material ground;
    public Material bottom;
    public GDESceneDataData data;
    /// <summary>
    /// Static, so the last skin index read is shared by all instances.
    /// </summary>
    public static int index = 0;
    public int targetIndex;

    public SceneMaterials[] usedmaterials;

    void Awake()
    {
        ReloadSceneData();
    }

    [ContextMenu("ReloadSceneData")]
    public void ReloadSceneData()
    {
        Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowScene, out data);

        index = data.itemSkin;

        targetIndex = index;
        FreashScene();
    }

    [ContextMenu("FreashScene")]
    public void FreashScene()
    {
        if (usedmaterials.Length > 0)
        {
            // Set 0 holds the materials in use, so skin 0 copies from set 1.
            SceneMaterials.SetMainTexture(ref usedmaterials[0], usedmaterials[targetIndex + 1]);
        }
        else
        {
            road.SetTexture("_MainTex", (Texture)Resources.Load(data.roadTexture));
            cliff.SetTexture("_MainTex", (Texture)Resources.Load(data.cliffTexture));
            two.SetTexture("_MainTex", (Texture)Resources.Load(data.twoTexture));
            ground.SetTexture("_MainTex", (Texture)Resources.Load(data.groundTexture));
            bottom.SetTexture("_MainTex", (Texture)Resources.Load(data.bottomTexture));
        }
        GameObject.Find("Directional light").GetComponent<Light>().intensity = data.light;
    }
}
