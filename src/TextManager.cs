/*
 * Shows a text value with an icon. Whenever the text changes, the icon pulses from scale 1.5 back
 * to 1 over 0.5 s, except on the first update.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {

    //当前文字显示
    public Text textNum;
    //动态文字显示
    private Text textUpdateNum;
    //图标
    private Image icon;
    //是否为初始化显示
    private bool isInit=true;

	// Use this for initialization
	void Start () {
        textNum = transform.Find("Text").GetComponent<Text>();
        icon = transform.Find("Icon").GetComponent<Image>();
        textUpdateNum = transform.Find("UpdateNum").GetComponent<Text>();
        textUpdateNum.enabled = false;
    }


    public void UpdateText(string str)
    {
        textNum.text = str;
        //图标动画
        IconTween();
    }

    //图标动画
    private void IconTween()
    {
        // The first call counts as the initial display, so only later changes animate the icon.
        if (isInit)
        {
            isInit = false;
        }
        else
        {
            //初始化状态
            icon.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            iTween.ScaleTo(icon.gameObject, new Vector3(1f, 1f, 1f), 0.5f);
        }
    }
}
