/*
 * Stores a timestamp string under a PlayerPrefs key and reports how many whole seconds have passed
 * since then.
 */
using System;
using UnityEngine;

public class TimeCount : MonoBehaviour
{
    public static void OnTimeInit(string key)
    {

        //存储当前时间
        if (!PlayerPrefs.HasKey(key))
        {
            // Writes only when the key is absent, so an existing start time is kept; TimeSave
            // overwrites it.
            PlayerPrefs.SetString(key, DateTime.Now.ToString());
        }
    }

    public static (bool success, long time) OnTimeCount(string key, float value = 10F)
    {

        long nowTime;
        long locTime;

        nowTime = Convert.ToInt32(DateTime.Now.Subtract(DateTime.Parse("1970-1-1")).TotalSeconds);
        // A missing key defaults to now, giving 0 seconds elapsed and false. A time saved 25
        // seconds ago, checked with value 10, returns (true, 25).
        locTime = Convert.ToInt32(DateTime.Parse(PlayerPrefs.GetString(key, DateTime.Now.ToString())).Subtract(DateTime.Parse("1970-1-1")).TotalSeconds);
        long result = nowTime - locTime;

        if (result >= value)
        {
            return (true, result);
        }

        return (false, result);
    }

    public static void TimeSave(string key)
    {

        PlayerPrefs.SetString(key, DateTime.Now.ToString());
        PlayerPrefs.Save();
    }
}
