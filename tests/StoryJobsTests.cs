// Phone, map, narration, weather, traits, plots, school report,
// message box; then the rules they rest on.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Example;
using UnityStub;
using Xunit;

public class StoryJobsTests : GameTest
{
    /// <summary>
    /// Days of each month with a 28-day February; At adds the full months before the date to turn
    /// it into seconds since January 1 at 00:00.
    /// </summary>
    static readonly int[] MonthDays = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

    /// <summary>Sets the clock to the date and runs one frame.</summary>
    static void At(int month, int day, int hour, int minute = 0)
    {
        // Day 1 of a month means no elapsed days of that month, hence day - 1; At(4, 19, 6) gives
        // 18 + 90 = 108 days and 21600 seconds, which is 9266400 + 86400.
        int days = day - 1;
        for (int m = 1; m < month; m++) days += MonthDays[m - 1];
        WorldTimer.GameSeconds = days * 86400.0 + hour * 3600 + minute * 60;
        Engine.Frame();
    }

    string BubTable() => File.ReadAllText(Path.Combine(Dir, "BubInfo.csv"));

    [Fact]
    public void PhoneOpensItsPanelsListsTraitsAndGrades()
    {
        NewGameHome();
        // Trait 2001 raises the vitality maximum to 105, and the 10 taken from the starting 100
        // show as 90/105 on the health panel.
        AttributeInfo._instance.GetAttributeById(2001);
        GameManager.Instance.UpdateVitality(-10);
        OpenPhone("Btn_Call");
        Assert.True(Active(PhonePanels + "2") && !Active(PhonePanels + "1"));
        // Opening the call panel hides Panel1 and places the phone at local y -70.
        Assert.Equal(new Vector3(0, -70, 0), Engine.FindPath("Player/UI/Phone/Phone").transform.localPosition);
        Do("click Player/UI/Phone/Btn_Close", "wait 1");
        Assert.False(Active("Player/UI/Phone"));

        OpenPhone("Btn_Health");
        Do("wait 0.1");
        var show = Show();
        Assert.Contains("Panel4/Content/StateGroup/AttributeItem(Clone)/Name = 强壮", show);
        Assert.Contains("Panel4/Content/TopImage/Text_Vitality = 90/105", show);
        Do("click Player/UI/Phone/Btn_Close", "wait 1");

        // A math value of 95 shows grade b, while the starting Chinese value shows d.
        Player._instance.floatMath = 95;
        OpenPhone("Btn_Study");
        Do("wait 0.1");
        show = Show();
        Assert.Contains("Panel6/Text_Chinese = d", show);
        Assert.Contains("Panel6/Text_Math = b", show);
        Assert.Contains("Panel6/Text_Talent = b", show);
        NoException();
    }

    [Fact]
    public void MapShowsOnlyTheCurrentScenesPointBobbingAndCloses()
    {
        NewGameHome();
        AttributeInfo._instance.GetAttributeById(2003);
        Do("click Player/UI/Panel_Top/Btn_Bag", "wait 1", "click Player/UI/Bag/Bag/MapItem", "wait 1");
        Assert.True(Active("Player/UI/Map"));
        // Of the nine map points only Point4, the home point, is active, and it moves up and down
        // within 0.1 seconds.
        for (int i = 0; i < 9; i++) Assert.Equal(i == 4, Active("Player/UI/Map/Map/Point" + i));
        var point = Engine.FindPath("Player/UI/Map/Map/Point4").transform;
        float y = point.localPosition.y;
        Do("wait 0.1");
        Assert.NotEqual(y, point.localPosition.y);
        Do("click Player/UI/Map/Map/Btn_Close", "wait 1");
        Assert.False(Active("Player/UI/Map"));
        NoException();
    }

