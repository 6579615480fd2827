/*
 * Rolls a new weather value once per in-game day and exposes it along with a display name. Init
 * builds a cumulative chance table, and Update samples that table whenever
 * WorldTimer.WorldDate.day differs from the day last seen. Start calls Init before the first
 * Update, so the table always exists before any roll.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 天气管理
/// </summary>
public class GameWeather : MonoBehaviour {
    #region - - 常量初始化 - -
    public static GameWeather Instance;
    // 天气
    public WeatherType m_weather;

    // 天气概率表
    private int[] m_weather_chance;

    // 日历 上一次判断对象
    private int m_day;

    // 天气名称
    private string[] m_weather_name;

    #endregion
    public WeatherType GetWeather () {
        return m_weather;
    }
    public string GetCurWeatherName () {
        return m_weather_name[(int) m_weather];
    }
    private void Awake () {
        if (Instance == null) {
            Instance = this;
        }
    }
    void Start () {
        Init ();
    }

    // Update is called once per frame
    void Update () {
        int day = WorldTimer.WorldDate.day;
        if (m_day != day) {
            m_day = day;
            // Integer Random.Range excludes its maximum, so the roll is 0..69: 0..39 gives index
            // 0, 40..49 index 1, and 50..69 index 2, a weighting of 40:10:20.
            int roll = UnityEngine.Random.Range (0, m_weather_chance[m_weather_chance.Length - 1]);
            for (int i = 0; i < m_weather_chance.Length; ++i) {
                if (roll < m_weather_chance[i]) {
                    m_weather = (WeatherType) i;
                    break;
                }
            }
            UnityEngine.Debug.Log (roll);
        }
    }

    public void Init () {
        int count = Enum.GetNames (typeof (WeatherType)).GetLength (0);
        m_weather_chance = new int[count];

        // 初始化天气概率
        m_weather_chance[0] = 40;
        m_weather_chance[1] = 10;
        m_weather_chance[2] = 20;

        m_weather_name = new string[count];
        m_weather_name[0] = "Fine";
        m_weather_name[1] = "Rain";
        m_weather_name[2] = "Cloudy";
        // 累加概率
        for (int i = m_weather_chance.Length, j = 1; j < i; ++j) {
            m_weather_chance[j] += m_weather_chance[j - 1];
        }

        // 默认玩家一开始晴天
        m_weather = WeatherType.Fine;
        // 记录当前日期
        m_day = WorldTimer.WorldDate.day;
    }

}
