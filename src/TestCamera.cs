/*
 * Fits the attached camera's viewport to a 1280x720 design once at start, using the same
 * calculation as CameraEffect without the weather check.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestCamera : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        FitCamera(GetComponent<Camera>());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 适配摄像机
    /// </summary>
    /// <param name="camera"></param>
    public void FitCamera(Camera camera)
    {
        //1.设计分辨率
        float width = 1280;
        float height = 720;
        //2.计算设计分辨率的宽高比
        float a = height / width;  //0.5625
        //3.计算实际分辨率的宽高比
        float current = (float)Screen.height / Screen.width; //0.75
        //4.计算出视口的高度
        float viewHeight = height / (width / Screen.width * Screen.height);
        //5.计算出视口的宽度
        float viewWidth = width / (height / Screen.height * Screen.width);
        //6.进行判断
        if (a <= current)   //宽度不够，那么以宽度为主
        {
            // Example: a 1920x1080 screen gives current 0.5625, equal to a, so this branch runs
            // with viewHeight 720 / 720 = 1 and the camera fills the screen.
            camera.rect = new Rect(0, (1 - viewHeight) / 2, 1, viewHeight);
        }
        else
        {
            //宽高比加上去对Rect进行修改
            camera.rect = new Rect((1 - viewWidth) / 2, 0, viewWidth, 1);
        }
    }
}
