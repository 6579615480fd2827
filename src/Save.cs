/*
 * Persists player progress in PlayerPrefs under fixed string keys. InitSave writes starting values
 * for a new game and sets the Save flag that Btn_LoadSave checks. SaveData, called from the bed,
 * overwrites only the name, money, subject scores, bag, date and skill points, so other keys keep
 * their last written values. DeleteAll wipes every key, including the flag.
 */
using UnityEngine;

///<summary>
///此类有保存游戏进度至记录类型
///</summary>
public class Save : MonoBehaviour {
	
	/// <summary>
    /// 实例;
    /// </summary>
    public static Save  Instance; 
    /// <summary>
    /// Assigns Instance only when it is still empty, the first time the Save type is used.
    /// </summary>
    static Save()
    {
        if (!Instance) Instance =new Save(); 
    }

	void Start () {
		
	}
	
	void Update () {
		
	}

	/// <summary>
    /// 初始化存档;
    /// </summary>
    public void InitSave(string playerName,bool sex)
    {
		//进入游戏获得有没存档标志;
        PlayerPrefs.SetInt("Save", 1);

        //名字;
        PlayerPrefs.SetString("Player_Name", playerName);
        
        // The stored text depends only on the flag: false gives the first label and true the
        // second.
        if(!sex)
            PlayerPrefs.SetString("Player_Sex", "女");
        else
            PlayerPrefs.SetString("Player_Sex", "男");

        PlayerPrefs.SetInt("Player_Age", 16);
        PlayerPrefs.SetInt("Player_Money", 1000);	//玩家金钱;
        PlayerPrefs.SetFloat("Player_Vitality", 100f);	//玩家体力;
        PlayerPrefs.SetFloat("Player_Vitality_Max", 100f);	//玩家体力上限;
        PlayerPrefs.SetFloat("Player_Spirit", 100f);//玩家精力;
        PlayerPrefs.SetFloat("Player_Spirit_Max", 100f);//玩家精力上限;
        PlayerPrefs.SetFloat("Player_Intelligence", 100f);//智力;
        PlayerPrefs.SetFloat("Player_Lucky", 100f);	//幸运;

        PlayerPrefs.SetInt("Plot", 1);		//剧情保存到哪了;
        PlayerPrefs.SetFloat("Player_Subject_Chinese", 50f);//语文学习;
        PlayerPrefs.SetFloat("Player_Subject_Math", 50f);//数学学习
        PlayerPrefs.SetFloat("Player_Subject_English", 50f);//英语学习
        PlayerPrefs.SetFloat("Player_Subject_OtherSub", 50f);
        // Starting in-game clock value as an integer; SaveData later replaces it with the bed's
        // WorldTimer.GameSeconds.
        PlayerPrefs.SetInt("Date", 9266400);  //开始游戏时间
        PlayerPrefs.SetInt("Player_Bag", 4);  //手提袋
    }

	/// <summary>
    /// 保存数据;
    /// </summary>
    public void SaveData(string name, int money, float chinese, float math, float english, float otherSub, int bag,int date, int skillPoints)
    {
        PlayerPrefs.SetString("Player_Name", name);        //玩家姓名
        PlayerPrefs.SetInt("Player_Money", money);	//玩家金钱;
        PlayerPrefs.SetFloat("Player_Subject_Chinese", chinese);//语文学习;
        PlayerPrefs.SetFloat("Player_Subject_Math", math);     //数学学习;
        PlayerPrefs.SetFloat("Player_Subject_English", english);//英语学习
        PlayerPrefs.SetFloat("Player_Subject_OtherSub", otherSub);// 其他科目
        PlayerPrefs.SetInt("Player_Bag", bag);  //储存袋
        PlayerPrefs.SetInt("Date", date); // 当前时间
        // This key is written only here, not by InitSave.
        PlayerPrefs.SetInt("Player_SkillPoints", skillPoints);//智力技能点;
    }

    public void DeleteAll()
    {
        UnityEngine.PlayerPrefs.DeleteAll();

    }
	
}
