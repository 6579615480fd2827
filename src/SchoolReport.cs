/*
 * Builds and shows a report card: each of four subject scores is a base of 75, plus 0.6 times the
 * player's study value for that subject, plus a random bonus whose lower bound grows with the
 * player's attributes. Each score is rounded and clamped to 0–150. Init must be called to compute
 * and display the scores. It activates the object, refreshes the player reference itself, then
 * hands the stored scores to ShowUI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SchoolReport : MonoBehaviour
{
    //语文分数显示Text
    public Text ChineseScoreText;
    //数学分数显示Text
    public Text MathScoreText;
    //英语分数显示Text
    public Text EnglishScoreText;
    //OtherSub分数显示Text
    public Text OtherScoreText;
    //总分数显示Text
    public Text CountScoreText;

    //主角Player
    private Player playerGo;
    //游戏管理器
    private GameManager Gm;
    //语文分数
    private float ChineseScore;
    //数学分数
    private float MathScore;
    //英语分数
    private float EnglishScore;
    //其他分数
    private float OtherSubScore;
    //总分数
    private float CountScore;

    //基准分
    private float benchmarkScore = 75f;
    //基准倍率系数
    private float benchmarkRate = 0.6f;

    private void Start()
    {
        playerGo = Player._instance;
        Gm = GameManager.Instance;
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        gameObject.SetActive(true);
        //获取Player成绩参照值
        Start();
        float Chinese = playerGo.floatChinese;
        float math = playerGo.floatMath;
        float Englisk = playerGo.floatEnglish;
        float OtherSub = playerGo.OtherSub;

        //求出当前各个属性强度
        float studyIntensity = playerGo.FloatIntelligence;
        float spiritIntensity = playerGo.FloatSpirit;
        float vitalityIntensity = playerGo.FloatVitality;
        float luckIntensity = playerGo.FloatLucky;

        // Each attribute becomes (value - 100) / 100, floored at -0.5, and the four are weighted
        // 3, 2, 1 and 1, then averaged by the division by 7. Example: intelligence 150 with the
        // others at 100 gives 0.5 * 3 = 1.5, so randomIn = 1.5 / 7 ≈ 0.21. All attributes at 0
        // give the floor, -0.5.
        float randomIn = ((studyIntensity - 100) / 100 > -0.5f ? (studyIntensity - 100) / 100 : -0.5f) * 3 +
            ((luckIntensity - 100) / 100 > -0.5f ? (luckIntensity - 100) / 100 : -0.5f) * 2 +
            ((spiritIntensity - 100) / 100 > -0.5f ? (spiritIntensity - 100) / 100 : -0.5f) +
            ((vitalityIntensity - 100) / 100 > -0.5f ? (vitalityIntensity - 100) / 100 : -0.5f);
        randomIn /= 7;

        //结算语文成绩
        ChineseScore = Mathf.Round(benchmarkScore + Chinese * benchmarkRate + UnityEngine.Random.Range(1 * randomIn, 6));
        if (ChineseScore > 150)
        {
            ChineseScore = 150;
        }
        else if (ChineseScore < 0)
        {
            ChineseScore = 0;
        }

        //结算数学成绩
        MathScore = Mathf.Round(benchmarkScore + math * benchmarkRate + UnityEngine.Random.Range(1 * randomIn, 6));
        if (MathScore > 150)
        {
            MathScore = 150;
        }
        else if (MathScore < 0)
        {
            MathScore = 0;
        }

        //结算英语成绩
        EnglishScore = Mathf.Round(benchmarkScore + Englisk * benchmarkRate + UnityEngine.Random.Range(1 * randomIn, 6));
        if (EnglishScore > 150)
        {
            EnglishScore = 150;
        }
        else if (EnglishScore < 0)
        {
            EnglishScore = 0;
        }

        //结算其他成绩
        OtherSubScore = Mathf.Round(benchmarkScore + OtherSub * benchmarkRate + UnityEngine.Random.Range(1 * randomIn, 6));
        if (OtherSubScore > 150)
        {
            OtherSubScore = 150;
        }
        else if (OtherSubScore < 0)
        {
            OtherSubScore = 0;
        }

        //求出总分
        CountScore = ChineseScore + MathScore + EnglishScore + OtherSubScore;

        ShowUI();
    }

    /// <summary>
    /// 显示数值
    /// </summary>
    private void ShowUI()
    {
        ChineseScoreText.text = ChineseScore + "分";
        MathScoreText.text = MathScore + "分";
        EnglishScoreText.text = EnglishScore + "分";
        OtherScoreText.text = OtherSubScore + "分";
        CountScoreText.text = CountScore + "分";
    }
}
