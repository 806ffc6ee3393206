/*
 * Switches a map between day and night looks. Context-menu searches collect mesh renderers and
 * point lights from root's hierarchy; ChangeToDay or ChangeToNight then swap each stored
 * renderer's shared materials through two parallel lists and switch the stored point lights on for
 * night and off for day. The searches must run first, since the switch works only on the stored
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialReplace : MonoBehaviour
{
    public Transform root;
    public string parentKeyStr;
    public List<Material> nightMaterialList = new List<Material>();
    public List<Material> dayMaterialList = new List<Material>();
    public List<MeshRenderer> mapRendererList = new List<MeshRenderer>();
    public List<Light> mapPointLightList = new List<Light>();
    void Start()
    {

    }

    void Update()
    {

    }
    [ContextMenu("SearchChildrenTargetType")]
    public void SearchChildrenTargetType()
    {
        if (root == null)
        {
            return;
        }
        mapRendererList.Clear();
        SearchChildrenTargetType(root, ref mapRendererList);
    }
    public void SearchChildrenTargetType(Transform target, ref List<MeshRenderer> resultList)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            Transform child = target.GetChild(i);
            MeshRenderer meshRenderer = child.gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                // A renderer counts when its direct parent's name contains parentKeyStr or the key
                // is empty; recursion continues into every child either way, so nested matches are
                // also found.
                if (target.name.Contains(parentKeyStr) || string.IsNullOrEmpty(parentKeyStr))
                {
                    resultList.Add(meshRenderer);
                }
            }
            SearchChildrenTargetType(child, ref resultList);
        }
    }

    [ContextMenu("SearchChildrenPointLightTargetType")]
    public void SearchChildrenPointLightTargetType()
    {
        if (root == null)
        {
            return;
        }
        mapPointLightList.Clear();
        SearchChildrenPointLightTargetType(root, ref mapPointLightList);
    }
    public void SearchChildrenPointLightTargetType(Transform target, ref List<Light> resultList)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            Transform child = target.GetChild(i);
            Light pointLight = child.gameObject.GetComponent<Light>();
            if (pointLight != null)
            {
                // Only point lights are gathered; other light types are skipped, but their
                // children are still searched.
                if (pointLight.type == LightType.Point)
                {
                    if (target.name.Contains(parentKeyStr) || string.IsNullOrEmpty(parentKeyStr))
                    {
                        resultList.Add(pointLight);
                    }
                }
            }
            SearchChildrenPointLightTargetType(child, ref resultList);
        }
    }

    [ContextMenu("ChangeToDay")]
    public void ChangeToDay()
    {
        ChangeTimeType(true);

    }
    [ContextMenu("ChangeToNight")]
    public void ChangeToNight()
    {
        ChangeTimeType(false);
    }

    private void ChangeTimeType(bool changeToDayTime)
    {
        for (int i = 0; i < mapRendererList.Count; i++)
        {
            if (mapRendererList[i] != null)
            {
                // The material array is edited locally and assigned back below; that assignment is
                // what updates the renderer.
                Material[] currentRendererMaterials = mapRendererList[i].sharedMaterials;

                if (changeToDayTime)
                {
                    ReplaceMateriArray(ref currentRendererMaterials, nightMaterialList, dayMaterialList);

                }
                else
                {
                    ReplaceMateriArray(ref currentRendererMaterials, dayMaterialList, nightMaterialList);
                }
                mapRendererList[i].sharedMaterials = currentRendererMaterials;
            }
        }

        TogglePointLights(!changeToDayTime);
    }

    [ContextMenu("TogglePointLightOn")]
    public void TogglePointLightOn()
    {
        TogglePointLights(true);
    }
    [ContextMenu("TogglePointLightOff")]
    public void TogglePointLightOff()
    {
        TogglePointLights(false);
    }
    public void TogglePointLights(bool isToggleOn)
    {
        for (int i = 0; i < mapPointLightList.Count; i++)
        {
            if (mapPointLightList[i] != null)
            {
                // Lights are switched by activating or deactivating their game objects, not the
                // Light component.
                mapPointLightList[i].gameObject.SetActive(isToggleOn);
            }
        }
    }

    public void ReplaceMateriArray(ref Material[] current, List<Material> old, List<Material> targetNew)
    {
        for (int i = 0; i < current.Length; i++)
        {
            if (old.Contains(current[i]))
            {
                // The lists pair by index: a material at index 2 in old becomes index 2 of
                // targetNew, so targetNew must be at least as long; materials absent from old stay
                // as they are.
                current[i] = targetNew[old.IndexOf(current[i])];
            }
        }
    }
}
