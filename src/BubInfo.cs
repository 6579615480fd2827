/*
 * Keeps a per-id isPlay flag for dialogue bubbles. The flags are loaded in Awake from the
 * "BubInfo" file after CopyFileFromStreamingAsset runs, and the whole table is saved back after
 * every change. Rows are id,isPlay under a header line that is kept verbatim for the rewrite.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubInfo : MonoBehaviour
{
    public static BubInfo _instance;
    private Dictionary<int, BubObject> BubObjectInfoDic = new Dictionary<int, BubObject>();
    private string fileName = "BubInfo";
    private string FormatText;
    void Awake()
    {
        _instance = this;

        init();
    }

    // Use this for initialization
    void Start()
    {

    }

    private void init()
    {
        AndroidFileHelper.CopyFileFromStreamingAsset(fileName);
        string all = AndroidFileHelper.ReadFile(fileName);

        string[] line = all.Split('\n');
        FormatText = line[0];
        // Index 0 is the header, and the empty element after the final newline is skipped.
        for (int i = 1; i < line.Length - 1; ++i)
        {
            string str = line[i];
            string[] field = str.Split(',');

            //0 ID(int) 
            int id = int.Parse(field[0]);

            //1 isPlay(int)
            int bub= int.Parse(field[1]);

   

            //生成对象 添加到数据

            BubObject ao = new BubObject();

            //0 ID(int) 
            ao.id = id;
            ao.isPlay = bub;
          

            //添加到数组
            BubObjectInfoDic.Add(id, ao);
           
            Debug.Log("error: init");
        }
    }

    /// <summary>
    /// The id must be in the table. The value returned is the stored int, which is 1 after
    /// updateValue or reset.
    /// </summary>
    public int getBubIsplayById(int id)
    {
        BubObject ao = null;

        if (BubObjectInfoDic.ContainsKey(id))
        {
            ao = BubObjectInfoDic[id];
        }

        return ao.isPlay;
    }

    /// <summary>
    /// Sets the flag to 1 and rewrites the whole file at once. An unknown id makes the indexer
    /// throw KeyNotFoundException.
    /// </summary>
    public void updateValue(int id)
    {

        BubObjectInfoDic[id].isPlay = 1;
        updateDataBase();
    }

    public void reset()
    {
        foreach (KeyValuePair<int, BubObject> item in BubObjectInfoDic)
        {
            item.Value.isPlay = 1;
        }

        updateDataBase();
    }

    /// <summary>
    /// Each row ends in a newline, so the next init reads all of them.
    /// </summary>
    void updateDataBase()
    {
        string all = string.Empty;
        all += FormatText + "\n";
        foreach (KeyValuePair<int, BubObject> item in BubObjectInfoDic)
        {
            string one;
            BubObject ao = item.Value;
            //0 ID(int) 
            one = ao.id.ToString();


            //1 isPlay(int)
            one += "," + ao.isPlay.ToString();


            all += one + "\n";
        }

        AndroidFileHelper.WriteFile(fileName, all);
    }
}

public class BubObject
{
    /// <summary>
    /// 0 ID(int) 
    /// </summary>
    public int id;
    /// <summary>
    /// 1 isPlay(int) 
    /// </summary>
    public int isPlay;
   


}