    [Fact]
    public void NarrationPlaysOnceByTimePlaceAndCall()
    {
        NewGameHome();
        // Ten seconds at home play bub01 and start bub02, and the table marks rows 1 and 2 played
        // but not row 3.
        Do("wait 10");
        Assert.Contains("audio: bub01 playing True loop False volume 1\naudio: bub02 ", Show());
        Assert.Contains("1,1\n2,1\n3,0", BubTable());
        Do("key RightArrow 1.5", "wait 0.5", "click Player/UI/Bubble/Bubble2", "wait 2", "key RightArrow 2", "wait 2");
        Assert.Equal("CommercialStreetScene", SceneManager.GetActiveScene().name);
        // Clicking the glasses sets the game speed to 40, and reaching noon on the first day puts
        // it back to 20.
        Do("click Player/UI/Panel_Top/Panel_Time/Glasses");
        Assert.Equal(40, WorldTimer.GameSpeed);
        At(4, 18, 12);
        Assert.Equal(20, WorldTimer.GameSpeed);
        Do("key LeftArrow 0.5", "wait 0.5", "click Player/UI/Bubble/Bubble2", "click Canvas/Shop/Btn_Close", "wait 1");
        var show = Show();
        foreach (var clip in new[] { "bub06", "bub07_2", "bub07_4" }) Assert.Contains("audio: " + clip + " ", show);
        // Of the paired narrations 702 and 704 played and 701 and 703 did not, 704 added item
        // 1002, and bub06 played only once.
        Assert.Contains("6,1\n9,0\n10,0\n701,0\n702,1\n703,0\n704,1\n", BubTable());
        Assert.Contains(1002, BagReservoir._instance.temporaryGoodsArrayById);
        Assert.Single(Engine.FindPath("Audio").GetComponentsInChildren<AudioSource>(), s => s.name == "bub06");
        NoException();
    }

    /// <summary>Seeds Random so that the next weather roll (0..69) lands in [from, to).</summary>
    static void SeedRolling(int from, int to)
    {
        int seed = 0, roll;
        do { UnityEngine.Random.InitState(++seed); roll = UnityEngine.Random.Range(0, 70); } while (roll < from || roll >= to);
        UnityEngine.Random.InitState(seed);
    }

    [Fact]
    public void EachDayANewWeatherRainShownOnlyOnRainyDays()
    {
        (Screen.width, Screen.height) = (1024, 768);
        try { NewGameHome(); }
        finally { (Screen.width, Screen.height) = (1280, 720); }
        var cam = Engine.FindPath("Main Camera").GetComponent<Camera>();
        Assert.Equal((0.125f, 0.75f), (cam.rect.y, cam.rect.height));
        // A roll from 40 to 49 means Rain, and the first frame of a new day uses it.
        SeedRolling(40, 50);
        At(4, 19, 6);
        var show = Show();
        Assert.Contains("weather: Rain", show);
        Assert.Contains("rain: on", show);
        SeedRolling(0, 40);
        At(4, 20, 6);
        show = Show();
        Assert.Contains("weather: Fine", show);
        Assert.Contains("rain: off", show);
        NoException();
    }

    [Fact]
    public void TraitChangesStatsAndEfficienciesAndIsWrittenOnSleep()
    {
        // The trait table is later written under this culture, yet its rows must still hold 0.1
        // with a point.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a comma before decimals
        NewGameHome();
        // Trait 2012 raises the spirit maximum to 105 and the Chinese and English efficiency to
        // 1.1, and trait 2004 gives a 0.9 discount; the move through the bubble writes both as
        // owned.
        AttributeInfo._instance.GetAttributeById(2012);
        Assert.Contains("spirit: 100/105", Show());
        var gm = GameManager.Instance;
        Assert.Equal((1.1f, 1f, 1.1f, 1f), (gm.ChineseLearningEfficiency, gm.MathLearningEfficiency, gm.EnglishLearningEfficiency, gm.OtherSubLearningEfficiency));
        AttributeInfo._instance.GetAttributeById(2004);
        Assert.Equal(0.9f, InteractionControl._instance.discount);
        Do("key RightArrow 0.5", "wait 0.5", "click Player/UI/Bubble/Bubble2", "wait 1");
        var table = File.ReadAllText(Path.Combine(Dir, "AttributeInfoList.csv"));
        Assert.Contains("\n2004,砍价高手,1,", table);
        Assert.Contains("\n2012,书虫,1,0,5,0,0.1,0,0.1,0,", table);
        NoException();
    }

