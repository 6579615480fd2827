/*
 * Writes month, day and weekday labels from a month number and a day number. The month name comes
 * from a fixed table, and the weekday is derived from the day number alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Calendar : MonoBehaviour {

    //周
    public Text week;
    //日
    public Text day;
    //月
    public Text month;

    /// <summary>
    /// 更新显示时间
    /// </summary>
    /// <param name="mouthIndex">月份</param>
    /// <param name="dayIndex">天</param>
    public void UpdateShow(int mouthIndex, int dayIndex)
    {
        //月份
        string mouthStr = string.Empty;
        // Months outside 1..12 match no case and leave the month label empty.
        switch (mouthIndex)
        {
            case 1:
                mouthStr = "一月";
                break;
            case 2:
                mouthStr = "二月";
                break;
            case 3:
                mouthStr = "三月";
                break;
            case 4:
                mouthStr = "四月";
                break;
            case 5:
                mouthStr = "五月";
                break;
            case 6:
                mouthStr = "六月";
                break;
            case 7:
                mouthStr = "七月";
                break;
            case 8:
                mouthStr = "八月";
                break;
            case 9:
                mouthStr = "九月";
                break;
            case 10:
                mouthStr = "十月";
                break;
            case 11:
                mouthStr = "十一月";
                break;
            case 12:
                mouthStr = "十二月";
                break;
        }
        //天
        string dayStr = dayIndex + string.Empty;
        //星期几
        string weekStr = string.Empty;
        // The weekday ignores the month: day 1 gives 星期一, day 7 gives remainder 0 and 星期天, and day
        // 8 starts again at 星期一. A negative day leaves a negative remainder that matches no case,
        // so the label empties and its color stays as it was.
        switch (dayIndex % 7)
        {
            case 1:
                weekStr = "星期一";
                // Monday to Friday are colored red and the weekend green.
                week.color = Color.red;
                break;
            case 2:
                weekStr = "星期二";
                week.color = Color.red;
                break;
            case 3:
                weekStr = "星期三";
                week.color = Color.red;
                break;
            case 4:
                weekStr = "星期四";
                week.color = Color.red;
                break;
            case 5:
                weekStr = "星期五";
                week.color = Color.red;
                break;
            case 6:
                weekStr = "星期六";
                week.color = Color.green;
                break;
            case 0:
                weekStr = "星期天";
                week.color = Color.green;
                break;
        }

        // The labels are assigned only after both lookups, so an unmatched case shows an empty
        // string rather than the previous text.
        week.text = weekStr;
        day.text = dayStr;
        month.text = mouthStr;
    }

    
}
