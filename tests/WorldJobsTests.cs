// Clock and calendar, lock screen, game speed, bars, tiredness,
// walking, doors; then the rules they rest on.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStub;
using Xunit;

/// <summary>
/// Each test drives the running game through Do steps such as waits, key holds, clicks, drags and
/// mouse holds, then reads the scene's UI objects by their hierarchy path.
/// </summary>
public class WorldJobsTests : GameTest
{
    static GameObject Go(string path) => Engine.FindPath(path);
    static string Txt(string path) => Go(path).GetComponent<Text>().text;
    const string Top = "Player/UI/Panel_Top/";
    /// <summary>
    /// Bar ends with a slash so child paths can be appended, and Bar.TrimEnd('/') gives the
    /// vitality slider object itself.
    /// </summary>
    const string Bar = Top + "Slider_Vitality/";

    /// <summary>A new game at home, the lock screen slid away and the first message box answered.</summary>
    void Home()
    {
        NewGameHome();
        Do("click UIMessage(Clone)/BtnRight");
    }

    [Fact]
    public void CalendarAndClockShowTheDateThenTimeRuns()
    {
        NewGame();
        const string cal = Top + "Panel_Time/Calendar/", clock = Top + "Panel_Time/Clock/";
        Assert.Equal(("四月", "18", "星期四"), (Txt(cal + "Month"), Txt(cal + "Day"), Txt(cal + "Week")));
        Assert.Equal(Color.red, Go(cal + "Week").GetComponent<Text>().color);
        Assert.Equal("0600", Txt(clock + "Hour01") + Txt(clock + "Hour02") + Txt(clock + "Minute01") + Txt(clock + "Minute02"));
        Assert.Equal("SunrizeBG", Go("Background").GetComponent<SpriteRenderer>().sprite.name);

        // At the default speed, 3 real seconds give 60 game seconds (20 per second), which moves
        // the clock from 0600 to 0601. After one click on Glasses, 1 real second gives 40.
        double start = WorldTimer.GameSeconds;
        Do("wait 3");
        Assert.Equal(60, WorldTimer.GameSeconds - start, 3);
        Assert.Equal("0601", Txt(clock + "Hour01") + Txt(clock + "Hour02") + Txt(clock + "Minute01") + Txt(clock + "Minute02"));
        Do("click " + Top + "Panel_Time/Glasses");
        start = WorldTimer.GameSeconds;
        Do("wait 1");
        Assert.Equal(40, WorldTimer.GameSeconds - start, 3);

        // Jumps game time to that value plus 14 game hours before the lock screen is dragged away
        // and the player walks to the next scene, so the new scene must pick the night background.
        WorldTimer.GameSeconds = 9266400 + 14 * 3600;
        Do("drag Player/UI/ScreenSaver/BG 400", "wait 1", "key RightArrow 1.5", "wait 1", "click Player/UI/Bubble/Bubble2", "wait 1");
        Assert.Equal("HousingEstateScene", SceneManager.GetActiveScene().name);
        Assert.Equal("NightBG", Go("Background").GetComponent<SpriteRenderer>().sprite.name);
        NoException();
    }

    [Fact]
    public void LockScreenCountsDownPausesTimeAndSlidesAway()
    {
        // Starts from the title screen. Once the lock screen is up, game time stands still (speed
        // 0) and the countdown text ends in 50.
        Do("wait 5", "click Canvas/Btn_Start", "click Canvas/Select/Btn_SelectOK", "wait 1");
        Assert.Equal("距离高考还有50天", Txt("Player/UI/ScreenSaver/DataText"));
        Assert.Equal(0, WorldTimer.GameSpeed);

        // These inputs are given while the lock screen covers the game. The screen stays up and
        // time stays paused, yet the countdown text now ends in 49.
        Do("wait 2", "key RightArrow 0.5", "wait 1", "click Player/UI/Bubble/Bubble2", "wait 1");
        Assert.True(Go("Player/UI/ScreenSaver").activeSelf);
        Assert.Equal("距离高考还有49天", Txt("Player/UI/ScreenSaver/DataText"));
        Assert.Equal(0, WorldTimer.GameSpeed);

        Do("drag Player/UI/ScreenSaver/BG 400", "wait 1");
        Assert.False(Go("Player/UI/ScreenSaver").activeSelf);
        // Dragging the lock screen away resumes time at the default 20 game seconds per real
        // second and puts BG back at its resting y of 70.
        Assert.Equal(20, WorldTimer.GameSpeed);
        Assert.Equal(70, Go("Player/UI/ScreenSaver/BG").transform.localPosition.y);
        NoException();
    }

