/*
 * Holds the ids of the goods the player owns. They are loaded in Awake from "PlayerGoodsList",
 * which has a header line and then one id per line, and written back by UpdateDatabase.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerGoodsInfo : MonoBehaviour
{
    public static PlayerGoodsInfo _instance;
    public List<int> playerGoodsIdList;//要持久化

    private string fileName = "PlayerGoodsList";
    private string FormatText; 
    void Awake()
    {
        _instance = this;
        playerGoodsIdList = new List<int>();
        ReadInfo();
    }

    public void  ReadInfo()
    {
        string all = AndroidFileHelper.ReadFile(fileName);

        string[] line = all.Split('\n');
        FormatText = line[0];

        int len = line.Length;
        string str;//id
        for (int i = 1; i < len; ++i)
        {
            // Empty lines are skipped, so a trailing newline or a blank line does no harm. Every
            // other line must be an integer.
            if(line[i]!=string.Empty)
            {
                str = line[i];
                playerGoodsIdList.Add(int.Parse(str));
            }           
        }

    }

    /// <summary>
    /// Replaces the whole list with the array, keeping its order. The file changes only when
    /// UpdateDatabase runs.
    /// </summary>
    public void UpdatePlayerGoodsIdList(int[] index)
    {
        playerGoodsIdList.Clear();
        for(int i = 0; i < index.Length; ++i)
        {
            playerGoodsIdList.Add(index[i]);
        }
    }

    public void UpdateDatabase()
    {
        string all = string.Empty;
        all += FormatText;

        foreach (int item in playerGoodsIdList)
        {
            all += "\n"+ item;
            
        }

        AndroidFileHelper.WriteFile(fileName, all);
    }


}
