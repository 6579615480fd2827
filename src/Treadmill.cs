/*
 * An exercise machine that works like the study desk. A click closes the bubble and starts the gym
 * animation. Then, every rate units of WorldTimer.intDate, GameManager applies the gym effect, and
 * the session ends when it reports an end or the player becomes unwell.
 */
using UnityEngine;
using UnityEngine.UI;

///<summary>
///健身器
///</summary>
public class Treadmill : Interactive
{
    //追踪玩家状态;
    private bool goGym = false;
    private int lastTime = 0;
    private int nowTime = 0;

    //健身时间间隔
    private int rate = 60;

    //健身时，主角坐标
    public Vector3 PlayerStudyPoint;

    public override void Update()
    {
        if (goGym)
        {
            nowTime = WorldTimer.intDate;
            if (lastTime == 0)
            {
                lastTime = nowTime;
                InteractionPanel._instance.init(InteractionList.Gym);
                InteractionPanel._instance.EndButton.onClick.AddListener(EndGym);
            }
            // lastTime moves by exactly rate, so a large jump in intDate yields one tick per frame
            // until it catches up.
            if (nowTime - lastTime >= rate)
            {
                lastTime += rate;
                GoGym();
            }
        }
    }

    public override void OnClick()
    {
        if (!goGym)
        {
            goGym = true;
            BubbleManager._instance.Close();
            Player._instance.changeAnimator(3);
        }
    }

    void GoGym()
    {
        bool isNoOver = GameManager.Instance.EffectOfGym();
        if (isNoOver == false)
        {
            EndGym();
            InteractionPanel._instance.ExitPanel();
        }

        //如果玩家为不健康;
        if (GameManager.Instance.isOver == true)
        {
            EndGym();
            InteractionPanel._instance.ExitPanel();
            //关闭面板;
            PlayerOver();
        }
    }

    /// <summary>
    /// 健身动画取消;
    /// </summary>
    public override void OnTriggerExit2D(Collider2D collider)
    {
        // Leaving the machine's trigger ends the session, but the panel is not closed here.
        base.OnTriggerExit2D(collider);
        EndGym();
    }

    /// <summary>
    /// 为特点服务，学习结束后将标志位归0;
    /// </summary>
    public void EndGym()
    {
        goGym = false;
        lastTime = 0;
    }
}
