/*
 * Keeps named TimerEvents and advances them by the time Update is fed. A world-speed event counts
 * game seconds (dt times WorldTimer.GameSpeed). An event fires each time its counter reaches its
 * interval, and a "one" event is removed once fired.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>
///计时事件管理
///</summary>
public class EventManager
{
    private Dictionary<string, TimerEvent> m_events = new Dictionary<string, TimerEvent>();

    public void AddEvent(string name, double delta_time, TimerEvent.TimerCallBack call_back, TimerCallType type, bool use_world_speed)
    {
        m_events[name] = new TimerEvent(delta_time, call_back, type, use_world_speed);
    }

    public void Update(float dt)
    {
        //复制名字，回调里可以增删事件
        foreach (string name in new List<string>(m_events.Keys))
        {
            TimerEvent ev = m_events[name];
            ev.time_counter += ev.is_world_speed ? dt * WorldTimer.GameSpeed : dt;
            while (ev.time_counter >= ev.delta_time)
            {
                ev.time_counter -= ev.delta_time;
                ev.time_event(ev);
                if (ev.event_type == TimerCallType.one)
                {
                    m_events.Remove(name);
                    break;
                }
            }
        }
    }
}
