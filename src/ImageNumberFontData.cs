/*
 * Maps the characters of a string to sprites from three inspector lists: dot, dollar and digit
 * sprites. Each character is looked up in its key string, and its position there picks the sprite
 * at the same index in the matching list, so each key string and its list must line up by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ImageNumberFontData : MonoBehaviour
{
    
    public bool refreshSpriteArray = true;

    public ImageNumberFontChar[] temp;

    public List<Sprite> numberSpriteArray;
    public Vector2 numberSpriteWidthAndHeight;

    public List<Sprite> dotSpriteArray;
    public Vector2 dotSpriteWidthAndHeight;

    public List<Sprite> dollarSpriteArray;
    public Vector2 dollarSpriteWidthAndHeight;

    public string numberSpriteString = "0123456789";
    public string dotSpriteString = ".";
    public string dollarSpriteString = "$";
    



    void Start () 
    {
	
	}

    /// <summary>
    /// Editor context-menu action that reorders the digit sprites by sprite name; GetSourceSprite
    /// indexes this order with numberSpriteString.
    /// </summary>
    [ContextMenu("SortNumberSprite")]
    public void SortNumberSprite()
    {
        numberSpriteArray.Sort((a, b) =>
        {
            return string.Compare(a.name, b.name);
        });
    }

    public Sprite GetSourceSprite(List<Sprite> array ,int targetCharIndex)
    {
        // An index that is negative or past the end returns null instead of throwing.
        if (targetCharIndex  >= 0 && targetCharIndex < array.Count)
        {
            return array[targetCharIndex];
        }
        return null;
    }

    public List<Sprite> GetSourceSprite(string targetStr)
    {
        List<Sprite> retList = new List<Sprite>();
        for (int i = 0; i < targetStr.Length; i++)
        {
            // Dot keys are tried first, then dollar, then digits; a character in none of them is
            // skipped, so with the default keys "1,5" yields only two sprites.
            int targetIndex = dotSpriteString.IndexOf(targetStr[i]);
            if (targetIndex != -1)
            {
                retList.Add(dotSpriteArray[targetIndex]);
                continue;
            }
            targetIndex = dollarSpriteString.IndexOf(targetStr[i]);
            if (targetIndex != -1)
            {
                retList.Add(dollarSpriteArray[targetIndex]);
                continue;
            }
            targetIndex = numberSpriteString.IndexOf(targetStr[i]);
            if (targetIndex != -1)
            {
                retList.Add(numberSpriteArray[targetIndex]);
            }
        }
        return retList;
    }
}
