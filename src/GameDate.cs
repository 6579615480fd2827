/*
 * Plain data holders: GameDate keeps calendar and clock fields, and WorldTimerEvent pairs a start
 * time with the callback to run.
 */
using System;
using UnityEngine;

///<summary>
///游戏内日期
///</summary>
[SerializeField]
internal class GameDate
{
    public int year;
    public int month;
    public int day;
    public int hour;
    public int minute;
    public int second;
}

///<summary>
///世界时间事件
///</summary>
internal class WorldTimerEvent
{
    public double start_time;
    public Action time_event;

    public WorldTimerEvent(double start_t, Action call_back)
    {
        time_event = call_back;
        start_time = start_t;
    }
}
