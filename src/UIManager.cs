/*
 * Acts as the main HUD hub. Awake registers the singleton and finds the bars, money text, calendar
 * and clock under fixed child paths. Start reads the player, fills the bars and money and opens
 * the lock screen. Every frame it redraws date and time from WorldTimer and counts down a
 * two-second feedback message. Other code reports stamina, energy and money changes through it,
 * and the cached values feed the string getters.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI管理器
/// </summary>
public class UIManager : MonoBehaviour
{
    //主UI管理类
    public static UIManager _instance;
    private GameObject timeText;
    //主角Player
    private Player PlayerGO;

    //体力
    private float floatVitality;
    //精力
    private float floatSpirit;
    //当前体力
    private float floatVitality_Normal;
    //当前精力
    private float floatSpirit_Normal;

    //体力滑动条
    private Slider VitalitySlider;
    //精力滑动条
    private Slider SpiritSlider;
    //金钱描述文字
    private TextManager MoneyText;
    //日历文字
    private Calendar calender;
    //时钟文字
    private Clock clock;
    //反馈玩家文字的UI
    public Text feedbackWords;

    public SchoolReport schoolReport;

    public ScreenSaver screenSaver;   

    //是否在显示倒计时
    private bool isShow = false;
    //计时器
    private float timer = 0;
    //显示的时间
    private float showTime = 2f;

    /// <summary>
    /// 初始化UI管理器
    /// </summary>
    private void Awake()
    {
        _instance = this;
        // These child paths must exist under this object, or GetComponent is called on a null Find
        // result and Awake throws.
        VitalitySlider = transform.Find("Panel_Top/Slider_Vitality").GetComponent<Slider>();
        SpiritSlider = transform.Find("Panel_Top/Slider_Spirit").GetComponent<Slider>();
        MoneyText = transform.Find("Panel_Top/Text_Money").GetComponent<TextManager>();
        calender = transform.Find("Panel_Top/Panel_Time/Calendar").GetComponent<Calendar>();
        clock = transform.Find("Panel_Top/Panel_Time/Clock").GetComponent<Clock>();
        feedbackWords = transform.Find("Text_FeedbackWords").GetComponent<Text>();

    }

    // Use this for initialization
    void Start()
    {
        PlayerGO = GameObject.Find("Player").GetComponent<Player>();
        InitPlayerAttitude();
        // Opening the lock screen here sets WorldTimer.GameSpeed to 0, so game time stays paused
        // until that panel is slid away.
        screenSaver.Init();
    }

    // Update is called once per frame
    void Update()
    {
        ShowTime();

        //显示倒计时
        if (isShow)
        {
            //倒计时完成则关闭显示
            if (timer >= showTime)
            {
                // Subtracting keeps the overshoot past two seconds, though UpdateFeedbackWords
                // resets the timer to 0 anyway. Example: at 2.01 s the message hides and timer
                // becomes 0.01.
                timer -= showTime;
                isShow = false;
                feedbackWords.gameObject.SetActive(false);
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
    }

    //=======================

    /// <summary>
    /// 更新体力刻度数值
    /// </summary>
    /// <param name="normal">当前下标</param>
    /// <param name="max">最大下标</param>
    public void UpdateVitality(float normal, float max)
    {
        // The cached maximum and current values are what GetVitalityStr returns later.
        floatVitality = max;
        floatVitality_Normal = normal;
        VitalitySlider.GetComponent<SliderManager>().UpdateValue(normal, max);
    }

    /// <summary>
    /// 更新精力刻度数值
    /// </summary>
    /// <param name="normal">当前下标</param>
    /// <param name="max">最大下标</param>
    public void UpdateSpirit(float normal, float max)
    {
        floatSpirit = max;
        floatSpirit_Normal = normal;
        SpiritSlider.GetComponent<SliderManager>().UpdateValue(normal, max);
    }

    /// <summary>
    /// 初始化体力刻度
    /// </summary>
    public void InitVitalitySlider(float maxIndex, float normalIndex)
    {
        VitalitySlider.GetComponent<SliderManager>().InitSlider(maxIndex, normalIndex);
    }
    /// <summary>
    /// 初始化精力刻度
    /// </summary>
    public void InitSpiritSlider(float maxIndex, float normalIndex)
    {
        SpiritSlider.GetComponent<SliderManager>().InitSlider(maxIndex, normalIndex);
    }

    /// <summary>
    /// 更新金钱数
    /// </summary>
    /// <param name="MoneyNum">金钱值</param>
    public void UpdateMoneyText(int MoneyNum)
    {
        // Negative amounts are ignored, so the label keeps its previous value.
        if (MoneyNum >= 0)
        {
            MoneyText.UpdateText("$ " + MoneyNum);
        }
    }

    /// <summary>
    /// 初始化Player属性
    /// </summary>
    public void InitPlayerAttitude()
    {
        floatVitality = PlayerGO.FloatVitality;
        // Current values start equal to the maximums, so both bars begin full; vitality 100 shows
        // 100/100.
        floatVitality_Normal = floatVitality;
        floatSpirit = PlayerGO.FloatSpirit;
        floatSpirit_Normal = floatSpirit;

        InitVitalitySlider(floatVitality, floatVitality_Normal);
        InitSpiritSlider(floatSpirit, floatSpirit_Normal);
        UpdateMoneyText(PlayerGO.IntMoney);
    }

    //=========时间==========

    //显示时间
    private void ShowTime()
    {
        calender.UpdateShow(WorldTimer.WorldDate.month, WorldTimer.WorldDate.day);
        clock.UpdateShow(WorldTimer.WorldDate.hour, WorldTimer.WorldDate.minute);
    }

    //获得体力精力字符串
    public string GetVitalityStr()
    {
        // Both parts come from the last UpdateVitality or InitPlayerAttitude call, for example
        // "80/100".
        return floatVitality_Normal + "/" + floatVitality;
    }

    public string GetSpiritStr()
    {
        return floatSpirit_Normal + "/" + floatSpirit;
    }

    #region 反馈玩家文字显示

    /// <summary>
    /// 更新反馈玩家文字显示
    /// </summary>
    /// <param name="str">打印内容</param>
    public void UpdateFeedbackWords(string str)
    {
        feedbackWords.gameObject.SetActive(true);
        feedbackWords.text = str;
        // Resetting the timer restarts the full two seconds even if a message is already showing.
        timer = 0;
        isShow = true;
    }
    #endregion
}
