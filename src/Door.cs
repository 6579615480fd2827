/*
 * Base for scene exits. OnClick records the target sub-scene ID and spawns the closing effect
 * under the Player's UI child. After 0.8 s, ScenesTransfer spawns the opening effect, moves the
 * player to p_PosX keeping its height, and loads the scene named by m_SceneName. Start creates the
 * event manager that Update ticks, so subclasses overriding Start must call base.Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

///<summary>
///场景切换传送门的基类
///</summary>
public class Door : GameObjectsBase
{
    #region - - 参数绑定 - -

    // 主角的当前位置
    [Header("主角的水平位置：")]
    public float p_PosX = 0;

    // 想要转换的场景名字
    [Header("想要转换的场景名字：")]
    public SceneName m_SceneName;
    EventManager m_Event = null;
    #endregion

    #region - - 常量初始化 - -

    public GameObject Effect_Transfer_Close=null;
    public GameObject Effect_Transfer_Open=null;
    protected GameObject playerGO = null;
    #endregion

    public override void Start()
    {
        m_Event = new EventManager();
    }

    // Update is called once per frame
    public override void  Update()
    {
        m_Event.Update(Time.deltaTime);
    }

    public override void OnClick() {
        playerGO = GameObject.Find("Player");

        //添加子场景
        getSence();
        //转场
        Instantiate(Effect_Transfer_Close, playerGO.transform.Find("UI"));

        //加载下一场景时，调动场景数据
        Invoke("ScenesTransfer", 0.8f);
    }
    /// <summary>
    /// Reached only through Invoke by its string name, so renaming this method stops the transfer
    /// without any compile error.
    /// </summary>
    private void ScenesTransfer()
    {
        Instantiate(Effect_Transfer_Open, playerGO.transform.Find("UI"));
        playerGO.transform.position = new Vector3(p_PosX, playerGO.GetComponent<Transform>().position.y, 0);
        SceneManager.LoadScene(m_SceneName.ToString());
    }

    //切换场景时赋值子场景ID
    protected void getSence() {
        // Scene names not matched below leave Bub's senceID at its previous value.
        if (m_SceneName.ToString()=="ClassScene")
            {
                Bub._instance.senceID = 1;
            }
            if (m_SceneName.ToString() == "CommercialStreetScene")
            {
                Bub._instance.senceID = 2;
            }
            if (m_SceneName.ToString() == "HomeScene")
            {
                Bub._instance.senceID = 0;
            }

            if (m_SceneName.ToString() == "BuildingSiteScene")
            {
                Bub._instance.senceID =3;
            }
        

    }
 }