    [Fact]
    public void GlassesKeysAndButtonsSetTheSpeed()
    {
        Home();
        var player = Player._instance;
        var point = Go(Top + "Panel_Time/Glasses/Point1").transform;
        // Each Glasses click moves one step through the cycle 40, 100, 20. The player's move speed
        // (12, 15, 10) and the pointer's turn (12, 18, 6 degrees) change with it.
        foreach (var (speed, move, turn) in new[] { (40f, 12f, 12f), (100f, 15f, 18f), (20f, 10f, 6f) })
        {
            Do("click " + Top + "Panel_Time/Glasses");
            float z = point.eulerAngles.z;
            Do("wait 0.02");
            Assert.Equal((speed, move), (WorldTimer.GameSpeed, player.m_MoveSpeed));
            // Adding 360 and taking the remainder keeps a turn that wraps past zero positive; for
            // example, going from 355 to 7 degrees counts as 12.
            Assert.Equal(turn, (point.eulerAngles.z - z + 360) % 360, 3);
        }

        Do("click " + Top + "Panel_Time/Glasses", "key Y 0.1");
        Assert.Equal((0f, 40f), (Time.timeScale, WorldTimer.GameSpeed));
        Do("key U 0.1");
        Assert.Equal((1f, 20f), (Time.timeScale, WorldTimer.GameSpeed));
        Do("key I 0.1");
        Assert.Equal((1f, 120f), (Time.timeScale, WorldTimer.GameSpeed));

        Do("click " + Top + "Btn_SpeedUp");
        Assert.Equal(2, Time.timeScale);
        Do("click " + Top + "Btn_SpeedOn");
        Assert.Equal(1, Time.timeScale);
        NoException();
    }

    [Fact]
    public void BarsMoneyAndFeedbackWordsShowChangesAndHide()
    {
        Home();
        // Money starts at 1000, so -30 shows 970. The icon swells to 1.5 and is back to 1 after
        // 0.7 seconds.
        GameManager.Instance.UpdateMoney(-30);
        Assert.Equal("$ 970", Txt(Top + "Text_Money/Text"));
        Assert.Equal(1.5f, Go(Top + "Text_Money/Icon").transform.localScale.x);

        // 100 - 20 = 80, so the slider shows 0.8. The change popup is visible at first and hidden
        // 0.7 seconds later.
        GameManager.Instance.UpdateVitality(-20);
        Assert.Equal(0.8f, Go(Bar.TrimEnd('/')).GetComponent<Slider>().value, 4);
        Assert.Equal("80/100", Txt(Bar + "TextNum"));
        var popup = Go(Bar + "UpdateNum").GetComponent<Text>();
        Assert.True(popup.enabled);
        UIManager._instance.UpdateFeedbackWords("金额不足！");
        Do("wait 0.7");
        Assert.Equal(1f, Go(Top + "Text_Money/Icon").transform.localScale.x);
        Assert.False(popup.enabled);
        // The feedback words are still shown 1.9 seconds after they were set and gone 0.2 seconds
        // after that.
        Do("wait 1.2");
        Assert.True(Go("Player/UI/Text_FeedbackWords").activeSelf);
        Do("wait 0.2");
        Assert.False(Go("Player/UI/Text_FeedbackWords").activeSelf);
        NoException();
    }

    [Fact]
    public void VitalityAndSpiritDropEachThirtyGameMinutes()
    {
        Home();
        // 90 real seconds at 20 game seconds per second is 1800 game seconds, or 30 game minutes.
        // Each such wait takes one point from both vitality and spirit: first 99, then 98.
        for (int expected = 99; expected >= 98; expected--)
        {
            Do("wait 90");
            Assert.Equal((expected, expected), (Player._instance.FloatVitality, Player._instance.FloatSpirit));
            Assert.Equal(expected + "/100", Txt(Bar + "TextNum"));
        }
        NoException();
    }

