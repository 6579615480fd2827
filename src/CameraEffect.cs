/*
 * Fits the attached camera's viewport to a 1280x720 design once at start, with bars top and bottom
 * or at the sides to keep that aspect ratio. Each frame it also checks whether the world day has
 * changed, so the rain effect follows the day's weather at most once per day.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraEffect : MonoBehaviour
{
    public static CameraEffect Instance;
    public GameObject m_rain_effect;
    /// <summary>
    /// Last day handled by Weather; it starts at 0, so the first frame whose day differs runs the
    /// check.
    /// </summary>
    private int m_day;
    private WeatherType m_weatherType;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    void Start()
    {
        FitCamera(GetComponent<Camera>());
    }

    // Update is called once per frame
    void Update()
    {
        Weather();
    }

    public void Weather()
    {
        var day = WorldTimer.WorldDate.day;
        if (m_day != day)
        {
            m_day = day;
            //更新天气
            m_weatherType = GameWeather.Instance.m_weather;
            //雨天开启雨的效果，否则关闭
            m_rain_effect.SetActive(m_weatherType==WeatherType.Rain);
        }
    }

    /// <summary>
    /// 适配摄像机
    /// </summary>
    /// <param name="camera"></param>
    public void FitCamera(Camera camera)
    {   
        //1.设计分辨率
        float width = 1280;
        float height = 720;
        //2.计算设计分辨率的宽高比
        float a = height / width;  //0.5625
        //3.计算实际分辨率的宽高比
        float current = (float)Screen.height / Screen.width; //0.75
        //4.计算出视口的高度
        float viewHeight = height / (width / Screen.width * Screen.height);
        //5.计算出视口的宽度
        float viewWidth = width / (height / Screen.height * Screen.width);
        //6.进行判断
        if (a <= current)   //宽度不够，那么以宽度为主
        {
            // Example: a 1024x768 screen gives current 0.75 ≥ 0.5625 and viewHeight 720 / 960 =
            // 0.75, so the picture spans y 0.125 to 0.875.
            camera.rect = new Rect(0, (1 - viewHeight) / 2, 1, viewHeight);
        }
        else
        {
            //宽高比加上去对Rect进行修改
            camera.rect = new Rect((1 - viewWidth) / 2, 0, viewWidth, 1);
        }
    }
}
