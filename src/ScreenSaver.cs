/*
 * Shows a lock panel that pauses world time and counts down the days left. When the player
 * releases the background image, it either snaps back or slides away. Init must run to open the
 * panel. Sliding away ends in ClosePanel, which resumes world time at speed 20 and puts the image
 * back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScreenSaver : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Image screenSaverBG;

    public Text DataText;

    private bool isDown;

    //距离高考天数
    private int surplusDay;

    public void Init()
    {
        gameObject.SetActive(true);
        //时间暂停
        WorldTimer.GameSpeed = 0;
        //计算距离高考天数
        surplusDay = 50 - ((int)WorldTimer.GameSeconds - 9266400) / 86400;
        DataText.text = "距离高考还有" + surplusDay + "天";
    }

    #region 鼠标事件

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isDown)
        {
            isDown = false;
            // Below local y 400 the image returns to its resting y of 70; at 400 or above it
            // leaves the screen.
            if (screenSaverBG.transform.localPosition.y < 400)
            {
                //滑回
                Hashtable ht = new Hashtable();
                //移动到
                ht.Add("position", new Vector3(0, 70, 0));
                //移动速度
                ht.Add("time", 0.5f);
                //是否为相对坐标，false为绝对坐标
                ht.Add("islocal", true);
                iTween.MoveTo(screenSaverBG.gameObject, ht);
            }
            else
            {
                //滑出
                Hashtable ht = new Hashtable();
                //移动到
                ht.Add("position", new Vector3(0, 1000, 0));
                //移动速度
                ht.Add("time", 0.8f);
                //是否为相对坐标，false为绝对坐标
                ht.Add("islocal", true);
                //动画结束后执行方法名
                ht.Add("onComplete", "ClosePanel");
                //到达后执行的方法位
                ht.Add("onCompleteTarget", gameObject);

                iTween.MoveTo(screenSaverBG.gameObject, ht);
            }
        }
    }
    #endregion

    //关闭界面
    private void ClosePanel()
    {
        WorldTimer.GameSpeed = 20;
        //回归原位
        screenSaverBG.transform.localPosition = new Vector3(0, 70f, 0f);
        gameObject.SetActive(false);
    }
}
