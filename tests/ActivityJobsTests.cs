// Study, gym, library, sleep, eat, shop, bag; then the rules
// they rest on (GameManager's costs and latch, skill points, the shop's prices, the bag, the bed).
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStub;
using Xunit;

/// <summary>
/// Each test starts a new game, drives it with Do scripts of key presses, waits and clicks by
/// object path, then checks the player, GameManager, the UI texts and the saved files.
/// </summary>
public class ActivityJobsTests : GameTest
{
    const string Bubble = "click Player/UI/Bubble/Bubble2";

    /// <summary>Walks a route: "R1.5" holds RightArrow 1.5 s then clicks the bubble
    /// reached; a step ending in "-" ("L2-") only walks, into a road or out of a trigger.</summary>
    void Walk(params string[] steps)
    {
        foreach (var s in steps)
        {
            // For example, "L2-" becomes "key LeftArrow 2" and is followed by a 0.3 s wait; the
            // bubble click comes only after that wait, and only for steps without the dash.
            Do("key " + (s[0] == 'R' ? "RightArrow " : "LeftArrow ") + s.Substring(1).TrimEnd('-'), "wait 0.3");
            if (!s.EndsWith("-")) Do(Bubble);
            // Every step, walk-only ones too, ends with a 2 s wait before the next step starts.
            Do("wait 2");
        }
    }

    const string School = "R1.5,R1";   // home door, bus

    /// <summary>
    /// The route is a comma list, so School + ",R0.5,R0.5" walks four steps from the home spawn.
    /// </summary>
    void GoTo(string route) { NewGameHome(); Walk(route.Split(',')); }

    /// <summary>
    /// The tests read the "current/max" string shown by the bar, such as "90/100", so a change to
    /// the maximum shows up too.
    /// </summary>
    static string Bar(string name) => Engine.FindPath("Player/UI/Panel_Top/Slider_" + name + "/TextNum").GetComponent<Text>().text;
    static string Vitality => Bar("Vitality");
    static string Spirit => Bar("Spirit");
    static string Feedback => UIManager._instance.feedbackWords.text;
    static Player P => Player._instance;
    static GameManager GM => GameManager.Instance;
    static bool Visible(string path) => Engine.FindPath(path).GetComponent<SpriteRenderer>().enabled;
    static float Subjects => P.floatChinese + P.floatMath + P.floatEnglish + P.OtherSub;

    [Fact]
    public void StudyAtTheDeskRaisesASubjectUntilEndOrTiredness()
    {
        GoTo(School + ",R0.5,R0.5");   // class door, desk
        Assert.Equal("ClassScene", SceneManager.GetActiveScene().name);
        Do("wait 3.1");
        // One study tick after 3.1 s takes 10 vitality (100 to 90) and 5 spirit (100 to 95), and
        // the four subjects sum to 201.
        Assert.Equal((201f, "90/100", "95/100"), (Subjects, Vitality, Spirit));
        Assert.True(Active("Player/UI/InteractionPanel"));
        Assert.False(Visible("Desk"));

        // Ending the session at Btn_End spends nothing more, closes the panel and shows the desk
        // sprite again.
        Do("click Player/UI/InteractionPanel/Btn_End", "wait 3.2");
        Assert.Equal((201f, "90/100"), (Subjects, Vitality));
        Assert.False(Active("Player/UI/InteractionPanel"));
        Assert.True(Visible("Desk"));

        // The player steps off the desk trigger and back on to start a second session.
        Walk("L0.5-", "R0.5");
        WorldTimer.GameSeconds += 8 * 60;   // the desk catches up one tick a frame
        Do("wait 0.5");
        // From 201 to 208 is seven more ticks: vitality 90 - 7×10 = 20 and spirit 95 - 7×5 = 60.
        // At 20 vitality the rest message shows and the session closes.
        Assert.Equal((208f, "20/100", "60/100"), (Subjects, Vitality, Spirit));
        Assert.Equal("身体才是本钱，休息一下！", Feedback);
        Assert.False(Active("Player/UI/InteractionPanel"));
        NoException();
    }

