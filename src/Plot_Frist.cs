/*
 * Shows the opening story only when the saved Plot counter is 1, and advances the counter to 2 so
 * that Plot_Second's step can follow. Next shows a background message box, checks each frame until
 * a result is set, and then shows a closing box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plot_Frist : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        int plot = PlayerPrefs.GetInt("Plot");
        if (plot == 1)
        {
            StartCoroutine(Next());
            PlayerPrefs.SetInt("Plot", plot + 1);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Next()
    {

        CommonTool.MessageBox.Show("背景提示", "背景介绍：你从农村来到城市读书，这是你爸妈给你租的房子，你爸妈工作很辛苦，所以你根本看不见他们。这是你去学校的第一天，在来的路上你爸妈给了你1000大洋，以后每个月都还会给你？？？块钱生活费，但很明显这是不够的。", "点这个", "点我");

        while (CommonTool.MessageBox.Result < 0)
        {
            yield return null;
        }
        CommonTool.MessageBox.Show("背景提示", "路人甲，同学甲什么的因为经费欠缺未能出场", "关闭", "Close");

        StopCoroutine(Next());
    }
}
