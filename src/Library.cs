/*
 * Reading at a bookcase. A click moves the player beside the bookcase and sets goLibrary. Update
 * then opens the library panel once, and every rate units of WorldTimer.intDate it applies
 * GameManager's library effect. The session ends when that effect reports an end, the player
 * becomes unwell, or the trigger is left.
 */
using UnityEngine;
using UnityEngine.UI;

///<summary>
///图书馆
///</summary>
public class Library:Interactive
{
    private bool goLibrary = false;
    private int lastTime = 0;
    private int nowTime = 0;
    //读书时间间隔
    private int rate = 60;


    //储存主角原来地点;
    private Vector3 playerPos;
    public int bookcaseID;

    public override void Update()
    {
        if(goLibrary)
        {
            nowTime = WorldTimer.intDate;
            // A lastTime of 0 marks a session that has not started; the first frame records the
            // time and wires the panel's end button to EndLibrary.
            if (lastTime == 0)
            {
                lastTime = nowTime;
                InteractionPanel._instance.initBookcaseID(bookcaseID);
                Debug.Log("bookcaseID: " + bookcaseID);
                InteractionPanel._instance.init(InteractionList.library);
                InteractionPanel._instance.EndButton.onClick.AddListener(EndLibrary);
            }
            if(nowTime-lastTime >= rate)
            {
                // Advancing by rate instead of jumping to nowTime keeps ticks on a fixed grid:
                // from 1000, a time of 1130 gives one tick now and another on the next frame.
                lastTime += rate; 
                GoLibrary();
            }
        }
    }

    public override void OnClick()
    {
        if(!goLibrary)
        {
            goLibrary = true;
            BubbleManager._instance.Close();
            Player._instance.changeAnimator(4);

            playerPos = playerGO.transform.position;
            //调整主角的位置;
            playerGO.transform.position = new Vector3(this.transform.position.x - 0.953f, -0.56f, playerGO.transform.position.z);
        }
    }

    void GoLibrary()
    {
        bool isNoOver = GameManager.Instance.EffectOfLibrary();
        if (isNoOver == false)
        {
            EndLibrary();
            InteractionPanel._instance.ExitPanel();
        }

        //如果玩家为不健康;
        if (GameManager.Instance.isOver==true)
        {
            EndLibrary();
            //关闭面板;
            InteractionPanel._instance.ExitPanel();
            PlayerOver();
        }
    }

    /// <summary>
    /// Restores the player's saved x and z but uses a fixed height of -1.0 instead of the stored y.
    /// </summary>
    void EndLibrary()
    {
        goLibrary = false;
        lastTime = 0;
        //调整主角的位置;
        playerGO.transform.position = new Vector3(playerPos.x, -1.0f, playerPos.z);
    }

    /// <summary>
    /// 图书馆图片触碰;
    /// </summary>
    public override void OnTriggerExit2D(Collider2D collider)
    {
        base.OnTriggerExit2D(collider);
        goLibrary = false;
        lastTime = 0;
    }
}