    [Fact]
    public void PlayerWalksOnKeysAndMouseButNotOverTheTopPanel()
    {
        Home();
        var player = Go("Player");
        var anim = player.GetComponent<Animator>();
        // At move speed 10, holding right for 0.5 s goes from 0 to 5, and holding left for 1 s
        // goes from 5 to -5. A held mouse at x 1200 walks back to 0 and one at x 100 walks to -5,
        // and WalkDir reads 0 once a mouse hold ends.
        foreach (var (input, x, dir) in new[] { ("key RightArrow 0.5", 5f, 1), ("key LeftArrow 1", -5f, -1), ("mouse 1200 300 0.5", 0f, 0), ("mouse 100 300 0.5", -5f, 0) })
        {
            Do(input);
            Assert.Equal(x, player.transform.position.x, 3);
            Assert.Equal(dir, anim.GetInteger("WalkDir"));
        }
        // A mouse held at y 680 must not move the player, who stays at -5.
        Do("mouse 1200 680 0.5");
        Assert.Equal(-5f, player.transform.position.x, 3);

        Input.mousePosition = new Vector3(1200, 300, 0);   // released while paused, in frames without a physics step
        Input.SetMouseButton(0, true);
        // The button is held, the game is paused with Y, and the button is released while paused.
        // After unpausing with U, WalkDir must have gone back to 0 rather than stay in the walking
        // state.
        Do("wait 0.5", "key Y 0.1");
        Input.SetMouseButton(0, false);
        Do("wait 0.1", "key U 0.1");
        Assert.Equal(0, anim.GetInteger("WalkDir"));
        NoException();
    }

    [Fact]
    public void DoorsFadeAndLoadTheNextScene()
    {
        Home();
        // Walking right for 1.5 s reaches the door and shows its bubble. Clicking it starts a
        // fade-out overlay.
        Do("key RightArrow 1.5", "wait 1");
        Assert.True(Go("Player/UI/Bubble/Bubble2").activeSelf);
        Do("click Player/UI/Bubble/Bubble2");
        Assert.NotNull(Go("Player/UI/TransferClose(Clone)"));
        Do("wait 0.9");
        // About 0.9 s after the click the fade-out is nearly opaque, the fade-in overlay exists,
        // and the next scene is already loaded with the player at x 0. Both overlays are removed
        // within another 1.2 s.
        Assert.InRange(Go("Player/UI/TransferClose(Clone)").GetComponent<Image>().color.a, 0.8f, 0.95f);
        Assert.NotNull(Go("Player/UI/TransferOpen(Clone)"));
        Assert.Equal(("HousingEstateScene", 0f), (SceneManager.GetActiveScene().name, Go("Player").transform.position.x));
        Do("wait 1.2");
        Assert.Null(Go("Player/UI/TransferClose(Clone)"));
        Assert.Null(Go("Player/UI/TransferOpen(Clone)"));

        // Walking right for 1.9 s from the housing estate changes scene without a click. Money
        // stays at 1000, so this walk costs nothing.
        Do("key RightArrow 1.9", "wait 1");
        Assert.Equal(("CommercialStreetScene", 0f), (SceneManager.GetActiveScene().name, Go("Player").transform.position.x));
        Assert.Equal(2, Bub._instance.senceID);
        Assert.Equal(1000, Player._instance.IntMoney);
        NoException();
    }

    // ---------- the rules ----------

    [Fact]
    public void GameManagerRefusesBelowZeroCapsAtMaxAndRefusesZero()
    {
        Home();
        var gm = GameManager.Instance;
        // Each update is run against both vitality and spirit. -70 takes 100 to 30. -31 is refused
        // because it would end at -1, which leaves 30 and the old -70 popup. +80 is capped at 100,
        // and the popup shows the real change of +70. A change of 0 is refused and leaves +70
        // showing.
        foreach (var (update, bar) in new (Func<float, bool>, string)[] { (gm.UpdateVitality, Bar), (gm.UpdateSpirit, Top + "Slider_Spirit/") })
        {
            Assert.True(update(-70));
            Assert.False(update(-31));
            Assert.Equal(("30/100", "-70"), (Txt(bar + "TextNum"), Txt(bar + "UpdateNum")));
            Assert.True(update(80));
            Assert.False(update(0));
            Assert.Equal(("100/100", "+70"), (Txt(bar + "TextNum"), Txt(bar + "UpdateNum")));
        }

        // Money refuses a change that would end below zero but accepts one that ends at exactly 0.
        Assert.False(gm.UpdateMoney(-1001));
        Assert.Equal((1000, "$ 1000"), (gm.GetMoneyNum(), Txt(Top + "Text_Money/Text")));
        Assert.True(gm.UpdateMoney(-1000));
        Assert.Equal((0, "$ 0"), (gm.GetMoneyNum(), Txt(Top + "Text_Money/Text")));
    }

    [Fact]
    public void BarPopupIsGreenPlusOnARiseAndRedMinusOnAFall()
    {
        Home();
        var bar = Go(Bar.TrimEnd('/')).GetComponent<SliderManager>();
        var popup = Go(Bar + "UpdateNum").GetComponent<Text>();
        // Going from 100 to 75 shows -25 in red. Going from 75 to 90 with a new maximum of 120
        // shows +15 in green (30, 200, 20) and the text 90/120.
        bar.UpdateValue(75, 100);
        Assert.Equal(("-25", Color.red, "75/100"), (popup.text, popup.color, Txt(Bar + "TextNum")));
        bar.UpdateValue(90, 120);
        Assert.Equal(("+15", (Color)new Color32(30, 200, 20, 255), "90/120"), (popup.text, popup.color, Txt(Bar + "TextNum")));
    }

