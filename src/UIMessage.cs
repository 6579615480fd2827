using UnityEngine;
using UnityEngine.UI;

public class UIMessage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        BtnRight.onClick.AddListener(CommonTool.MessageBox.Sure);
        BtnLeft.onClick.AddListener(CommonTool.MessageBox.Cancle);
        Title.text = CommonTool.MessageBox.TitleStr;
        Content.text = CommonTool.MessageBox.ContentStr;
        Txt_Left.text = CommonTool.MessageBox.BtnLeftStr;
        Txt_Right.text = CommonTool.MessageBox.BtnRightStr;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public Text Title;
    public Text Content;
    public Text Txt_Left;
    public Text Txt_Right;
    public Button BtnRight;
    public Button BtnLeft;
}