    [Fact]
    public void TreadmillSpendsAndBuildsVitality()
    {
        GoTo(School + ",L2-,R0.5,R0.5");   // road to GymOutside, gym door, treadmill
        Assert.Equal("GymScene", SceneManager.GetActiveScene().name);
        Do("wait 3.1");
        // One treadmill tick takes 7 money (1000 to 993), raises the vitality maximum to 101 and
        // gives one skill point.
        Assert.Equal((993, "90/101", "95/100", 1), (P.IntMoney, Vitality, Spirit, P.intSkillPoints));
        Assert.Contains("text: Player/UI/Panel_Top/Text_Money/Text = $ 993", Show());
        Assert.False(Visible("Treadmill"));
        NoException();
    }

    [Fact]
    public void ReadingAtABookcaseSpendsAndHidesIt()
    {
        GoTo(School + ",R2-,R0.5,R0.5");   // road to LibraryOutSide, library door, Bookcase2
        Assert.Equal("LibraryInsideScene", SceneManager.GetActiveScene().name);
        Do("wait 3.1");
        // One reading tick takes 12 money (1000 to 988) and 10 spirit, and gives one skill point;
        // only the bookcase used is hidden.
        Assert.Equal((988, "90/101", "90/100", 1), (P.IntMoney, Vitality, Spirit, P.intSkillPoints));
        Assert.False(Visible("Bookcase2"));
        Assert.True(Visible("Bookcase1"));
        // The player ends at x = 4.047, compared to three decimal places.
        Assert.Equal(5 - 0.953f, P.transform.position.x, 3);
        NoException();
    }

    [Fact]
    public void SleepingWakesAtSixNextDayRestedBehindTheLockScreen()
    {
        NewGameHome();
        GM.UpdateVitality(-50);
        GM.UpdateSpirit(-30);
        Walk("R0.5");   // the bed
        var show = Show();
        // The game starts at 9266400 s, which is 06:00 on the first day, so one full day later is
        // 4/19 at 06:00.
        Assert.Contains("date: 4/19 06:00:00", show);
        Assert.Contains("text: Player/UI/ScreenSaver/DataText = 距离高考还有49天", show);
        // Game speed 0 means time stands still while the lock screen is shown.
        Assert.Equal((0f, "100/100", "100/100"), (WorldTimer.GameSpeed, Vitality, Spirit));
        Assert.Equal(9266400 + 86400, PlayerPrefs.GetInt("Date"));
        NoException();
    }

    [Fact]
    public void FoodShowsAtMealHoursAndEatingGivesVitality()
    {
        NewGameHome();
        var food = Engine.FindPath("FoodControl/Food");
        Assert.False(food.activeSelf);
        WorldTimer.GameSeconds = 9266400 + 6 * 3600;   // 12:00
        GM.UpdateVitality(-50);
        Do("wait 0.1");
        Assert.True(food.activeSelf);
        Walk("L0.5");
        Assert.Equal("90/100", UIManager._instance.GetVitalityStr());   // the bar adds the 40 twice
        Assert.Equal("+10", Engine.FindPath("Player/UI/Panel_Top/Slider_Vitality/UpdateNum").GetComponent<Text>().text);
        Assert.False(food.activeSelf);
        // At 12:30, still in meal hours, the eaten food stays hidden for the rest of this meal.
        WorldTimer.GameSeconds += 1800;
        Do("wait 0.1");
        Assert.False(food.activeSelf);
        WorldTimer.GameSeconds = 9266400 + 7 * 3600;   // 13:00 ends the meal
        Do("wait 0.1");
        // 9266400 is 06:00, so adding 23 hours gives 05:00 on the next day, when the food appears
        // again.
        WorldTimer.GameSeconds = 9266400 + 23 * 3600;   // 05:00 next day
        Do("wait 0.1");
        Assert.True(food.activeSelf);
        NoException();
    }

