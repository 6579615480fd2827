/*
 * Menu button that plays the click sound, then loads the loading scene only when the Save flag
 * written by Save.InitSave is 1; otherwise it shows a no-save message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

///<summary>
///读取进度按钮
///</summary>
public class Btn_LoadSave : MonoBehaviour
{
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
        Debug.Log("Button Clicked.LoadSave");
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install or a wiped store
        // reports no save.
        if (PlayerPrefs.GetInt("Save") == 1)
        {
            SceneManager.LoadScene(strScene);
        }
        else
        {
            CommonTool.MessageBox.Show("没有存档", string.Empty, string.Empty,string.Empty);
        }
    }
}
