/*
 * Empty virtual Unity hooks plus a click hook that scene objects override; each subclass's Start
 * sets bubbleType to pick which info bubble it shows.
 */
using UnityEngine;

///<summary>
///场景中的物体基类
///</summary>
public class GameObjectsBase : MonoBehaviour
{
    //物体信息框类型
    public BubbleType bubbleType;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter2D(Collider2D collider)
    {
    }

    public virtual void OnTriggerExit2D(Collider2D collider)
    {
    }

    public virtual void OnClick()
    {
    }
}
