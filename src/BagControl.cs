/*
 * Builds and animates the bag panel. Show activates the panel, creates a bag from a prefab chosen
 * by the player's intBag, wires its buttons and fills its grids from BagReservoir's slot array,
 * then tweens the bag up into view. Close tweens it down while shrinking it, and iTween then calls
 * DirectClose, which destroys the bag instance and hides the panel. Setbag makes a new bagGo on
 * each Show when intBag is 4, so the listeners it adds last only as long as that instance.
 * BagReservoir calls DeleteGoods to remove the icon of a slot it has just emptied.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BagControl : MonoBehaviour
{
    public static BagControl _instance;
    public GameObject[] bagPrefabs;
    public PhoneControl phoneControl;
    public MapControl mapControl;
    public GoodsItem goodsItemPrefab;
    public GoodsControl goodsControl;
    public GameObject ErrorTips;
    public Button CloseButton;

    private GameObject bagGo;
    private int bagGridsCount = 4;
    private Player playerGo;
    private Button phoneItem;
    private Button mapItem;
    private float time = 0.6f;
    public void Awake()
    {
        _instance = this;
    }

    // 背包界面显示
    public void Show()
    {
        gameObject.SetActive(true);
        // The Player is looked up by name on every Show, so intBag is read fresh each time the bag
        // opens.
        playerGo = GameObject.Find("Player").GetComponent<Player>();
        Setbag();
        Hashtable ht = new Hashtable();
        ht.Add("position", new Vector3(0, -50, 0));
        ht.Add("time", time);
        ht.Add("islocal", true);
        // The bag moves in local space to y -50 over 0.6 seconds while it scales up to 1, which
        // mirrors the reverse tween in Close.
        iTween.MoveTo(bagGo, ht);
        iTween.ScaleTo(bagGo, new Vector3(1, 1, 1), time);
    }

    public void Close()
    {
        Hashtable ht = new Hashtable();
        ht.Add("position", new Vector3(0, -650, 0));
        ht.Add("time", time);
        ht.Add("islocal", true);
        // iTween sends the onComplete message by name to onCompleteTarget, so DirectClose must
        // stay public, keep this exact name and live on this GameObject.
        ht.Add("onComplete", "DirectClose");
        ht.Add("onCompleteTarget", gameObject);
        iTween.MoveTo(bagGo, ht);
        iTween.ScaleTo(bagGo, new Vector3(0.6f, 0.6f, 1), time);
    }

    public void DirectClose()
    {
        bagGo.transform.localPosition = new Vector3(0, -650, 0);
        Destroy(bagGo);
        gameObject.SetActive(false);
    }

    // 背包设置
    private void Setbag()
    {
        int[] bagGoods = BagReservoir._instance.temporaryGoodsArrayById;
        // Only an intBag of 4 selects a prefab. The goods array is sized bagGridsCount - 2, so 4
        // grids leave room for 2 goods.
        bagGridsCount = playerGo.intBag;
        switch (bagGridsCount)
        {
            case 4:
                bagGo = Instantiate(bagPrefabs[0], transform);
                bagGo.name = "Bag";
                break;           
        }
        phoneItem = bagGo.transform.Find("PhoneItem").GetComponent<Button>();
        mapItem = bagGo.transform.Find("MapItem").GetComponent<Button>();

        // CloseButton outlives each bag instance, so the listener is removed before it is added
        // again; this keeps Close from being registered twice after repeated Shows.
        CloseButton.onClick.RemoveListener(Close);
        CloseButton.onClick.AddListener(Close);
        phoneItem.onClick.AddListener(phoneControl.Show);
        // Both listeners run in order on a click, so the phone panel is shown first and the bag is
        // then destroyed without a closing tween.
        phoneItem.onClick.AddListener(DirectClose);

        // InteractionControl sets isShowMap from the owned attributes. Without it, the map button
        // only raises the error tip.
        if (InteractionControl._instance.isShowMap)
        {
            mapItem.onClick.AddListener(mapControl.MapShow);
            mapItem.onClick.AddListener(DirectClose);
        }
        else
        {
            // 提示
            mapItem.onClick.AddListener(ShowTips);
        }

        GameObject[] bagGrids = bagGo.GetComponent<BagItem>().bagGrids;
        // When the stored array length differs from the slot count, it is resized and the leading
        // entries are kept. With 3 stored ids and 2 slots, the first 2 survive; with 1 stored id
        // and 2 slots, the second slot becomes 0.
        if (bagGoods.Length != bagGridsCount - 2)
        {
            int[] oldbagGoods = bagGoods;
            bagGoods = new int[bagGridsCount - 2];

            if (oldbagGoods.Length <= bagGoods.Length)
            {
                for (int i = 0; i < oldbagGoods.Length; i++)
                {
                    bagGoods[i] = oldbagGoods[i];
                }
            }
            else
            {
                for (int i = 0; i < bagGoods.Length; i++)
                {
                    bagGoods[i] = oldbagGoods[i];
                }
            }
        }
        // The resized array is written back so that BagReservoir's later adds and deletes use the
        // same slot indices shown here.
        BagReservoir._instance.temporaryGoodsArrayById = bagGoods;

        for (int i = 0; i < bagGoods.Length; i++)
        {
            // The loop stops early if the prefab has fewer grid objects than there are goods
            // slots.
            if (i >= bagGo.GetComponent<BagItem>().bagGrids.Length)
            {
                break;
            }
            // Zero marks an empty slot. Each nonzero id gets a GoodsItem placed under the grid
            // with the same index, and that index is passed along so a later use or discard clears
            // the right slot.
            if (bagGoods[i] != 0)
            {
                GoodsItem goodsItem = Instantiate(goodsItemPrefab, bagGo.GetComponent<BagItem>().bagGrids[i].transform);
                GoodsObject go = GoodsInfo._instance.getGoodsObjectById(bagGoods[i]);
                goodsItem.Init(go.id, i, go.name, go.spriteName, go.price, go.vitality, go.spirit, go.spriteGo, go.describe);
            }
        }
    }

    // 删除物品
    public void DeleteGoods(int GoodsIdByBag)
    {
        // Only the first GoodsItem found under the grid is destroyed, which matches the single
        // item Setbag places in each slot.
        int goodsCount = bagGo.GetComponent<BagItem>().bagGrids[GoodsIdByBag].GetComponentsInChildren<GoodsItem>().Length;
        if (goodsCount > 0)
        {
            Destroy(bagGo.GetComponent<BagItem>().bagGrids[GoodsIdByBag].GetComponentsInChildren<GoodsItem>()[0].gameObject);
        }
    }

    private void ShowTips()
    {
        ErrorTips.SetActive(true);
        // Moving the tip to the last sibling index draws it above the other children of this
        // panel.
        ErrorTips.transform.SetSiblingIndex(transform.childCount - 1);
    }

    public void CloseTips()
    {
        ErrorTips.SetActive(false);
    }
}
