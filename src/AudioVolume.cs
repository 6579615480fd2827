/*
 * Holds the inspector volume settings and the clip names used across the game, shared through
 * Instance. The first instance survives scene loads and any later one destroys itself, so values
 * set on the first object apply. Other scripts pass these names to AudioCtrl, which loads the
 * clips from Resources/Audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVolume : MonoBehaviour
{
    public static AudioVolume Instance = null;

    [Header("游戏BGM")] // 归类
    [Range(0f, 1f)]
    public float GameBGM;

    [Header("其他音效")] // 归类
    [Range(0f, 1f)]
    public float ButtonDownVolume;

    [Header("小鸟声音")] // 归类
    [Range(0f, 1f)]
    public float BirdVolume;

    /// <summary>
    /// HideInInspector only hides these names. As public fields they are still serialized, so a
    /// value saved on the scene object overrides the initializer.
    /// </summary>
    [HideInInspector]
    public string Str_StartBGM = "StartBGM";
    [HideInInspector]
    public string Str_Bird = "Bird";
    [HideInInspector]
    public string Str_BtnClick = "BtnClick";

    /*旁白声音*/
    [HideInInspector]
    public string Bub_01 = "bub01";
    [HideInInspector]
    public string Bub_02 = "bub02";
    [HideInInspector]
    public string Bub_03 = "bub03";
    [HideInInspector]
    public string Bub_04 = "bub04";
    [HideInInspector]
    public string Bub_05 = "bub05";
    [HideInInspector]
    public string Bub_06 = "bub06";
    [HideInInspector]
    public string Bub_07 = "bub07";
    [HideInInspector]
    public string Bub_07_2 = "bub07_2";
    [HideInInspector]
    public string Bub_07_3 = "bub07_3";
    [HideInInspector]
    public string Bub_07_4 = "bub07_4";
    [HideInInspector]
    public string Bub_08_1 = "bub08_1";
    [HideInInspector]
    public string Bub_08_2 = "bub08_2";
    [HideInInspector]
    public string Bub_09 = "bub09";
    [HideInInspector]
    public string Bub_10 = "bub10";
    [HideInInspector]
    public string Bub_11 = "bub11";
    [HideInInspector]
    public string Bub_12 = "bub12";
    [HideInInspector]
    public string Bub_13 = "bub13";
    [HideInInspector]
    public string Bub_14 = "bub14";
    [HideInInspector]
    public string Bub_15 = "bub15";
    [HideInInspector]
    public string Bub_16 = "bub16";
    [HideInInspector]
    public string Bub_17 = "bub17";
    [HideInInspector]
    public string Bub_18 = "bub18";
    [HideInInspector]
    public string Bub_19 = "bub19";


    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(transform.gameObject);
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
