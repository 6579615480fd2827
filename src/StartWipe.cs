/*
 * An immediate scene change that StartPlot uses after loading: it skips the closing effect and the
 * 0.8 s delay, and loads the target scene at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

///<summary>
///开场动画
///</summary>
public class StartWipe : Door
{

    //转场
    public override void OnClick()
    {
        playerGO = GameObject.Find("Player");
        getSence();
        Instantiate(Effect_Transfer_Open, playerGO.transform.Find("UI"));
        playerGO.transform.position = new Vector3(p_PosX, playerGO.GetComponent<Transform>().position.y, 0);
        SceneManager.LoadScene(m_SceneName.ToString());
    }
}
