using UnityEngine;

/// <summary>
/// 游戏时钟。GameSeconds counts game seconds from 1 January at 0 s in 365-day years; Awake loads
/// it from PlayerPrefs "Date" and Update advances it by GameSpeed game seconds a real second.
/// Example: 9266400 s is 18 April 06:00:00.
/// </summary>
public class WorldTimer : MonoBehaviour
{
    public static WorldTimer Instance;

    public static float GameSpeed; //每现实秒流逝的游戏秒数，0为暂停
    public static double GameSeconds; //游戏总秒数
    public static int intDate; //(int)GameSeconds
    internal static GameDate WorldDate = new GameDate(); //当前日期

    public float PublicGameSpeed = 20; //正常速度
    public TimeType timeType;

    private static readonly int[] monthDays = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

    void Awake()
    {
        Instance = this;
        GameSeconds = PlayerPrefs.GetInt("Date");
        GameSpeed = PublicGameSpeed;
        UpdateDate();
    }

    void Update()
    {
        GameSeconds += Time.deltaTime * GameSpeed;
        UpdateDate();
    }

    //由GameSeconds算出日期和时段
    void UpdateDate()
    {
        intDate = (int)GameSeconds;
        int days = intDate / 86400;
        int seconds = intDate % 86400;

        WorldDate.year = days / 365;
        days %= 365;
        WorldDate.month = 1;
        while (days >= monthDays[WorldDate.month - 1])
        {
            days -= monthDays[WorldDate.month - 1];
            WorldDate.month++;
        }
        WorldDate.day = days + 1;
        WorldDate.hour = seconds / 3600;
        WorldDate.minute = seconds % 3600 / 60;
        WorldDate.second = seconds % 60;

        //6-16白天，17-18黄昏，其余夜晚
        if (WorldDate.hour >= 6 && WorldDate.hour <= 16)
            timeType = TimeType.sunrise;
        else if (WorldDate.hour >= 17 && WorldDate.hour <= 18)
            timeType = TimeType.sunset;
        else
            timeType = TimeType.night;
    }
}
