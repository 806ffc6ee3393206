/*
 * True when the stored DailyBonusDate equals today's local date written as yyyy-MM-dd.
 */
using UnityEngine;

public class DailyBonusCtrl
{
    public static bool IsGot()
    {
        return PlayerPrefs.GetString("DailyBonusDate") == System.DateTime.Now.ToString("yyyy-MM-dd");
    }
}
