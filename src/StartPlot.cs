/*
 * Counts fixed-update steps from 0 up to 100 as a loading delay. It then reveals the Player's
 * sprite, UI canvas and GM child, and starts the opening transition through StartWipe on the same
 * object.
 */
using UnityEngine;
using UnityEngine.Events;

public class StartPlot : MonoBehaviour
{
    public int loadingTime=0;
    GameObject PlayerGO;
    GameObject UIGO;
    GameObject GMGO;

    #region - - 常量初始化 - -

    #endregion

    void Start()
    {
        PlayerGO = GameObject.Find("Player");
        UIGO = PlayerGO.transform.Find("UI").gameObject;
        GMGO = PlayerGO.transform.Find("GM").gameObject;
        Debug.Log(PlayerGO.transform.name);
    }

    void Update()
    {
    }

    private void FixedUpdate()
    {
        LoadingTime();   
    }


    private void LoadingTime()
    {
        // At 100 the counter moves on to 101, so this branch runs once however many fixed steps
        // come before the scene changes.
        if (loadingTime == 100)
        {
            loadingTime++;
            PlayerGO.GetComponent<SpriteRenderer>().enabled =true;
            UIGO.GetComponent<Canvas>().enabled = true;
            GMGO.SetActive(true);
            gameObject.GetComponent<StartWipe>().OnClick();
        }
        else if(loadingTime<100)
        { 
            loadingTime++;
        }
    }

    
}
