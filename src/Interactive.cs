/*
 * Base for clickable furniture: entering the trigger stores the Player object and shows the
 * interactive bubble, and exiting closes it. Subclasses call PlayerOver when an activity finds the
 * player unwell. It plays the closing effect, then 0.8 s later the opening effect, moves the
 * player to x = -10 and loads HomeScene.
 */
using UnityEngine;

public class Interactive:GameObjectsBase
{
    public GameObject playerGO;
    public GameManager gameManager;
    //转场特效;
    public GameObject Effect_Transfer_Close;
    public GameObject Effect_Transfer_Open;

    public override void Start()
    {
        bubbleType = BubbleType.Interactive;
    }
    //添加触碰效果;
    public override void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "Player")
        {
            // Subclasses move the player through this reference, so it is set only once the Player
            // has entered the trigger.
            playerGO = collider.gameObject;
            BubbleManager._instance.Show(bubbleType, gameObject);
        }
    }

    public override void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name == "Player")
        {
            BubbleManager._instance.Close();
        }
    }

    //点击;
    public override void OnClick() {
        
    }


    /// <summary>
    /// 警号取消操作
    /// </summary>
    public  void PlayerOver() {
        //位置在什么地方;
        //家位置
        Instantiate(Effect_Transfer_Close, playerGO.transform.Find("UI"));
        Invoke("ScenesTransfer", 0.8f);
    }

    //加载下一场景时，调动场景数据
    private void ScenesTransfer()
    {
        Instantiate(Effect_Transfer_Open, playerGO.transform.Find("UI"));
        playerGO.transform.position = new Vector3(-10, playerGO.GetComponent<Transform>().position.y, 0);
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneName.HomeScene.ToString());
    }
}