    [Fact]
    public void MonthlyMoneyAndTestAndFirstVisitBoxes()
    {
        NewGameHome();
        // A new game opens a background box; on April 22 at 07:00 the school report appears, and
        // by April 29 the money has grown from 1000 to 2000 with x at 28.
        Assert.Contains("Title = 背景提示", Show());
        At(4, 22, 7);
        Assert.True(Active("Player/UI/Panel_schoolReport"));
        At(4, 29, 7);
        Assert.Contains("money: 2000", Show());
        Assert.Equal(28, Plot_home.Instance.x);
        // Both waiting boxes are closed before three walks through bubbles reach the classroom,
        // whose first visit opens its own box.
        Do("click UIMessage(Clone)/BtnRight", "wait 0.1", "click UIMessage(Clone)/BtnRight", "wait 0.1");
        Do("key RightArrow 1.5", "wait 0.5", "click Player/UI/Bubble/Bubble2", "wait 2",
           "key RightArrow 1", "wait 0.5", "click Player/UI/Bubble/Bubble2", "wait 2",
           "key RightArrow 0.5", "wait 0.5", "click Player/UI/Bubble/Bubble2", "wait 2");
        Assert.Equal("ClassScene", SceneManager.GetActiveScene().name);
        Assert.Contains("Title = 查看教室", Show());
        NoException();
    }

    [Fact]
    public void MonthlyTestShowsTheReport()
    {
        NewGameHome();
        At(4, 22, 7);
        var show = Show();
        // Each subject's score is read from its "= N分" line; the four must lie from 105 to 111,
        // and the total line must equal their sum.
        var scores = new[] { "Chinese", "Math", "English", "Other" }
            .Select(s => int.Parse(Regex.Match(show, "Text_" + s + " = (\\d+)分\n").Groups[1].Value)).ToArray();
        Assert.All(scores, score => Assert.InRange(score, 105, 111));
        Assert.Contains("Panel_schoolReport/Text_Count = " + scores.Sum() + "分", show);
        Do("click Player/UI/Panel_schoolReport/Btn_Close");
        Assert.False(Active("Player/UI/Panel_schoolReport"));
        NoException();
    }

    [Fact]
    public void MessageBoxShowsItsTextsAndClosesWithAResult()
    {
        Do("wait 5", "click Canvas/Btn_LoadSave");
        Assert.Contains("UIMessage(Clone)/Title = 没有存档", Show());
        Do("click UIMessage(Clone)/BtnRight");
        Assert.Equal(1, CommonTool.MessageBox.Result);
        Assert.Null(Engine.FindPath("UIMessage(Clone)"));

        Do("click Canvas/Btn_Start", "click Canvas/Select/Btn_SelectOK", "wait 3");
        var show = Show();
        Assert.Contains("UIMessage(Clone)/Title = 背景提示", show);
        Assert.Contains("UIMessage(Clone)/Content = 背景介绍：", show);
        Assert.Contains("UIMessage(Clone)/BtnLeft/Txt_Left = 点这个", show);
        Assert.Contains("UIMessage(Clone)/BtnRight/Txt_Right = 点我", show);
        // The left button of the background box changes its content and left label instead of
        // closing it, and the same single UIMessage root stays; the next left click closes it with
        // result 0.
        Do("click UIMessage(Clone)/BtnLeft", "wait 0.1");
        show = Show();
        Assert.Contains("UIMessage(Clone)/Content = 路人甲", show);
        Assert.Contains("Txt_Left = 关闭", show);
        Assert.Single(Engine.Roots(), r => r.name == "UIMessage(Clone)");
        Do("click UIMessage(Clone)/BtnLeft");
        Assert.Equal(0, CommonTool.MessageBox.Result);
        Assert.Null(Engine.FindPath("UIMessage(Clone)"));
        NoException();
    }

    // ---------- the rules these jobs rest on ----------