    [Fact]
    public void CalendarWeekdayAndClockDigits()
    {
        // Builds a Calendar with no scene. Its month Text sits on the same object, and day and
        // week get their own objects.
        var go = new GameObject("Time");
        var calendar = go.AddComponent<Calendar>();
        calendar.month = go.AddComponent<Text>();
        calendar.day = new GameObject("Day").AddComponent<Text>();
        calendar.week = new GameObject("Week").AddComponent<Text>();
        // In month 4, days 6 and 7 color the weekday green and day 8 colors it red.
        foreach (var (day, week, green) in new[] { (6, "星期六", true), (7, "星期天", true), (8, "星期一", false) })
        {
            calendar.UpdateShow(4, day);
            Assert.Equal((week, green ? Color.green : Color.red), (calendar.week.text, calendar.week.color));
        }
        // Months 13 and 0 leave the month text empty while the day is still written, and 12 is the
        // last month that gets a name.
        calendar.UpdateShow(13, 8);
        Assert.Equal(("", "8"), (calendar.month.text, calendar.day.text));
        calendar.UpdateShow(0, 8);
        Assert.Equal("", calendar.month.text);
        calendar.UpdateShow(12, 8);
        Assert.Equal("十二月", calendar.month.text);

        var clock = go.AddComponent<Clock>();
        var digits = new Text[4];
        for (int i = 0; i < 4; i++) digits[i] = new GameObject("D" + i).AddComponent<Text>();
        (clock.hour01Text, clock.hour02Text, clock.minute01Text, clock.minute02Text) = (digits[0], digits[1], digits[2], digits[3]);
        // Each digit has its own Text, so 9:05 is padded to 0,9,0,5.
        clock.UpdateShow(9, 5);
        Assert.Equal("0905", digits[0].text + digits[1].text + digits[2].text + digits[3].text);
        clock.UpdateShow(23, 59);
        Assert.Equal("2359", digits[0].text + digits[1].text + digits[2].text + digits[3].text);
    }

    [Fact]
    public void BusTakesExactlyTwoMoneyAndRefusesWithLess()
    {
        Home();
        Do("key RightArrow 1.5", "wait 1", "click Player/UI/Bubble/Bubble2", "wait 1");
        Assert.Equal("HousingEstateScene", SceneManager.GetActiveScene().name);
        // With 1 money the bus refuses the ride. The player stays in the housing estate with the
        // feedback words shown and money unchanged.
        Player._instance.IntMoney = 1;
        Do("key RightArrow 1", "wait 1", "click Player/UI/Bubble/Bubble2", "wait 1");
        Assert.Equal("金额不足！", Txt("Player/UI/Text_FeedbackWords"));
        Assert.Equal(("HousingEstateScene", 1), (SceneManager.GetActiveScene().name, Player._instance.IntMoney));

        Player._instance.IntMoney = 2;
        // Walking away and back shows the bus bubble again, and the feedback text is cleared so
        // that any new refusal would show up.
        Do("key LeftArrow 0.5", "wait 1", "key RightArrow 0.5", "wait 1");
        BubbleManager._instance.Show(BubbleType.Bus, Go("Bus"));   // shown again before it closed
        UIManager._instance.feedbackWords.text = "";
        Do("wait 0.5", "click Player/UI/Bubble/Bubble2", "wait 1");   // one ride, no second try that finds 0
        // Exactly 2 money buys one ride to school, leaving 0 and no feedback words.
        Assert.Equal(("SchoolScene", 0, ""), (SceneManager.GetActiveScene().name, Player._instance.IntMoney, Txt("Player/UI/Text_FeedbackWords")));
        NoException();
    }

    [Fact]
    public void LockScreenSnapsBackBelowY400AndSlidesOutFrom400()
    {
        NewGame();
        var bg = Go("Player/UI/ScreenSaver/BG").transform;
        // BG rests at y 70. A drag of 329 reaches 399 and snaps back, while a drag of 330 reaches
        // 400 and slides the screen away.
        Do("drag Player/UI/ScreenSaver/BG 329", "wait 1");
        Assert.Equal(70, bg.localPosition.y);
        Assert.True(Go("Player/UI/ScreenSaver").activeSelf);
        Do("drag Player/UI/ScreenSaver/BG 330");
        Do("wait 1");
        Assert.False(Go("Player/UI/ScreenSaver").activeSelf);
    }
}
