/// <summary>
/// 天气类型
/// </summary>
public enum WeatherType
{
    /// <summary>
    /// Fine is 0, so it is the default weather value.
    /// </summary>
    Fine = 0,
    Rain = 1,
    Cloudy = 2,
}
