/*
 * Keeps the bag contents as an array of goods ids, one per goods slot, where 0 means empty. Start
 * fills it from PlayerGoodsInfo's saved list, and BagControl resizes and renders it. GetNewGoods
 * and DeleteGoods edit it in place, and SetLibraryGoodsByTmporaryGoods writes it back and saves
 * the database.
 */
using System.Collections.Generic;
using UnityEngine;
// 背包储存器
public class BagReservoir : MonoBehaviour
{
    // 唯一实例 
    public static BagReservoir _instance;
    public BagControl bagControl;
    // 存储当前背包状态
    public int[] temporaryGoodsArrayById;

    private int bagGridsCount;
    private Player playerGo;
    #region 生命周期函数
    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        SetTmporaryGoodsArrayById();
    }

    void Update()
    {
        
    }
    #endregion

    #region 逻辑处理函数
    // 获取到新物品
    public bool GetNewGoods(int goodsId)
    {
        // Counts the occupied slots; print logs each stored id along the way.
        int len = 0;
        for (int i = 0; i < temporaryGoodsArrayById.Length; i++)
        {
            if (temporaryGoodsArrayById[i] != 0)
            {
                print(temporaryGoodsArrayById[i]);
                len++;
            }
        }
        // A new item is accepted only while the occupied slots number fewer than bagGridsCount -
        // 2. For example, with 4 grids and ids {5, 0}, one slot is used, so the id goes into index
        // 1 and the method returns true.
        if (len < bagGridsCount - 2)
        {
            // 从前往后存取
            for (int i = 0; i < temporaryGoodsArrayById.Length; i++)
            {
                if (temporaryGoodsArrayById[i] == 0)
                {
                    temporaryGoodsArrayById[i] = goodsId;
                    break;
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    public void DeleteGoods(int GoodsIdByBag)
    {
        // An empty slot is left alone, so the bag view changes only when an id was actually
        // removed.
        if (temporaryGoodsArrayById[GoodsIdByBag] != 0)
        {
            temporaryGoodsArrayById[GoodsIdByBag] = 0;
            bagControl.DeleteGoods(GoodsIdByBag);
        }
    }

    public void SetTmporaryGoodsArrayById()
    {
        playerGo = GameObject.Find("Player").GetComponent<Player>();
        bagGridsCount = playerGo.intBag;
        // With an intBag of 4 the array has 2 slots. Saved ids beyond that count are not loaded,
        // and slots with no saved id become 0.
        temporaryGoodsArrayById = new int[bagGridsCount - 2];
        List<int> playerGoodsList = PlayerGoodsInfo._instance.playerGoodsIdList;
        for (int i = 0; i < temporaryGoodsArrayById.Length; i++)
        {
            if (i >= playerGoodsList.Count)
                temporaryGoodsArrayById[i] = 0;
            else
                temporaryGoodsArrayById[i] = playerGoodsList[i];

        }
    }

    public void SetLibraryGoodsByTmporaryGoods()
    {
        PlayerGoodsInfo._instance.UpdatePlayerGoodsIdList(temporaryGoodsArrayById);
        PlayerGoodsInfo._instance.UpdateDatabase();
    }
    #endregion

}
