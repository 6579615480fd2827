/*
 * Each frame, fires the GetMoney plot when the world day equals x, then counts x down so an
 * earlier day fires next.
 */
using UnityEngine;

public class Plot_home : MonoBehaviour
{

    public static Plot_home Instance;
    public int x = 29;//经过时间

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    //时间流逝，玩家必须购买材料，在指定时间之前完成
    void Update()
    {
        if (WorldTimer.WorldDate.day == x)
        {
            PlotManager.Instance.ActivePlot("GetMoney");
            x--;
            // After day 1 fires, x would be 0, so it returns to 29 and the countdown starts again.
            if (x == 0)//重置
            {
                x = 29;
            }
        }
    }
    public void Active()
    {

    }
}
