/*
 * Sleeping: reads the player's stats and plays the opening effect, then jumps the clock to 6:00 of
 * the next day and saves. After that it commits temporary goods, refreshes attributes and restores
 * health.
 */
using UnityEngine;

public class Bed : Interactive
{
    public override void OnClick()
    {
        playerGO = GameObject.Find("Player");
        gameManager = GameObject.Find("GM").GetComponent<GameManager>();
        //获取主角的信息
        Player Li = playerGO.GetComponent<Player>();
        string PlayerName = Li.StrName;
        int money = Li.IntMoney;
        float chinese = Li.floatChinese;
        float math = Li.floatMath;
        float english = Li.floatEnglish;
        float otherSub = Li.OtherSub;
        int bag = Li.intBag;
        int skpoints = Li.intSkillPoints;
        
        Instantiate(Effect_Transfer_Open, playerGO.transform.Find("UI"));
        // Drops the time of day, then adds a day and six hours; e.g. 100000 becomes 100000 - 13600
        // + 86400 + 21600 = 194400. This runs before SaveData, so the saved date is the wake-up
        // time.
        WorldTimer.GameSeconds = ((int)WorldTimer.GameSeconds) - ((int)WorldTimer.GameSeconds) % (24 * 3600) + 24 * 3600 + 6 * 3600;
        Save.Instance.SaveData(PlayerName, money, chinese, math, english, otherSub, bag, (int)WorldTimer.GameSeconds, skpoints);
        //仓库货物转入库存
        BagReservoir._instance.SetLibraryGoodsByTmporaryGoods();
        //刷新属性数据库
        AttributeInfo._instance.UpdateDateBase();
        //恢复体力
        gameManager.GetPlayerAttitude();
        gameManager.RecoverHealth();
        UIManager._instance.screenSaver.Init();
    }
}
