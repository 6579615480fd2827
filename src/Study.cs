/*
 * A study desk: a click starts a session with the study animation. Then, once per rate units of
 * WorldTimer.intDate, Update picks a random subject and asks GameManager to raise it. The session
 * stops when that call reports an end, the player becomes unwell, or the trigger is left.
 */
using UnityEngine;
using UnityEngine.UI;

///<summary>
///学习桌
///</summary>
public class Study : Interactive
{
    //追踪玩家状态;
    private bool goStudy = false;
    private int lastTime = 0;
    private int nowTime = 0;

    //学习时间间隔;
    private int rate = 60;

    //要改变的学习值;
    [Header("学习科目：")]
    public SubjectsList studySub;

    //学习时，主角坐标;
    public Vector3 PlayerStudyPoint;

    public override void Update()
    {
        if (goStudy)
        {
            nowTime = WorldTimer.intDate;
            if(lastTime == 0)
            {
                lastTime = nowTime;
                InteractionPanel._instance.init(InteractionList.study);
                InteractionPanel._instance.EndButton.onClick.AddListener(EndStudy);
            }
            if(nowTime - lastTime >= rate)
            {
                lastTime += rate;
                // Integer Random.Range excludes 4, so one of subjects 0 to 3 is chosen,
                // overwriting whatever studySub was set in the inspector.
                int subjectChange = Random.Range(0, 4);
                studySub = (SubjectsList)subjectChange;
                GoStudy();
            }
        }
    }

    public override void OnClick()
    {

        //切换到学习动画;
        if (!goStudy)
        {
            goStudy = true;
            Player._instance.changeAnimator(2);
        }
    }

    /// <summary>
    /// The player is moved to the study point on every tick, so the first move happens one interval
    /// after the click.
    /// </summary>
    void GoStudy()
    {
        //调整主角的位置;
        playerGO.transform.position = PlayerStudyPoint;

        bool isNoOver = GameManager.Instance.ChangeSubjectAbility(studySub);
        if (isNoOver==false)
        {
            EndStudy();
            //关闭面板;
            InteractionPanel._instance.ExitPanel();
        }

        //如果玩家为不健康;
        if (GameManager.Instance.isOver == true)
        {
            EndStudy();
            //关闭面板;
            InteractionPanel._instance.ExitPanel();
            PlayerOver();
        }
    }

    /// <summary>
    /// 学习动画取消;
    /// </summary>
    public override void OnTriggerExit2D(Collider2D collider)
    {
        base.OnTriggerExit2D(collider);
        EndStudy();
    }

    /// <summary>
    /// 为特点服务，学习结束后将标志位归0;
    /// </summary>
    public void EndStudy()
    {
        // Clearing lastTime makes the next session open the panel again; the player's position is
        // left where the desk put it.
        goStudy = false;
        lastTime = 0;
    }
}
