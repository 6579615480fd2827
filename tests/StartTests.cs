// Splash, menu, new game, continue, loading.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStub;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashShowsTwoLogosThenTheMenu()
    {
        // Logo1 shows at 1 second and Logo2 at 2.5 seconds with the scene still Launch; by 4.5
        // seconds the main menu is loaded.
        Do("wait 1");
        Assert.True(Engine.FindPath("Launch/Logo1").activeSelf);
        Assert.False(Engine.FindPath("Launch/Logo2").activeSelf);
        Do("wait 1.5");
        Assert.False(Engine.FindPath("Launch/Logo1").activeSelf);
        Assert.True(Engine.FindPath("Launch/Logo2").activeSelf);
        Assert.Equal("Launch", SceneManager.GetActiveScene().name);
        Do("wait 2");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuMusicLoopsAndClicksPlayAtMostTenCopies()
    {
        Do("wait 5");
        var bgm = Engine.FindPath("Audio/StartBGM").GetComponent<AudioSource>();
        Assert.True(bgm.isPlaying && bgm.loop);
        Assert.Equal(0.5f, bgm.volume);
        // Twelve clicks leave ten BtnClick copies beside the one StartBGM source, which stays
        // child 0 so the first copy is child 1.
        for (int i = 0; i < 12; i++) Do("click Canvas/Btn_Start");
        Assert.Equal(10, Engine.FindPath("Audio").GetComponentsInChildren<AudioSource>().Length - 1);
        Assert.Equal("BtnClick", Engine.FindPath("Audio").transform.GetChild(1).name);
        NoException();
    }

    [Fact]
    public void NewGameResetsTheTablesAndSavesTheStart()
    {
        // Each pair below swaps a piece of the shipped table for a piece of saved progress, so the
        // reset can be seen undoing it.
        var tables = new[] { "BubInfo", "AttributeInfoList", "GoodsInfoList", "PlayerGoodsList" };
        var progress = new[] { ("\n1,0", "\n1,1"), ("2001,强壮,0", "2001,强壮,1"), ("pizza,30", "pizza,99"), ("id", "id\n1001") };
        for (int i = 0; i < 4; i++)   // an old save: a narration played, a trait owned, a price changed, goods held
            File.WriteAllText(Path.Combine(Dir, tables[i] + ".csv"), File.ReadAllText(Path.Combine(Application.streamingAssetsPath,
                tables[i] + ".csv")).Replace(progress[i].Item1, progress[i].Item2));
        // Clicking Start alone, before the choice is confirmed, already brings each of the four
        // tables back to the shipped copy.
        Do("wait 5", "click Canvas/Btn_Start");
        Assert.True(Engine.FindPath("Canvas/Select").activeSelf);
        foreach (var table in tables)
            Assert.Equal(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, table + ".csv")),
                         File.ReadAllText(Path.Combine(Dir, table + ".csv")));
        Do("click Canvas/Select/Btn_SelectOK", "wait 0.1");
        Assert.Equal("_LoadingScene", SceneManager.GetActiveScene().name);
        // Confirming writes the start of a new save: the save flag 1, name aa, 1000 money and the
        // date 9266400, which is April 18 at 06:00.
        Assert.Equal((1, "aa", 1000, 9266400), (PlayerPrefs.GetInt("Save"), PlayerPrefs.GetString("Player_Name"),
            PlayerPrefs.GetInt("Player_Money"), PlayerPrefs.GetInt("Date")));
        Assert.Equal((100f, 50f, 4), (PlayerPrefs.GetFloat("Player_Vitality_Max"), PlayerPrefs.GetFloat("Player_Subject_OtherSub"), PlayerPrefs.GetInt("Player_Bag")));
    }

    [Fact]
    public void ContinueLoadsTheSaveOrSaysThereIsNone()
    {
        // With no save, Continue stays on the menu and opens a message box with the no-save title.
        Do("wait 5", "click Canvas/Btn_LoadSave");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains("text: UIMessage(Clone)/Title = 没有存档", Show());
        Do("click UIMessage(Clone)/BtnLeft");
        Assert.Null(Engine.FindPath("UIMessage(Clone)"));

        // Writes a save with name bb, money 321, subject scores 61 to 64, a date one day after the
        // start and 7 skill points, plus a goods list holding 1001.
        new Save().InitSave("aa", false);
        Save.Instance.SaveData("bb", 321, 61, 62, 63, 64, 4, 9266400 + 86400, 7);
        File.WriteAllText(Path.Combine(Dir, "PlayerGoodsList.csv"), "id\n1001\n");
        // The fresh data folder gets the shipped copies of the other tables so the load can read
        // them.
        foreach (var table in new[] { "AttributeInfoList", "BubInfo", "GoodsInfoList" })
            AndroidFileHelper.CopyFileFromStreamingAsset(table);
        Do("click Canvas/Btn_LoadSave", "wait 3");
        var show = Show();
        Assert.Contains("scene: HomeScene", show);
        // 9266400 + 86400 seconds is April 19 at 06:00.
        Assert.Contains("date: 4/19 06:00", show);
        Assert.Contains("money: 321", show);
        Assert.Contains("chinese: 61\nmath: 62\nenglish: 63\nothersub: 64\n", show.Replace("\r", ""));
        Assert.Contains("skillpoints: 7", show);
        Assert.Equal("bb", Player._instance.StrName);
        // The bag array has two slots; the one held item fills the first and the empty slot reads
        // 0.
        Assert.Equal(new[] { 1001, 0 }, BagReservoir._instance.temporaryGoodsArrayById);
    }

    [Fact]
    public void LoadingShowsThePlayerAndGoesHome()
    {
        // At 1.9 seconds into loading the player sprite is hidden and GM is inactive; after the
        // next 0.2 seconds the player is shown at x 0 at home, with one TransferOpen overlay.
        Do("wait 5", "click Canvas/Btn_Start", "click Canvas/Select/Btn_SelectOK", "wait 1.9");
        Time.timeScale = 4;   // several physics steps a frame
        var player = Engine.FindPath("Player");
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        Assert.False(Engine.FindPath("Player/GM").activeSelf);
        Do("wait 0.2");
        Time.timeScale = 1;
        Assert.Single(Engine.FindPath("Player/UI").GetComponentsInChildren<Transform>(), t => t.name == "TransferOpen(Clone)");
        Assert.True(player.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Engine.FindPath("Player/UI").GetComponent<Canvas>().enabled);
        Assert.True(Engine.FindPath("Player/GM").activeSelf);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.Equal(0, player.transform.position.x);
        Assert.Equal(0, Bub._instance.senceID);
        NoException();
    }
}
