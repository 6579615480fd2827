/*
 * Drives one attribute bar: it keeps the current and maximum values, sets the Slider to their
 * ratio and writes a "current/max" label. On UpdateValue it pops a floating green or red
 * difference above the bar while pulsing the icon. InitSlider sets values without the popup;
 * ChangeValue adds a delta and goes through UpdateValue. AnimationEnd and InitTextUpdateNum form a
 * delayed hide that a newer update cancels through onAnim.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SliderManager : MonoBehaviour {

    //最大下标
    private float floatMaxIndex;
    //当前下标
    private float floatNormalIndex;
    //当前数值
    private float floatValue;

    //更新文字
    private Text textNum;
    //动态显示文字
    private Text textUpdateNum;
    //是否在动画时间中
    private bool onAnim;
    //图标
    private Image icon;

    private void Awake()
    {
        textNum = transform.Find("TextNum").GetComponent<Text>();
        textUpdateNum = transform.Find("UpdateNum").GetComponent<Text>();
        icon = transform.Find("Icon").GetComponent<Image>();
    }

	// Use this for initialization
	void Start ()
    {
        textUpdateNum.enabled = false;
	}

    public void UpdateValue(float normal, float max)
    {
        floatMaxIndex = max;
        //计算差值
        float offset = normal - floatNormalIndex;
        floatNormalIndex = normal;
        //数值缩放
        if (floatMaxIndex > 0)
        {
            // Both halves reduce to the previous ratio lying in 0..1. The popup is skipped only
            // when the last ratio fell outside that range, which InitSlider can leave because it
            // does not clamp.
            if (((offset >= 0 && floatValue >= 0 && floatValue <= 1) || (floatValue <= 1 && offset < 0 && floatValue >= 0)))
            {
                //刷新差值
                if (!textUpdateNum.enabled)
                {
                    textUpdateNum.enabled = true;
                    // The popup restarts from zero scale at its base position each time, so a new
                    // change replaces any popup still running.
                    textUpdateNum.transform.localScale = new Vector3(0, 0, 0);
                    textUpdateNum.transform.localPosition = new Vector3(-20, 0, 0);
                }
                else
                {
                    textUpdateNum.transform.localScale = new Vector3(0, 0, 0);
                    textUpdateNum.transform.localPosition = new Vector3(-20, 0, 0);
                }

                if (!onAnim)
                {
                    // Marking the animation as running lets a later update cancel the hide that
                    // AnimationEnd has scheduled.
                    onAnim = true;
                }

                if (offset >= 0)
                {
                    //基本属性增加
                    textUpdateNum.color = new Color32(30, 200, 20, 255);
                    textUpdateNum.text = "+" + offset;
                }
                else
                {
                    //基本属性减少
                    textUpdateNum.color = Color.red;
                    // A negative offset already carries its minus sign, so -20 prints as "-20".
                    textUpdateNum.text = string.Empty + offset;
                }

                //移动的速度
                float speed = 0.2f;
                //滑动数值动画
                Hashtable ht = new Hashtable();
                //移动到
                ht.Add("position", new Vector3(-20, 40f, 0f));
                //移动速度
                ht.Add("time", speed);
                //平滑动画
                ht.Add("easetype", iTween.EaseType.linear);
                //相对坐标
                ht.Add("islocal", true);
                //动画完毕后执行方法
                ht.Add("onComplete", "AnimationEnd");
                //到达后执行的方法位
                ht.Add("onCompleteTarget", gameObject);
                // The 0.2 s rise ends by calling AnimationEnd on this object, while the 0.3 s
                // growth to scale 1.5 runs alongside it.
                iTween.MoveTo(textUpdateNum.gameObject, ht);

                //数值变化缩放动画
                iTween.ScaleTo(textUpdateNum.gameObject, new Vector3(1.5f, 1.5f, 1), speed + 0.1f);
                IconTween();
            }

            // For example, 80 of 100 gives 0.8. The Slider gets the ratio before floatValue is
            // clamped and limits the value to its own range.
            floatValue = floatNormalIndex / floatMaxIndex;
            GetComponent<Slider>().value = floatValue;
            if (floatValue <= 0)
            {
                floatValue = 0;
            }
            else if (floatValue >= 1)
            {
                floatValue = 1;
            }
            UpdateTextNum(floatNormalIndex, floatMaxIndex);
        }
        else
        {
            //显示数值缩放
            floatValue = 0;
            GetComponent<Slider>().value = floatValue;
            UpdateTextNum(0, 0);
        }
    }

    /// <summary>
    /// 初始化滑动条
    /// </summary>
    /// <param name="maxIndex">最大下标</param>
    /// <param name="normalIndex">当前下标</param>
    public void InitSlider(float maxIndex, float normalIndex)
    {
        floatMaxIndex = maxIndex;
        floatNormalIndex = normalIndex;
        if (floatMaxIndex > 0)
        {
           floatValue = floatNormalIndex / floatMaxIndex;
            //显示进度缩放
            GetComponent<Slider>().value = floatValue;
            //显示数值
            UpdateTextNum(floatNormalIndex, floatMaxIndex);
        }
        else
        {
            //显示进度缩放
            floatValue = 0;
            GetComponent<Slider>().value = floatValue;
            //显示数值
            UpdateTextNum(floatNormalIndex, floatMaxIndex);
        }
    }

    //更新描述文本
    private void UpdateTextNum(float normalIndex,float maxIndex)
    {
        textNum.text = string.Empty + normalIndex + "/" + maxIndex;
    }

    //动画动作结束
    private void AnimationEnd()
    {
        if (onAnim)
        {
            onAnim = false;
            //隐藏动态下标
            Invoke("InitTextUpdateNum", 0.4f);
        }
    }

    //隐藏动态下标
    private void InitTextUpdateNum()
    {
        if (!onAnim)
        {
            textUpdateNum.enabled = false;
        }
    }
        

    //图标动画
    private void IconTween()
    {
            //初始化状态
            icon.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            iTween.ScaleTo(icon.gameObject, new Vector3(1f, 1f, 1f), 0.5f);  
    }

    /// <summary>
    /// 改变体力或精力数值
    /// </summary>
    public void ChangeValue(float offset)
    {
        float normal = this.floatNormalIndex + offset;

        // Only the upper bound is enforced here, so a large negative delta can take the value
        // below zero.
        if (normal > floatMaxIndex)
        {
            normal = floatMaxIndex;
        }
        UpdateValue(normal, floatMaxIndex);
    }

}
