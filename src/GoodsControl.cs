/*
 * Drives the goods detail panel. Show loads a goods record by id, fills in the icon, name,
 * attribute lines and description, remembers the slot index and bonuses, and makes the panel
 * visible. Use applies the remembered vitality and spirit through GameManager and then deletes the
 * slot through BagReservoir, while Discard only deletes. Both then hide the panel, so Show must
 * run first for the stored slot and bonuses to be valid.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsControl : MonoBehaviour
{
    public static GoodsControl _instance;
    public Image icon;
    public Text nameText;
    public Text attributeText;
    public Text describeText;

    private int goodsIdByBag;
    private int id;
    private int vitality;
    private int spirit;
    private GoodsObject go;
    private void Awake()
    {
        _instance = this;
    }

    public void Show(int id, int goodsIdByBag)
    {
        this.id = id;
        this.goodsIdByBag = goodsIdByBag;

        // 更新物品详情面板的数据
        go = GoodsInfo._instance.getGoodsObjectById(id);
        icon.sprite = go.spriteGo;
        nameText.text = go.name;
        string tempStr = string.Empty;
        // The bonuses are reset so that an item without vitality or spirit does not reuse the
        // previous item's values. Each nonzero bonus adds one text line; for example, vitality 10
        // with spirit 0 gives a single line.
        vitality = 0;
        spirit = 0;
        if (go.vitality != 0)
        {
            tempStr += "体力 +" + go.vitality + "\n";
            vitality = go.vitality;
        }
        if (go.spirit != 0)
        {
            tempStr += "精力 +" + go.spirit + "\n";
            spirit = go.spirit;
        }
        attributeText.text = tempStr;
        describeText.text = go.describe;

        // 设为显示状态
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
    }

    public void Close()
    {
        // 设为隐藏状态
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }

    public void UseBtnClick()
    {
        // 作用物品效果
        TakeEffect();
        // 从背包中删除物品
        BagReservoir._instance.DeleteGoods(goodsIdByBag);
        // 关闭界面
        Close();
    }

    public void DiscardBtnClick()
    {
        // 从背包中删除物品
        BagReservoir._instance.DeleteGoods(goodsIdByBag);
        // 关闭界面
        Close();
    }

    private void TakeEffect()
    {
        if (vitality != 0)
        {
            GameManager.Instance.UpdateVitality(vitality);
        }
        if (spirit != 0)
        {
            GameManager.Instance.UpdateSpirit(spirit);
        }
    }
}
