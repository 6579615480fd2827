using UnityEngine;
using UnityEngine.UI;

public class IrregularButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Image image = this.GetComponent<Image>();
        // 把透明度阈值设置为0.01 ，这意味着如果图片透明度不小于0.01，就响应
        image.alphaHitTestMinimumThreshold = 0.01f;
    }
}