    [Fact]
    public void WeatherRollsOnceADayOnTheCumulativeTable()
    {
        // Each pass adds one day and runs one frame; the game logs its roll as a bare number, so
        // exactly one such line must appear, and the weather must follow the table: below 40 Fine,
        // below 50 Rain, else Cloudy.
        NewGameHome();
        UnityEngine.Random.InitState(1);
        var seen = new System.Collections.Generic.SortedSet<int>();
        for (int d = 0; d < 700; d++)
        {
            int from = Log.Length;
            WorldTimer.GameSeconds += 86400;
            Engine.Frame();
            int roll = int.Parse(Log.Substring(from).Split('\n').Single(l => int.TryParse(l, out _)));
            seen.Add(roll);
            Assert.Equal(roll < 40 ? WeatherType.Fine : roll < 50 ? WeatherType.Rain : WeatherType.Cloudy, GameWeather.Instance.m_weather);
        }
        // Seven hundred days with seed 1 reach each roll from 0 to 69.
        Assert.Equal(Enumerable.Range(0, 70), seen);

        GameWeather.Instance.m_weather = WeatherType.Cloudy;
        int at = Log.Length;
        // Two seconds inside one day log no roll and leave the weather as it was set.
        Do("wait 2");
        Assert.Equal(WeatherType.Cloudy, GameWeather.Instance.m_weather);
        Assert.DoesNotContain(Log.Substring(at).Split('\n'), l => int.TryParse(l, out _));
    }

    [Fact]
    public void PlotsWaitForTheirDependenciesAndHomeCountsDownThePayDays()
    {
        // Loading keeps the stored MT status and appends GetMoney as Unused, without overwriting
        // the row already in the file.
        File.WriteAllText(Path.Combine(Dir, "PlotStatus.csv"), "MT,Active\n");   // kept from an earlier game
        NewGameHome();
        var plots = PlotManager.Instance;
        Assert.Equal(PlotStatusType.Active, plots.Plot_dic["MT"].pst);
        Assert.Equal("MT,Active\nGetMoney,Unused\n", File.ReadAllText(Path.Combine(Dir, "PlotStatus.csv")));
        int runs = 0;
        // B depends on A, so activating B fails and its action does not run until A is Over; then
        // it runs once and B becomes Active.
        plots.CreatePlot("A", PlotType.Main, "", () => { });
        plots.CreatePlot("B", PlotType.Others, "", () => runs++, new[] { "A" });
        Assert.False(plots.ActivePlot("B"));
        Assert.Equal((0, PlotStatusType.Unused), (runs, plots.Plot_dic["B"].pst));
        plots.Plot_dic["A"].pst = PlotStatusType.Over;
        Assert.True(plots.ActivePlot("B"));
        Assert.Equal((1, PlotStatusType.Active), (runs, plots.Plot_dic["B"].pst));

        // Pay day is counted in x: April 30 and May 27 leave x and the money alone, May 28 pays
        // 1000 and sets x to 27, and with x forced to 1 the frame on June 1 pays again and sets x
        // to 29.
        At(4, 29, 7);
        Assert.Equal((28, 2000), (Plot_home.Instance.x, Player._instance.IntMoney));
        At(4, 30, 7);
        At(5, 27, 7);
        Assert.Equal((28, 2000), (Plot_home.Instance.x, Player._instance.IntMoney));
        At(5, 28, 7);
        Assert.Equal((27, 3000), (Plot_home.Instance.x, Player._instance.IntMoney));
        Plot_home.Instance.x = 1;
        At(6, 1, 7);
        Assert.Equal((29, 4000), (Plot_home.Instance.x, Player._instance.IntMoney));
    }

    [Fact]
    public void ReportClampsTo0To150AndFloorsTheAttributeBonus()
    {
        NewGameHome();
        var p = Player._instance;
        var report = Engine.FindPath("Player/UI/Panel_schoolReport").GetComponent<SchoolReport>();
        var texts = new[] { report.ChineseScoreText, report.MathScoreText, report.EnglishScoreText, report.OtherScoreText, report.CountScoreText };
        Func<string> scores = () => string.Join(" ", texts.Select(t => t.text));
        // Chinese at 300 and math at -300 are shown as 150 and 0.
        p.floatChinese = 300;
        p.floatMath = -300;
        report.Init();
        Assert.StartsWith("150分 0分 ", scores());

        p.floatChinese = p.floatMath = 50;
        p.FloatIntelligence = p.FloatLucky = p.FloatSpirit = p.FloatVitality = 50;
        // Seeding 3 before both Init calls makes the random part the same, so equal texts with the
        // attributes at 50 and at -1000 show that the attribute bonus is held at its floor for
        // both.
        UnityEngine.Random.InitState(3);
        report.Init();
        var floored = scores();
        p.FloatIntelligence = p.FloatLucky = p.FloatSpirit = p.FloatVitality = -1000;
        UnityEngine.Random.InitState(3);
        report.Init();
        Assert.Equal(floored, scores());
    }