    [Fact]
    public void ShopSellsIntoTheBagUntilItIsFull()
    {
        GoTo("R1.5,R2-,L0.5");   // home door, road to the street, shop
        const string shop = "Canvas/Shop/";
        Assert.True(Active("Canvas/Shop"));
        Text T(string name) => Engine.FindPath(shop + name).GetComponent<Text>();
        Assert.Equal(("1000", "30", "10"), (T("Money_num").text, T("Pizza_Price_num").text, T("FishBall_Price_num").text));
        Do("click " + shop + "Btn_Pizza");
        // The pizza's price of 30 comes off 1000, both in the player's money and in the shop's
        // label.
        Assert.Equal((970, "970", "获得物品“披萨”"), (P.IntMoney, T("Money_num").text, Feedback));
        Do("click " + shop + "Btn_FishBall");
        // The bag has two slots, filled in order of purchase.
        Assert.Equal(new[] { 1001, 1002 }, BagReservoir._instance.temporaryGoodsArrayById);
        Do("click " + shop + "Btn_Pizza");
        // With the bag full, the third purchase fails, and money stays at 960 after the fish
        // ball's 10.
        Assert.Equal((960, "背包已满，购买失败"), (P.IntMoney, T("Prompt").text));
        Do("click " + shop + "Btn_Close");
        Assert.False(Active("Canvas/Shop"));
        // Closing the shop clears its prompt text.
        Assert.Equal("", T("Prompt").text);
        NoException();
    }

    [Fact]
    public void BagShowsGoodsToUseOrDiscardAndOpensPhoneOrMap()
    {
        NewGameHome();
        BagReservoir._instance.temporaryGoodsArrayById = new[] { 1001, 1002 };
        GM.UpdateVitality(-50);
        GM.UpdateSpirit(-50);
        const string bag = "Player/UI/Bag/";
        Do("click Player/UI/Panel_Top/Btn_Bag", "wait 1", "click " + bag + "Bag/Grid0/GoodsItem(Clone)");
        var show = Show();
        Assert.Contains("text: " + bag + "GoodsPanel/Name = 披萨", show);
        // The expected Show text holds a backslash followed by n, not a line break.
        Assert.Contains("text: " + bag + "GoodsPanel/Attribute = 体力 +20\\n精力 +10\\n", show);
        Assert.Contains("text: " + bag + "GoodsPanel/Describe = 香喷喷的披萨", show);
        Do("click " + bag + "GoodsPanel/Btn_Use");
        // Using the pizza gives 20 vitality and 10 spirit (50 to 70 and 50 to 60), removes its
        // item from Grid0 and closes the goods panel.
        Assert.Equal(("70/100", "60/100"), (Vitality, Spirit));
        Assert.Null(Engine.FindPath(bag + "Bag/Grid0/GoodsItem(Clone)"));
        Assert.False(Active(bag + "GoodsPanel"));
        GoodsInfo._instance.getGoodsObjectById(1002).vitality = 0;   // a fish ball that gives spirit alone
        Do("click " + bag + "Bag/Grid1/GoodsItem(Clone)", "click " + bag + "GoodsPanel/Btn_Use");
        // After the change above, the fish ball adds only 5 spirit (60 to 65).
        Assert.Equal(("70/100", "65/100"), (Vitality, Spirit));

        Do("click " + bag + "Bag/MapItem");
        // Before trait 2003 is granted below, the map item only shows ErrorTips.
        Assert.True(Active(bag + "ErrorTips"));
        BagReservoir._instance.temporaryGoodsArrayById = new[] { 1001, 0 };
        Do("click " + bag + "Btn_Close", "wait 1", "click Player/UI/Panel_Top/Btn_Bag", "wait 1",
           "click " + bag + "Bag/Grid0/GoodsItem(Clone)", "click " + bag + "GoodsPanel/Btn_Discard");
        // Discarding empties the slot without giving any vitality.
        Assert.Equal(new[] { 0, 0 }, BagReservoir._instance.temporaryGoodsArrayById);
        Assert.Equal("70/100", Vitality);
        AttributeInfo._instance.GetAttributeById(2003);
        Do("click " + bag + "Btn_Close", "wait 1", "click Player/UI/Panel_Top/Btn_Bag", "wait 1", "click " + bag + "Bag/MapItem", "wait 1");
        Assert.True(Active("Player/UI/Map"));
        Assert.False(Active("Player/UI/Bag"));
        Do("click Player/UI/Panel_Top/Btn_Bag", "wait 1", "click " + bag + "Bag/PhoneItem", "wait 1");
        Assert.True(Active("Player/UI/Phone"));
        Assert.False(Active("Player/UI/Bag"));
        NoException();
    }

    // ---------- the rules these jobs rest on ----------

