/*
 * A door that charges 2 money per ride. Entering its trigger shows the bus bubble and leaving
 * closes it; a click with enough money starts Door's scene transition.
 */
using UnityEngine;
///<summary>
///学校场景与街道场景的出入口
///</summary>
public class Bus : Door
{
    #region - - 常量初始化 - -

    #endregion

    public override void Start()
    {
        base.Start();
        bubbleType = BubbleType.Bus;
    }

    public override void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "Player")
        {
            BubbleManager._instance.Show(bubbleType, gameObject);
        }
    }

    public override void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name == "Player")
        {
            BubbleManager._instance.Close();
        }
    }

    public override void OnClick()
    {
        Player tempPlayer = GameObject.Find("Player").GetComponent<Player>();
        // Money is checked and deducted before the transition starts, so a failed check leaves the
        // player and scene untouched and only shows feedback.
        if (tempPlayer.IntMoney >= 2)
        {
            tempPlayer.IntMoney -= 2;
            base.OnClick();
        }
        else
        {
            UIManager._instance.UpdateFeedbackWords("金额不足！");
        }
    }
}
