/*
 * New-game confirm button: plays the click sound, writes starting values through Save.InitSave,
 * and loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

///<summary>
///新开游戏确定按钮
///</summary>
public class Btn_SelectOK : MonoBehaviour
{
    //获取任务姓名;
    public GameObject InputNameGO;
    public GameObject SexGO;

    private string playerName;
    private bool sex;
    public string strScene= "_LoadingScene";

    void Start()
    {
        Button myBtn = GetComponent<Button>();
        myBtn.onClick.AddListener(OnClick);
    }

    void Update()
    {

    }

    void OnClick()
    {
        AudioCtrl.Instance.PlayEffect(AudioVolume.Instance.Str_BtnClick, AudioVolume.Instance.ButtonDownVolume, false);
        Debug.Log("Button Clicked.Select");
        //获取姓名和性别;
        playerName = "aa";
        sex = false;

        // InitSave overwrites the earlier progress keys, so confirming a new game replaces an
        // existing save.
        Save save = new Save();
        save.InitSave(playerName,sex);
        SceneManager.LoadScene(strScene);
    }
}
