// Starts the game through the example, as a player does, in a fresh engine and data folder, and
// keeps what it logs.
using System;
using System.IO;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "school-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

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

    /// <summary>A new game, at home with the lock screen slid away.</summary>
    protected void NewGameHome()
    {
        Do("wait 5", "click Canvas/Btn_Start", "click Canvas/Select/Btn_SelectOK", "wait 3",
           "drag Player/UI/ScreenSaver/BG 400", "wait 2");
    }

    protected void NoException() => Assert.DoesNotContain("Exception", Log);

    public void Dispose()
    {
        Console.SetOut(console);
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
