/*
 * Represents one goods icon in a bag grid. Init copies the goods record and its slot index, sets
 * the Image sprite and hooks up the Button. A click then opens the detail panel through
 * BagControl's goodsControl, passing that id and slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GoodsItem : MonoBehaviour
{
    private int id;             // 物品id
    private int goodsIdByBag;
    private string name;
    private string spriteName;
    private int price;
    private int vitality;
    private int spirit;
    private Sprite spriteGo;
    public string describe;

    public void Init(int id, int goodsIdByBag, string name, string spriteName, int price, int vitality, int spirit, Sprite spriteGo, string describe)
    {
        this.id = id;
        this.goodsIdByBag = goodsIdByBag;
        this.name = name;
        this.spriteName = spriteName;
        this.price = price;
        this.vitality = vitality;
        this.spirit = spirit;
        this.spriteGo = spriteGo;
        this.describe = describe;

        GetComponent<Image>().sprite =spriteGo;
        // Init runs once for each icon BagControl creates, so each icon gets a single listener.
        GetComponent<Button>().onClick.AddListener(UseGoods);
    }

    private void UseGoods()
    {
        BagControl._instance.goodsControl.Show(id, goodsIdByBag);
    }
}
