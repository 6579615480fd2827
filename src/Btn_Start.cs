/*
 * Clicking the attached button shows the selection object, plays a click sound and resets four
 * named data files.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 开始游戏
/// </summary>
public class Btn_Start : MonoBehaviour
{
    public GameObject SelectGO;
    void Start()
    {
        // The Button must be on the same GameObject, as GetComponent searches only this object.
        Button btn = this.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }
    void Update()
    {

    }
    private void OnClick()
    {
        Debug.Log("Button Clicked.Start");


        // SelectGO is set in the Inspector.
        SelectGO.SetActive(true);
        AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Str_BtnClick, AudioVolume.Instance.ButtonDownVolume);

        initDataBase();

    }

    /// <summary>
    /// Deleting each file before ReadFileOrCreat means every click starts from freshly created
    /// files instead of saved data.
    /// </summary>
    void initDataBase()
    {
        AndroidFileHelper.DeleteFile("BubInfo");
        AndroidFileHelper.ReadFileOrCreat("BubInfo");

        AndroidFileHelper.DeleteFile("AttributeInfoList");
        AndroidFileHelper.ReadFileOrCreat("AttributeInfoList");

        AndroidFileHelper.DeleteFile("GoodsInfoList");
        AndroidFileHelper.ReadFileOrCreat("GoodsInfoList");

        AndroidFileHelper.DeleteFile("PlayerGoodsList");
        AndroidFileHelper.ReadFileOrCreat("PlayerGoodsList");


    }
}
