// The game's own classes WorldTimer, EventManager,
// AndroidFileHelper and CommonTool.MessageBox, as the game uses them.
using System.IO;
using UnityStub;
using Xunit;

public class OwnClassesTests : GameTest
{
    /// <summary>
    /// GameSpeed 0 keeps the frame from moving the clock, so the single frame recomputes the date
    /// and time of day from exactly the given seconds.
    /// </summary>
    void ClockAt(double seconds)
    {
        WorldTimer.GameSpeed = 0;
        WorldTimer.GameSeconds = seconds;
        Engine.Frame();
    }

    [Fact]
    public void WorldTimerWorksOutTheCalendarAndTimeOfDay()
    {
        // 9266400 seconds is 107.25 days; with 90 days in January to March, day index 107 is April
        // 18, and the quarter day is 06:00, at sunrise.
        Do("wait 5", "click Canvas/Btn_Start", "click Canvas/Select/Btn_SelectOK", "wait 1");
        Assert.Equal(9266400, WorldTimer.intDate);
        var d = WorldTimer.WorldDate;
        // d is read again after each ClockAt without being fetched anew, so WorldDate is one
        // object that the timer updates in place.
        Assert.Equal((4, 18, 6, 0, 0), (d.month, d.day, d.hour, d.minute, d.second));
        Assert.Equal(TimeType.sunrise, WorldTimer.Instance.timeType);

        ClockAt(9266400 + 86400);
        Assert.Equal((4, 19), (d.month, d.day));
        // 120 days is 31 + 28 + 31 + 30, which makes it May 1 at 00:00, so one second before it is
        // April 30 at 23:59:59.
        ClockAt(120 * 86400 - 1);
        Assert.Equal((4, 30, 23, 59, 59), (d.month, d.day, d.hour, d.minute, d.second));
        ClockAt(120 * 86400);
        Assert.Equal((5, 1, 0), (d.month, d.day, d.hour));
        ClockAt(120 * 86400 + 17 * 3600);
        Assert.Equal(TimeType.sunset, WorldTimer.Instance.timeType);
        ClockAt(120 * 86400 + 19 * 3600);
        Assert.Equal(TimeType.night, WorldTimer.Instance.timeType);
        ClockAt(120 * 86400 + 5 * 3600);
        Assert.Equal(TimeType.night, WorldTimer.Instance.timeType);
    }

    [Fact]
    public void EventManagerFiresWorldSpeedEventsEveryIntervalAndOneEventsOnce()
    {
        // At speed 20, world-speed events count 1800 game seconds as 90 real seconds, which is
        // 4500 updates of 0.02: none after 4490, one after 4510 and two after 9010, while the
        // one-shot event runs only once.
        WorldTimer.GameSpeed = 20;
        var events = new EventManager();
        int always = 0, once = 0;
        events.AddEvent("HealthyDownByTime", 30 * 60, ev => always++, TimerCallType.always, true);
        events.AddEvent("once", 10, ev => once++, TimerCallType.one, false);
        for (int i = 0; i < 4490; i++) events.Update(0.02f);
        Assert.Equal((0, 1), (always, once));
        for (int i = 0; i < 20; i++) events.Update(0.02f);
        Assert.Equal(1, always);
        for (int i = 0; i < 4500; i++) events.Update(0.02f);
        Assert.Equal((2, 1), (always, once));
    }

    [Fact]
    public void CopiesKeepProgressAndATableWithoutDefaultStartsEmpty()
    {
        // Copying from streaming assets leaves a file that already exists as it is, and reading a
        // table that has no shipped default creates an empty file and returns "".
        Do("wait 5");
        string bub = Path.Combine(Dir, "BubInfo.csv");
        File.WriteAllText(bub, "id,isPlay\n1,1\n");
        AndroidFileHelper.CopyFileFromStreamingAsset("BubInfo");
        Assert.Equal("id,isPlay\n1,1\n", File.ReadAllText(bub));

        Assert.Equal("", AndroidFileHelper.ReadFileOrCreat("PlotStatus"));
        Assert.True(File.Exists(Path.Combine(Dir, "PlotStatus.csv")));
    }

    [Fact]
    public void MessageBoxWaitsForAnAnswerAndCloses()
    {
        // Result stays -1 while the box waits; BtnRight gives 1 and BtnLeft gives 0, and each
        // closes the box.
        Do("wait 5", "click Canvas/Btn_LoadSave");
        Assert.Equal(-1, CommonTool.MessageBox.Result);
        Do("click UIMessage(Clone)/BtnRight");
        Assert.Equal(1, CommonTool.MessageBox.Result);
        Assert.Null(Engine.FindPath("UIMessage(Clone)"));

        Do("click Canvas/Btn_LoadSave", "click UIMessage(Clone)/BtnLeft");
        Assert.Equal(0, CommonTool.MessageBox.Result);
        Assert.Null(Engine.FindPath("UIMessage(Clone)"));
    }
}
