/*
 * Runs the second story step when the saved Plot counter is 2 and advances it to 3. It shows a
 * classroom message box, waits each frame until that box has a result, and then shows a closing
 * box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plot_Second : MonoBehaviour
{
    public Plot_Second()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        int plot = PlayerPrefs.GetInt("Plot");
        if (plot == 2)
        {
            StartCoroutine(Next());
            PlayerPrefs.SetInt("Plot", plot + 1);
        }
    }
    IEnumerator Next()
    {

        CommonTool.MessageBox.Show("查看教室", "教室空无一人，甚至你发现课表都没有，也许你可以试试点椅子", "点这个", "点我");
        while (CommonTool.MessageBox.Result < 0)
        {
            yield return null;
        }
        CommonTool.MessageBox.Show("查看教室", "emmm没什么了，关了吧。", "关闭", "Close");

        StopCoroutine(Next());
    }

    // Update is called once per frame
    void Update()
    {

    }
}
