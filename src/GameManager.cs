/*
 * Defines TimerEvent, a record of a callback with its interval and counter, and GameManager, the
 * singleton that applies study, gym and library actions to the player. GameManager caches current
 * and maximum vitality and spirit: OnEnable pulls them from the Player component, the Update
 * methods change the cache and the UI, and SetPlayerAttitude pushes them back. Money and subject
 * scores are read and written on the Player directly. Each action spends resources in a fixed
 * order and stops at the first refusal. Gym and library visits also feed a skill-point counter
 * that draws a random trait.
 */
using UnityEngine;
using System;

/// <summary>
/// Bundles a callback with its interval and a counter that starts at zero; the type and the
/// world-speed flag are stored as given.
/// </summary>
public class TimerEvent
{
    //回调函数记得以后要释放啊 多么可怕的C++
    public delegate void TimerCallBack(TimerEvent ev);

    public double delta_time;  //委托的时间间隔
    public TimerCallBack time_event;  //委托函数
    public double time_counter; //用来记录的
    public TimerCallType event_type;
    public bool is_world_speed; //是否是全局时间流逝的控件
    public TimerEvent(double del_t, TimerCallBack call_back, TimerCallType type, bool use_world_speed)
    {
        this.delta_time = del_t;
        this.time_event = call_back;
        this.time_counter = 0;
        this.event_type = type;
        this.is_world_speed = use_world_speed;
    }
}

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public bool isOver;

    private float floatVitality; //体力值上限
    private float floatSpirit; //精力值上限

    /// <summary>
    /// -1 means the values are not loaded yet. UpdateVitality and UpdateSpirit refuse every change
    /// until GetPlayerAttitude replaces them.
    /// </summary>
    private float floatVitality_Normal = -1; //当前体力值
    private float floatSpirit_Normal = -1; //当前精力值

    public float ChineseLearningEfficiency = 1; //语文学习效率
    public float MathLearningEfficiency = 1; //数学学习效率
    public float EnglishLearningEfficiency = 1; //英语学习效率
    public float OtherSubLearningEfficiency = 1; //专业课学习效率

    /// <summary>
    /// Multipliers on the study costs below. With both at 1, one study costs 5 spirit and 10
    /// vitality.
    /// </summary>
    public float SubjectSpiritConsumptionDValue = 1; //学习课程后精力的变化
    public float SubjectVitalityConsumptionDValue = 1; //学习课程后体力的变化
    private float SubjectDValue = 1; //学习课程后成绩的变化
    private float SubjectSpiritDValue = -5; //学习课程后精力的变化
    private float SubjectVitalityDValue = -10; //学习课程后体力的变化
    /// <summary>
    /// Gym and library visits each add one skill point; reaching this many spends them on a random
    /// trait.
    /// </summary>
    public int skillPointsRequired = 60;

    private Player PlayerGo; //玩家GO

    private bool isCanInteract = true;

    private float SpiritDValue = -5; //健身后 精神变化
    private float VitalityDValue = -10; //健身后 体力变化
    private int MoneyDValue = -5; //健身后 金钱变化
    private float MaxVitalityDValue = 1; //健身后 体力变化
    public float MaxVitalityGrowthEfficiency = 1; //锻炼体质效率
    
    private float LibrarySpiritDValue = -10; //去图书馆后 精神变化
    private float LibraryVitalityDValue = -10; //去图书馆后 体力变化
    private int LibraryMoneyDValue = -10; //去图书馆后 金钱变化
    private float MaxLibraryVitalityDValue = 1; //去图书馆后 体力变化
    public float LibraryMaxVitalityGrowthEfficiency = 1; //锻炼体质效率

    /// <summary>
    /// Counts library visits; every second visit adds 5 to the player's FloatIntelligence.
    /// </summary>
    private int LibraryPoint = 0;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// An object named "Player" with a Player component must exist when this is enabled. OnEnable
    /// runs before Start, so the cache is filled before Start writes it back.
    /// </summary>
    void OnEnable()
    {
        PlayerGo = GameObject.Find("Player").GetComponent<Player>();
        this.GetPlayerAttitude();
    }

    void Start()
    {
        SetPlayerAttitude();
    }

    void Update()
    {
        PlayerOver();
    }

    /// <summary>
    /// Applies a nonzero change to current vitality and reports whether it happened. A change that
    /// would go below zero is refused and leaves the value alone, and a rise is capped at the
    /// maximum. Example with 30 of 100: -10 gives 20 and true, -40 gives false, and +80 gives 100.
    /// A zero change returns false without touching the UI.
    /// </summary>
    public bool UpdateVitality(float var)//改变体力值
    {
        if (var != 0 && floatVitality_Normal >= 0 && floatVitality >= 0)
        {
            if (floatVitality_Normal + var < 0) //体力值不能为负数
                return false;

            floatVitality_Normal += var;

            if (floatVitality_Normal <= 0)
                floatVitality_Normal = 0;

            if (floatVitality_Normal >= floatVitality)
                floatVitality_Normal = floatVitality;

            UIManager._instance.UpdateVitality(floatVitality_Normal, floatVitality);
            return true;
        }

        return false;
    }


    public bool UpdateSpirit(float var)//改变精力值
    {
        if (var != 0 && floatSpirit_Normal >= 0 && floatSpirit >= 0)
        {
            if (floatSpirit_Normal + var < 0) //精力值不能为负数
                return false;


            floatSpirit_Normal += var;

            if (floatSpirit_Normal <= 0)
                floatSpirit_Normal = 0;

            if (floatSpirit_Normal >= floatSpirit)
                floatSpirit_Normal = floatSpirit;

            UIManager._instance.UpdateSpirit(floatSpirit_Normal, floatSpirit);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Changes the maximum, clamped at 0, and pulls current vitality down if it now exceeds the
    /// maximum. It then syncs both values to the Player and redraws the slider. Example: max 100
    /// and current 100 with var -10 give max 90 and current 90.
    /// </summary>
    public void UpdateMaxVitality(float var)
    {
        float result = floatVitality + var;

        if (result <= 0)
            result = 0;

        floatVitality = result;

        if (floatVitality <= floatVitality_Normal)
        {
            floatVitality_Normal = floatVitality;
        }

        this.SetPlayerAttitude();

        UIManager._instance.InitVitalitySlider(floatVitality, floatVitality_Normal);
    }

    public void UpdateMaxSpirit(float var)
    {
        float result = floatSpirit + var;

        if (result <= 0)
            result = 0;

        floatSpirit = result;



        if (floatSpirit <= floatSpirit_Normal)
        {
            floatSpirit_Normal = floatSpirit;
        }

        this.SetPlayerAttitude();

        UIManager._instance.InitSpiritSlider(floatSpirit, floatSpirit_Normal);


    }



    /// <summary>一些UI经常需要需要玩家状态数值，所以玩家机器狗存储了这些状态数据。
    /// 下列方法就是获取、设置玩家状态，用来更新到/返回玩家自身狗
    /// </summary>
    public void GetPlayerAttitude() //得到玩家身体素质
    {
        //体力值
        floatVitality = PlayerGo.VitalityMax;
        floatVitality_Normal = PlayerGo.FloatVitality;

        //精力值
        floatSpirit = PlayerGo.SpiritMax;
        floatSpirit_Normal = PlayerGo.FloatSpirit;

    }

    /// <summary>
    /// Pushes the cached values to the Player. UpdateMaxVitality and UpdateMaxSpirit call it, while
    /// UpdateVitality and UpdateSpirit change only the cache and the UI.
    /// </summary>
    public void SetPlayerAttitude() //设置玩家身体素质
    {
        //体力值
        PlayerGo.VitalityMax = floatVitality;
        PlayerGo.FloatVitality = floatVitality_Normal;

        //精力值
        PlayerGo.SpiritMax = floatSpirit;
        PlayerGo.FloatSpirit = floatSpirit_Normal;
    }

    /// <summary>
    /// Refuses a change that would leave money negative; otherwise writes the new amount to the
    /// Player and the UI. Example: 8 money with -10 returns false and keeps 8.
    /// </summary>
    public bool UpdateMoney(int var)//改变金钱
    {
        int result = PlayerGo.IntMoney + var;
        if (result >= 0)
        {
            PlayerGo.IntMoney = result;
            UIManager._instance.UpdateMoneyText(result);
            return true;

        }
        return false;
    }

    public int GetMoneyNum()
    {
        return (PlayerGo.IntMoney);
    }

    /// <summary>
    /// 读教科书的接口
    /// </summary>
    public bool ChangeSubjectAbility(SubjectsList sub)
    {
        // The first call that finds spirit or vitality at 20 or below shows a rest message, sets
        // the latch and returns false without spending anything. While latched, calls show the
        // fatigue message and carry on, and the latch clears as soon as either value is above 20.
        // Costs are taken from spirit and then vitality, and only when both can be paid, so a
        // refusal spends nothing. The subject score then rises by
        // SubjectDValue times that subject's efficiency, floored at 0.
        if (!isCanInteract)
        {
            UIManager._instance.UpdateFeedbackWords("疲惫状态中，注意休息！");
        }
        if (floatSpirit_Normal <= 20 || floatVitality_Normal <= 20)
        {
            if (isCanInteract)
            {
                UIManager._instance.UpdateFeedbackWords("身体才是本钱，休息一下！");
                isCanInteract = false;
                return isCanInteract;
            }
        }
        if (floatSpirit_Normal > 20 || floatVitality_Normal > 20)
        {
            isCanInteract = true;
        }
        //消耗精神/体力
        if (floatSpirit_Normal + SubjectSpiritDValue * SubjectSpiritConsumptionDValue < 0
            || floatVitality_Normal + SubjectVitalityDValue * SubjectVitalityConsumptionDValue < 0)
            return false;

        if (!UpdateSpirit(SubjectSpiritDValue * SubjectSpiritConsumptionDValue))
            return false;

        if (!UpdateVitality(SubjectVitalityDValue * SubjectVitalityConsumptionDValue))
            return false;

        //调整该科目成绩
        float src = 0;
        float res = 0;

        switch (sub)
        {
            case SubjectsList.Chinese:
                src = PlayerGo.floatChinese;
                // Example: a score of 10 with efficiency 1.5 becomes 11.5.
                res = src + SubjectDValue * ChineseLearningEfficiency;
                if (res < 0)
                    res = 0;
                PlayerGo.floatChinese = res;
                break;
            case SubjectsList.Math:
                src = PlayerGo.floatMath;
                res = src + SubjectDValue * MathLearningEfficiency;
                if (res < 0)
                    res = 0;
                PlayerGo.floatMath = res;
                break;
            case SubjectsList.English:
                src = PlayerGo.floatEnglish;
                res = src + SubjectDValue * EnglishLearningEfficiency;
                if (res < 0)
                    res = 0;
                PlayerGo.floatEnglish = res;
                break;
            case SubjectsList.OtherSub:
                src = PlayerGo.OtherSub;
                res = src + SubjectDValue * OtherSubLearningEfficiency;
                if (res < 0)
                    res = 0;
                PlayerGo.OtherSub = res;
                break;
            default:
                break;
        }
        return true;
    }

    /// <summary>
    /// Shares the fatigue check with ChangeSubjectAbility but clears the latch whenever a call gets
    /// past it. It spends 5 money, 5 spirit and 10 vitality, or returns false and spends nothing
    /// when any of them can't be paid. It then raises maximum vitality by MaxVitalityDValue times
    /// the growth efficiency.
    /// </summary>
    public bool EffectOfGym()
    {
        if (!isCanInteract)
        {
            UIManager._instance.UpdateFeedbackWords("疲惫状态中，注意休息！");
        }
        if (floatSpirit_Normal <= 20 || floatVitality_Normal <= 20)
        {
            if (isCanInteract)
            {
                UIManager._instance.UpdateFeedbackWords("身体才是本钱，休息一下！");
                isCanInteract = false;
                return isCanInteract;
            }
        }
        isCanInteract = true;
        //消耗货币
        if (GetMoneyNum() + MoneyDValue < 0 || floatSpirit_Normal + SpiritDValue < 0 || floatVitality_Normal + VitalityDValue < 0)
            return false;
        if (!UpdateMoney(MoneyDValue))
            return false;

        //降低精力
        if (!UpdateSpirit(SpiritDValue))
            return false;

        //降低体力
        if (!UpdateVitality(VitalityDValue))
            return false;

        //增加体力上限
        UpdateMaxVitality(MaxVitalityDValue * MaxVitalityGrowthEfficiency);

        // Example with skillPointsRequired at 60: the 60th point draws a trait and brings the
        // counter back to 0, keeping any excess.
        PlayerGo.intSkillPoints++;
        if(PlayerGo.intSkillPoints >= skillPointsRequired)
        {
            PlayerGo.intSkillPoints -= skillPointsRequired;
            GetAttributeByRandom();
        }
        return true;
    }

    /// <summary>
    /// Same flow as EffectOfGym, with library costs of 10 money, 10 spirit and 10 vitality.
    /// </summary>
    public bool EffectOfLibrary()
    {
        if (!isCanInteract)
        {
            UIManager._instance.UpdateFeedbackWords("疲惫状态中，注意休息！");
        }
        if (floatSpirit_Normal <= 20 || floatVitality_Normal <= 20)
        {
            if (isCanInteract)
            {
                UIManager._instance.UpdateFeedbackWords("身体才是本钱，休息一下！");
                isCanInteract = false;
                return isCanInteract;
            }
        }
        isCanInteract = true;
        //消耗货币
        if (GetMoneyNum() + LibraryMoneyDValue < 0 || floatSpirit_Normal + LibrarySpiritDValue < 0 || floatVitality_Normal + LibraryVitalityDValue < 0)
            return false;
        if (!UpdateMoney(LibraryMoneyDValue))
            return false;

        //降低精力
        if (!UpdateSpirit(LibrarySpiritDValue))
            return false;

        //降低体力
        if (!UpdateVitality(LibraryVitalityDValue))
            return false;

        //增加体力上限
        UpdateMaxVitality(MaxLibraryVitalityDValue * LibraryMaxVitalityGrowthEfficiency);

        LibraryPoint++;
        if(LibraryPoint >= 2)
        {
            LibraryPoint -= 2;
            Player._instance.FloatIntelligence += 5;
        }

        PlayerGo.intSkillPoints++;
        if (PlayerGo.intSkillPoints >= skillPointsRequired)
        {
            PlayerGo.intSkillPoints -= skillPointsRequired;
            GetAttributeByRandom();
        }
        return true;
    }

    /// <summary>
    /// Runs only while some trait is unowned. It draws an id from 2001 to 2015, because the integer
    /// Random.Range excludes its upper bound, and grants that trait. If the id is already owned, it
    /// draws again by recursion, so it relies on the unowned traits having ids in that range.
    /// </summary>
    void GetAttributeByRandom()
    {
        if(AttributeInfo._instance.AttributeCount > AttributeInfo._instance.AttributeIsHaveCount)//还有才判断
        {
            int id = UnityEngine.Random.Range(2001, 2016);
            if(!AttributeInfo._instance.DemandAttributeIsHaveOrNotById(id))//玩家还没有该id对应的属性
            {
                AttributeInfo._instance.GetAttributeById(id);
                UIManager._instance.UpdateFeedbackWords("获得状态“" + AttributeInfo._instance.getAttributeObjectById(id).name + "”");
            }
            else//已经存在了
            {
                GetAttributeByRandom();//递归 直至拿到新的属性
            }
        }
    }

    /// <summary>
    /// Recomputed every frame from Update: the game counts as over while either current value is 0
    /// or less.
    /// </summary>
    void PlayerOver()
    {
        if (floatSpirit_Normal <= 0 || floatVitality_Normal <= 0)//exception trigger
        {
            isOver = true;
        }
        else
        {
            isOver = false;
        }
    }
    /// <summary>
    /// Refills both current values to their maximums and redraws the bars. The Player component
    /// receives the new values when SetPlayerAttitude next runs.
    /// </summary>
    public void RecoverHealth()
    {
        floatSpirit_Normal = floatSpirit;
        UIManager._instance.UpdateSpirit(floatSpirit_Normal, floatSpirit);
        floatVitality_Normal = floatVitality;
        UIManager._instance.UpdateVitality(floatVitality_Normal, floatVitality);
    }
}
