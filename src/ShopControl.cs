/*
 * Runs the shop panel. Start looks up its labels by object name, copies the player's money and
 * shows the two prices scaled by InteractionControl's discount. Click routes an item ID to buy. A
 * purchase needs enough cached money and a free bag slot; it then deducts the price both locally
 * and through GameManager and announces the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopControl : MonoBehaviour
{
    public static ShopControl _instance;
    public GameObject Prompt;
    public GameObject Money;
    public GameObject Pizza_Money;
    public GameObject FisbBall_Money;
    private int money;
    private Player playerGo;

    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        playerGo = GameObject.Find("Player").GetComponent<Player>();
        Prompt = GameObject.Find("Prompt");
        Money = GameObject.Find("Money_num");
        Pizza_Money = GameObject.Find("Pizza_Price_num");
        FisbBall_Money = GameObject.Find("FishBall_Price_num");
        // Money is read once here and afterwards changed only by purchases made in this class.
        money = playerGo.IntMoney;
        Money.GetComponent<updateText>().changeText(money.ToString());
        Pizza_Money.GetComponent<updateText>().changeText((30*InteractionControl._instance.discount).ToString());
        FisbBall_Money.GetComponent<updateText>().changeText((10*InteractionControl._instance.discount).ToString());
    }

    // Update is called once per frame
    void Update()
    {
    }

    public  void Click(int ID)
    {
        // Prices are truncated to int, so a discount of 0.85 makes item 1002 cost (int)8.5 = 8.
        // IDs other than 1001 and 1002 do nothing.
        switch (ID)
        {
            case 1001:
                buy(ID, (int)(30*InteractionControl._instance.discount));break;
               
            case 1002:
                buy(ID, (int)(10*InteractionControl._instance.discount));break;
        }
    }

    private void buy(int goodID,int price)
    {
        if (price <= money)
        {
            // The bag is asked first so that money is deducted only when the item was actually
            // stored.
            bool success = BagReservoir._instance.GetNewGoods(goodID);
            if (success)
            {
                money -= price;
                GameManager.Instance.UpdateMoney(-price);
                Money.GetComponent<updateText>().changeText(money.ToString());
                //临时添加
                if (goodID == 1002)
                {
                    //临时设定-食堂鱼丸
                    Bub._instance.playBubByCall(703);
                    Bub._instance.playBubByCall(701);
                }
                UIManager._instance.UpdateFeedbackWords("获得物品“" + GoodsInfo._instance.getGoodsObjectById(goodID).name + "”");
            }
            else
            {
                Prompt.GetComponent<updateText>().changeText("背包已满，购买失败");
            }
        }
        else
        {
            Prompt.GetComponent<updateText>().changeText("金额不足，购买失败");
        }
    }

    public void closeShop()
    {
        this.gameObject.SetActive(false);
        Bub._instance.playBubByCall(702);
        Bub._instance.playBubByCall(704);
        // Clears any failure message so it does not show again when the shop is reopened.
        Prompt.GetComponent<updateText>().changeText(string.Empty);
    }
}