    [Fact]
    public void NarrationPairsExcludeEachOtherAnd704GivesAFishBall()
    {
        // Each case calls narrations 701 to 704 in an order and lists which were played: whichever
        // of 701 and 702 comes first shuts out the other, the same holds for 703 and 704, and only
        // a played 704 puts item 1002 in the bag.
        var cases = new[]
        {
            (new[] { 701, 702, 703, 704 }, new[] { 1, 0, 0, 0 }),
            (new[] { 702, 701, 703, 704 }, new[] { 0, 1, 1, 0 }),
            (new[] { 702, 704, 703, 701 }, new[] { 0, 1, 0, 1 }),
        };
        foreach (var (calls, played) in cases)
        {
            // Each case restarts the game in the same data folder, and the new game resets the
            // narration table before the calls.
            Game.Start(Dir);
            NewGameHome();
            Bub._instance.senceID = 2;
            At(4, 18, 12);
            foreach (var id in calls) Bub._instance.playBubByCall(id);
            Assert.Equal(played, new[] { 701, 702, 703, 704 }.Select(BubInfo._instance.getBubIsplayById));
            Assert.Equal(played[3] == 1, BagReservoir._instance.temporaryGoodsArrayById.Contains(1002));
        }
    }

    [Fact]
    public void MapPointIndexFollowsTheSceneName()
    {
        NewGameHome();
        var map = Engine.FindPath("Player/UI/Map").GetComponent<MapControl>();
        string[] scenes = { "ClassScene", "BuildingSiteScene", "CommercialStreetScene", "GymScene", "HomeScene",
            "LibraryInsideScene", "LibraryOutSideScene", "HousingEstateScene", "SchoolScene", "Launch", "GymOutside" };
        // The first nine scenes map to points 0 to 8 in order; here Launch falls to 8 like
        // SchoolScene, and GymOutside shares 3 with GymScene.
        int[] index = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 8, 3 };
        for (int i = 0; i < scenes.Length; i++)
        {
            SceneManager.LoadScene(scenes[i]);
            Engine.Frame();
            map.MapShow();
            for (int j = 0; j < 9; j++) Assert.Equal(j == index[i], map.MapPoints[j].activeSelf);
        }
    }

    [Fact]
    public void StudyGradesChangeAtTheirBoundaries()
    {
        NewGameHome();
        var p = Player._instance;
        (p.floatChinese, p.floatMath, p.floatEnglish, p.OtherSub, p.FloatIntelligence) = (20, 21, 50, 51, 201);
        OpenPhone("Btn_Study");
        Do("wait 0.1");
        var show = Show();
        foreach (var grade in new[] { "Chinese = e", "Math = d", "English = d", "LiberalArt = c", "Talent = S" })
            Assert.Contains("Panel6/Text_" + grade, show);
        p.floatChinese = 200;
        // Sending Start to the study panel runs its setup again, so the new Chinese value of 200
        // is graded, as a.
        Engine.FindPath(PhonePanels + "6").SendMessage("Start");
        Assert.Contains("Panel6/Text_Chinese = a", Show());
    }

    [Fact]
    public void GrantingAnOwnedOrUnknownTraitDoesNothing()
    {
        NewGameHome();
        var traits = AttributeInfo._instance;
        // Granting 2012 twice and the unknown 9999 leaves one owned trait, a spirit maximum of 105
        // rather than 110, and a Chinese efficiency of 1.1 rather than 1.2.
        traits.GetAttributeById(2012);
        traits.GetAttributeById(2012);
        traits.GetAttributeById(9999);
        Assert.Equal(1, traits.AttributeIsHaveCount);
        Assert.Equal(new[] { 2012 }, traits.getAttributeState());
        Assert.Contains("spirit: 100/105", Show());
        Assert.Equal(1.1f, GameManager.Instance.ChineseLearningEfficiency);
    }
}