    [Fact]
    public void StudyCostsScaleAndTirednessLatchesUntilAboveTwenty()
    {
        NewGameHome();
        GM.ChineseLearningEfficiency = 1.5f;
        GM.SubjectSpiritConsumptionDValue = 2;
        GM.SubjectVitalityConsumptionDValue = 0.5f;
        GM.UpdateVitality(-70);
        Assert.True(GM.ChangeSubjectAbility(SubjectsList.Chinese));
        // With efficiency 1.5, Chinese rises from 50 to 51.5. Vitality pays 10×0.5 = 5 (30 to 25)
        // and spirit pays 5×2 = 10 (100 to 90).
        Assert.Equal((51.5f, "25/100", "90/100"), (P.floatChinese, Vitality, Spirit));

        GM.UpdateVitality(-5);   // 20: a message, nothing spent, false
        Assert.False(GM.ChangeSubjectAbility(SubjectsList.Chinese));
        Assert.Equal(("身体才是本钱，休息一下！", 51.5f, "20/100", "90/100"), (Feedback, P.floatChinese, Vitality, Spirit));
        // latched: the second message; spirit above 20 clears the latch and the study goes on
        Assert.True(GM.ChangeSubjectAbility(SubjectsList.Chinese));
        // This tick is charged at the same rates: +1.5 Chinese, vitality 20 to 15, spirit 90 to
        // 80.
        Assert.Equal(("疲惫状态中，注意休息！", 53f, "15/100", "80/100"), (Feedback, P.floatChinese, Vitality, Spirit));
        UIManager._instance.feedbackWords.text = "";
        Assert.False(GM.ChangeSubjectAbility(SubjectsList.Chinese));   // cleared, so it latches again
        Assert.Equal(("身体才是本钱，休息一下！", "15/100"), (Feedback, Vitality));
        GM.UpdateVitality(-12);
        Assert.False(GM.ChangeSubjectAbility(SubjectsList.Chinese));   // 3 vitality can't pay, so no spirit goes either
        Assert.Equal((53f, "3/100", "80/100"), (P.floatChinese, Vitality, Spirit));
    }

    [Fact]
    public void GymAndLibrarySpendMoneySpiritAndVitalityOnlyWhenAllCanBePaid()
    {
        NewGameHome();
        P.IntMoney = 4;
        // Four money is too little for the gym, which costs 7 a visit, so nothing changes.
        Assert.False(GM.EffectOfGym());
        Assert.Equal((4, "100/100", "100/100"), (P.IntMoney, Vitality, Spirit));

        P.IntMoney = 100;
        GM.UpdateSpirit(-97);
        Assert.False(GM.EffectOfGym());   // 3 spirit: the latch, nothing spent
        Assert.Equal((100, "3/100"), (P.IntMoney, Spirit));
        Assert.False(GM.EffectOfGym());   // latched: spirit can't pay, so no money goes either
        Assert.Equal((100, "3/100", "100/100"), (P.IntMoney, Spirit, Vitality));

        GM.UpdateSpirit(97);
        GM.UpdateVitality(-95);
        Assert.False(GM.EffectOfLibrary());
        Assert.False(GM.EffectOfLibrary());   // vitality can't pay, so neither money nor spirit goes
        // Both failed visits leave every value unchanged and give no skill point.
        Assert.Equal((100, "100/100", "5/100", 0), (P.IntMoney, Spirit, Vitality, P.intSkillPoints));
    }

    [Fact]
    public void SixtySkillPointsDrawAnUnownedTraitAndEverySecondLibraryVisitAddsIntelligence()
    {
        NewGameHome();
        var traits = AttributeInfo._instance;
        // Every trait from 2001 to 2015 except 2007 is granted, so the draw can only pick 2007.
        for (int id = 2001; id <= 2015; id++)
            if (id != 2007) traits.GetAttributeById(id);
        P.intSkillPoints = 60;
        Assert.True(GM.EffectOfLibrary());
        // The draw spends 60 skill points and the visit adds one, leaving 1.
        Assert.Equal((1, true, "获得状态“数学脑”"), (P.intSkillPoints, traits.DemandAttributeIsHaveOrNotById(2007), Feedback));

        var intelligence = new float[3];
        for (int i = 0; i < 3; i++)
        {
            GM.EffectOfLibrary();
            intelligence[i] = P.FloatIntelligence;
        }
        // These are visits two to four. Visits two and four each add 5 intelligence, giving 105,
        // 105 and 110.
        Assert.Equal(new[] { 105f, 105f, 110f }, intelligence);
    }

