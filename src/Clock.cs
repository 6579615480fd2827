/*
 * Splits the hour and minute into tens and units digits with / 10 and % 10 and writes each digit
 * to its own label, so 9:05 shows 0, 9, 0, 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour {

    //小时数 十位
    public Text hour01Text;
    //小时数 个位
    public Text hour02Text;
    //分钟数十位
    public Text minute01Text;
    //分钟数个位
    public Text minute02Text;

    /// <summary>
    /// 更新显示时间
    /// </summary>
    /// <param name="hourIndex">小时数</param>
    /// <param name="minuteIndex">分钟数</param>
    public void UpdateShow(int hourIndex, int minuteIndex)
    {
        //时针 十位
        int num_Hour01 = hourIndex / 10;
        //时针 个位
        int num_Hour02 = hourIndex % 10;
        //分针 十位
        int num_minute01 = minuteIndex / 10;
        //分针个位
        int num_minute02 = minuteIndex % 10;

        // An input of 100 or more puts a multi-digit number into a tens label.
        hour01Text.text = (num_Hour01 + string.Empty);
        hour02Text.text = (num_Hour02 + string.Empty);
        minute01Text.text = (num_minute01 + string.Empty);
        minute02Text.text = (num_minute02 + string.Empty);               
    }
}
