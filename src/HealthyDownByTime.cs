/*
 * Registers one repeating timer event with interval time_Delta and ticks it with Time.deltaTime
 * each frame. Each firing passes Vitality and Spirit to GameManager and then has it set the
 * player's attitude.
 */
using UnityEngine;

/// <summary>
/// 在一局游戏中，体力和精气神会随着事件和时间的流逝而衰减，想让玩家有一种颓废的感觉
/// </summary>
public class HealthyDownByTime : MonoBehaviour {

    // 体力下降值的设定（通过编节器自己设定）
	[Header("要改变的体力值")]
	public float Vitality = 1.0f;
    // 精力下降值的设定（通过编节器自己设定）
	[Header("要改变的精力值")]
	public float Spirit;
    //时间间隔（30min）
    [Header("每次事件间隔时间")]
    public double time_Delta = 30*60;
    EventManager m_Event;
	void Start () {
        m_Event = new EventManager();

        Init();
	}
	
	// Update is called once per frame
	void Update () {
        // The event manager advances only when fed here, so a disabled component stops firing the
        // event.
        m_Event.Update(Time.deltaTime);
    }

    void Init()
    {
        Debug.Log("HealthyDownByTime "+"V:"+ Vitality+ " S:" + Spirit);
        //30min
        m_Event.AddEvent("HealthyDownByTime", time_Delta, (TimerEvent ev) =>
        {
           GameManager.Instance.UpdateVitality(Vitality);
           GameManager.Instance.UpdateSpirit(Spirit);
           GameManager.Instance.SetPlayerAttitude();
           
        }, TimerCallType.always, true);
    }
}
