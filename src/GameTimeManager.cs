/*
 * Keeps a clock in step with the server. SetServerTime stores the server time together with the
 * realtime-since-startup at that moment, and Local_Time adds the seconds that have passed since
 * then.
 */
using System;
using UnityEngine;
using System.Timers;

public class GameTimeManager : MonoBehaviour
{
    private static GameTimeManager sInstance = null;
    public static GameTimeManager instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject obj = GameObject.Find("GameLogic");
                if (obj != null)
                {
                    sInstance = obj.GetComponent<GameTimeManager>();
                }
            }
            return sInstance;
        }
    }
    private DateTime ServerTime;

    private float offect_time = 0;

    public DateTime Local_Time
    {
        get
        {
            DateTime dt = ServerTime;
            // Example: a server time of 12:00:00 set at realtime 100 s reads as 12:01:00 at
            // realtime 160 s. Before any SetServerTime call, the clock counts up from DateTime's
            // default value.
            return dt.AddSeconds(Time.realtimeSinceStartup - offect_time);
        }
    }

    public void SetServerTime(string str, object class_type)
    {
        // This is an exact type check: only an object whose runtime type is Netbase itself may set
        // the time, so subclasses are rejected as well.
        if (class_type.GetType() != typeof(Netbase))
        {
            Debug.LogError("you can't change server time!!!!");
            return;
        }
        DateTime time = DateTime.Parse(str);
        ServerTime = time;
        offect_time = Time.realtimeSinceStartup;
    }

}
