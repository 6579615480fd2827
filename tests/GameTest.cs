// Starts the game through the example, as a player does, in a fresh engine and data folder, and
// keeps what it logs.
using System;
using System.Globalization;
using System.IO;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "school-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    protected GameTest()
    {
        Console.SetOut(log);
        Game.Start(Dir);
    }

    /// <summary>Everything logged so far.</summary>
    protected string Log => log.ToString();

    protected void Do(params string[] commands)
    {
        foreach (var c in commands) Game.Execute(c);
    }

    /// <summary>What the show command prints.</summary>
    protected string Show()
    {
        int from = log.GetStringBuilder().Length;
        Game.Execute("show");
        return log.ToString().Substring(from);
    }

    /// <summary>A new game, loaded: at home behind the lock screen.</summary>
    protected void NewGame() => Do("wait 5", "click Canvas/Btn_Start", "click Canvas/Select/Btn_SelectOK", "wait 3");

    /// <summary>A new game, at home with the lock screen slid away.</summary>
    protected void NewGameHome()
    {
        NewGame();
        Do("drag Player/UI/ScreenSaver/BG 400", "wait 2");
    }

    protected static bool Active(string path) => UnityStub.Engine.FindPath(path).activeInHierarchy;

    protected const string PhonePanels = "Player/UI/Phone/Phone/Panel";

    /// <summary>The bag's phone item, Open, then one of Panel1's buttons.</summary>
    protected void OpenPhone(string button)
    {
        Do("click Player/UI/Panel_Top/Btn_Bag", "wait 1", "click Player/UI/Bag/Bag/PhoneItem", "wait 1");
        Assert.True(Active(PhonePanels + "0"));
        Do("click " + PhonePanels + "0/Btn_Open");
        Assert.True(Active(PhonePanels + "1") && !Active(PhonePanels + "0"));
        Do("click " + PhonePanels + "1/" + button);
    }

    protected void NoException() => Assert.DoesNotContain("Exception", Log);

    public void Dispose()
    {
        Console.SetOut(console);
        CultureInfo.CurrentCulture = culture;
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
