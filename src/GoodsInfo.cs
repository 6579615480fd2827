/*
 * Loads the shop goods table from "GoodsInfoList" into a dictionary keyed by id. Each row is
 * paired by name with a Sprite from spriteGos, an array filled in the Unity inspector. _instance
 * is set in Awake but the table is filled in Start, so lookups made from another component's Awake
 * find nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class UseGoods//从玩家身上发起购买
{

}

public class GoodsInfo : MonoBehaviour
{
    public static GoodsInfo _instance;
    /// <summary>
    /// Sprites are matched by their asset name against the spriteName column.
    /// </summary>
    public Sprite[] spriteGos;//要拖添到unity上
    private Dictionary<int, GoodsObject> goodsObjectInfoDic = new Dictionary<int, GoodsObject>();
    private string fileName = "GoodsInfoList";
    void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        DicInit();
    }

    private void DicInit()
    {
        AndroidFileHelper.CopyFileFromStreamingAsset(fileName);
        string all = AndroidFileHelper.ReadFile(fileName);

        string[] line = all.Split('\n');
        // Reads rows 1 to Length - 2, skipping the header and the empty element after the final
        // newline. The columns are id, name, spriteName, price, vitality, spirit and describe, all
        // integers except the strings.
        for(int i = 1; i < line.Length - 1; ++i)
        {
            string str = line[i];
            string[] field = str.Split(',');

            //0 ID(int) 
            int id = int.Parse(field[0]);
            //1 name(string) 
            string name = field[1];

            //2 spriteName(string) 要手动在unity编辑器里添加图片 然后导入代码
            string spriteName = field[2];

            //3 price(int)
            int price = int.Parse(field[3]);

            //4 vitality(int)
            int vitality = int.Parse(field[4]);

            //5 spirit（int）
            int spirit = int.Parse(field[5]);

            //6 describe（string
            string describe = field[6];

            //生成对象 添加到数据

            GoodsObject ao = new GoodsObject();

            //0 ID(int) 
            ao.id =id;
            //1 name(string) 
            ao.name = name;
            //2 spriteName（string）
            ao.spriteName = spriteName;

            //3 price（int）
            ao.price = price;

            //4 vitality(int)
            ao.vitality = vitality;


            //5 spirit（int）
            ao.spirit = spirit;
            //3
            ao.spriteGo = getGoodsGO(spriteName, spriteGos);

            //6 describe（string）
            ao.describe = describe;

            //添加到数组
            goodsObjectInfoDic.Add(id, ao);
        }
    }



    /// <summary>
    /// Returns null for an unknown id, and for any id before Start has loaded the table.
    /// </summary>
    public GoodsObject getGoodsObjectById(int id)
    {
        GoodsObject ao = null;

        if(goodsObjectInfoDic.ContainsKey(id))
        {
            ao = goodsObjectInfoDic[id];
        }

        return ao;
    }

    /// <summary>
    /// Linear search with no early exit, so if two sprites share a name the later one wins. It
    /// returns null when no sprite matches, which leaves spriteGo empty for that row.
    /// </summary>
    private Sprite getGoodsGO(string spriteName, Sprite[] spriteGos)
    {
        Sprite spGo = null;  
        for (int i = 0; i < spriteGos.Length;++i)
        {
            if(spriteGos[i].name == spriteName)
            {
                spGo = spriteGos[i];
            }
        }        

        return spGo;
    }
}

public class GoodsObject
{
    /// <summary>
    /// 0 ID(int) 
    /// </summary>
    public int id;
    /// <summary>
    /// 1 name(string) 
    /// </summary>
    public string name;
    /// <summary>
    /// 2 spriteName(string) 
    /// </summary>
    public string spriteName; // 

    /// <summary>
    /// 3 price(int) 
    /// </summary>
    public int price;

    /// <summary>
    /// 4 vitality(int) 
    /// </summary>
    public int vitality;

    /// <summary>
    ///5  spirit（int）
    /// </summary>
    public int spirit;

    /// <summary>
    /// 3 spriteGo(Sprite)
    /// </summary>
    public Sprite spriteGo;


    /// <summary>
    /// 6 describe（string）
    /// </summary>
    public string describe;   

}
