/*
 * A walkway exit that starts Door's transition as soon as the Player enters its trigger, with no
 * bubble and no cost; leaving the trigger does nothing.
 */
using UnityEngine;

///<summary>
///场景中的一个人行道模拟对象
///</summary>
public class Road : Door
{
    #region - - 常量初始化 - -

    #endregion

    public override void Start()
    {
        base.Start();
        bubbleType = BubbleType.Road;
    }


    public override void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "Player")
        {
            OnClick();
        }
    }

    public override void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name == "Player")
        {
        }
    }
}
