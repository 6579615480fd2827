/*
 * A gate exit that shows its info bubble while the Player is inside the trigger and closes it on
 * exit. Its OnClick is Door's, so passing through costs nothing, unlike the bus.
 */
using UnityEngine;

///<summary>
///场景中的学校大门模拟对象
///</summary>
public class SolidDoor : Door
{
    #region - - 常量初始化 - -

    #endregion

    public override void Start()
    {
        base.Start();
        bubbleType = BubbleType.SolidDoor;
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
}
