/*
 * A message box of its own canvas. Show keeps the texts that UIMessage reads and opens the
 * "UIMessage" prefab from Resources; Result stays -1 until Sure (1) or Cancle (0) closes it.
 */
using UnityEngine;

namespace CommonTool
{
    public static class MessageBox
    {
        public static string TitleStr;
        public static string ContentStr;
        public static string BtnLeftStr;
        public static string BtnRightStr;
        public static int Result; //-1 等待选择，1 确定，0 取消

        private static GameObject m_box;

        public static void Show(string title, string content, string btnLeft, string btnRight)
        {
            TitleStr = title;
            ContentStr = content;
            BtnLeftStr = btnLeft;
            BtnRightStr = btnRight;
            Result = -1;
            m_box = Object.Instantiate(Resources.Load<GameObject>("UIMessage"));
        }

        public static void Sure()//确定
        {
            Result = 1;
            Object.Destroy(m_box);
        }

        public static void Cancle()//取消
        {
            Result = 0;
            Object.Destroy(m_box);
        }
    }
}
