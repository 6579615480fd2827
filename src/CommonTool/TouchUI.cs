/*
 * Tells whether a screen point is over a UI element by raycasting a PointerEventData built here
 * through Unity's event system, and treats any hit as true. The two static overloads query every
 * raycaster of EventSystem.current, so they need an active EventSystem in the scene. The instance
 * overload asks only one canvas's GraphicRaycaster.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

namespace CommonTool
{
    public class TouchUI//用于判断手指是否在UI上
    {
        //http://devdoc.net/unity/ScriptReference-EventSystems.EventSystem.IsPointerOverGameObject.html

        /// <summary>
        /// 判断是否在点上了UI
        /// </summary>
        /// <returns></returns>
        public static bool IsPointerOverGameObject()
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);

            //（主鼠标按键）事件数据光标被按下中的位置在屏幕坐标中。
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;

            List<RaycastResult> list = new List<RaycastResult>();

            //点射线所有图形 
            EventSystem.current.RaycastAll(eventData, list);

            // Any hit counts, so objects found by other registered raycasters also make this true.
            return list.Count > 0;         
        }
        /// <summary>
        /// 本函数返回传入鼠标坐标下是否有ＵＩ游戏物体
        /// </summary>
        /// <param name="screenPosition">坐标.</param>
        /// <returns>如果鼠标坐标方向有图形界面 返回真 如果没有 返回加</returns>
        public static bool IsPointerOverGameObject(Vector2 screenPosition)//结果有问题
        {       
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            // Only position is set here, unlike the mouse overload, which also fills
            // pressPosition.
            eventData.position = new Vector2(screenPosition.x, screenPosition.y);
            List<RaycastResult> list = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, list);
            return list.Count > 0;
        }

        /// <summary>
        /// 判断坐标是否在指定的Canvas上
        /// </summary>
        public bool IsPointerOverGameObject(Canvas canvas, Vector2 screenPosition)
        {
            //实例化点击事件
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            //将点击位置的屏幕坐标赋值给点击事件
            eventDataCurrentPosition.position = screenPosition;

            // The canvas must carry a GraphicRaycaster component. Hits on other canvases or from
            // other raycasters are not seen here.
            GraphicRaycaster uiRaycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();
            List<RaycastResult> results = new List<RaycastResult>();
            uiRaycaster.Raycast(eventDataCurrentPosition, results);
            return results.Count > 0;
        }
    }

}
