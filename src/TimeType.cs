/// <summary>
/// Three times of day with explicit values 0, 1 and 2.
/// </summary>
public enum TimeType
{
    sunrise = 0,
    sunset = 1,
    night = 2
}