    [Fact]
    public void TraitsDoubleGymGrowthHalveStudyVitalityAndDoubleThePay()
    {
        NewGameHome();
        foreach (var id in new[] { 2013, 2014, 2015 }) AttributeInfo._instance.GetAttributeById(id);
        Walk((School + ",L2-,R0.5,R0.5").Split(','));   // the treadmill
        Do("wait 3.1");
        // With these traits the treadmill raises the vitality maximum by 2, to 102.
        Assert.Equal("90/102", Vitality);
        Do("click Player/UI/InteractionPanel/Btn_End", "wait 3.2");
        Walk("R1", "R2-", "R0.5", "R0.5");   // gym door, road to SchoolScene, class door, desk
        Do("wait 3.1");
        Assert.Equal(("85/102", "90/100"), (Vitality, Spirit));   // one desk tick: 5 vitality, not 10
        // 11 days after 4/18 at 06:00 is 4/29.
        WorldTimer.GameSeconds = 9266400 + 11 * 86400;   // 4/29, pay day
        Do("wait 0.1");
        // 993 after the treadmill plus a pay of 2000 gives 2993.
        Assert.Equal(2993, P.IntMoney);
        NoException();
    }

    [Fact]
    public void ShopTruncatesDiscountedPricesFillsTheFirstEmptySlotAndNeedsTheMoney()
    {
        GoTo("R1.5,R2-");
        InteractionControl._instance.discount = 0.85f;
        P.IntMoney = 20;
        BagReservoir._instance.temporaryGoodsArrayById = new[] { 0, 1001 };
        Walk("L0.5");
        Text T(string name) => Engine.FindPath("Canvas/Shop/" + name).GetComponent<Text>();
        // Prices are 30×0.85 = 25.5 and 10×0.85 = 8.5.
        Assert.Equal(("25.5", "8.5"), (T("Pizza_Price_num").text, T("FishBall_Price_num").text));
        Do("click Canvas/Shop/Btn_FishBall");
        // Paying for the 8.5 fish ball takes 8, so the charge is truncated: 20 - 8 = 12.
        Assert.Equal((12, "12"), (P.IntMoney, T("Money_num").text));
        // The fish ball goes into slot 0, the first empty one, ahead of the pizza already in slot
        // 1.
        Assert.Equal(new[] { 1002, 1001 }, BagReservoir._instance.temporaryGoodsArrayById);
        Do("click Canvas/Shop/Btn_Pizza");
        // At 25.5 the pizza costs more than the 12 left, so the purchase fails.
        Assert.Equal((12, "金额不足，购买失败"), (P.IntMoney, T("Prompt").text));
    }

    [Fact]
    public void BedWakesAtSixAfterTheNextMidnightAndWritesTheSave()
    {
        NewGameHome();
        BagReservoir._instance.temporaryGoodsArrayById = new[] { 1002, 0 };
        AttributeInfo._instance.GetAttributeById(2005);
        WorldTimer.GameSeconds = 100000;   // day 2, 03:46:40
        Walk("R0.5");
        // Waking after the next midnight at 06:00 gives 2×86400 + 6×3600 = 194400.
        Assert.Equal(194400, WorldTimer.GameSeconds);
        Assert.Equal(194400, PlayerPrefs.GetInt("Date"));
        // The goods file is an "id" header followed by one line per bag slot, with 0 for an empty
        // slot.
        Assert.Equal("id\n1002\n0", File.ReadAllText(Path.Combine(Dir, "PlayerGoodsList.csv")));
        // The granted trait 2005 is written with 1 in its third column.
        Assert.Contains("\n2005,飞毛腿,1,", File.ReadAllText(Path.Combine(Dir, "AttributeInfoList.csv")));
    }

    [Fact]
    public void ExhaustionSendsThePlayerHome()
    {
        // The route ends at the class door; the walk below reaches the desk with no vitality left.
        GoTo(School + ",R0.5");
        GM.UpdateVitality(-100);
        Walk("R0.5");
        WorldTimer.GameSeconds += 60;
        Do("wait 1");
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        // The player is placed at x = -10 in the home scene.
        Assert.Equal(-10, P.transform.position.x);
        NoException();
    }
}
