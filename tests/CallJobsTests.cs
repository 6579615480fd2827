// Audio calls, item table, achievements, floating value, pointer
// over UI, saved-data calls, screen effects; then the rules they rest on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonTool;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class CallJobsTests : GameTest
{
    /// <summary>
    /// The item table the game reads from its streaming assets; tests that rewrite it run inside
    /// KeepingItemTable so every later test starts from the same bytes.
    /// </summary>
    static readonly string ItemTable = Path.Combine(Application.streamingAssetsPath, "ObjectsInfoList.csv");


    /// <summary>
    /// Counts the AudioSource children under Audio whose name equals the clip, which is how these
    /// tests see how many copies of a sound exist at once.
    /// </summary>
    int Copies(string clip) => Engine.FindPath("Audio").GetComponentsInChildren<AudioSource>().Count(s => s.name == clip);

    /// <summary>Runs body and puts the item table in the build output back as it was.</summary>
    static void KeepingItemTable(Action body)
    {
        // The bytes are read before body runs, so the finally block can put them back even when an
        // assertion inside body throws.
        var original = File.ReadAllBytes(ItemTable);
        try { body(); }
        finally { File.WriteAllBytes(ItemTable, original); }
    }

    /// <summary>
    /// Music can be paused and resumed, stopped effects free their slots, and the housing estate
    /// plays its bird sound once and removes it on the way home.
    /// </summary>
    [Fact]
    public void AudioCallsAndTheBirdsAtTheHousingEstate()
    {
        // Five seconds takes the game from the splash to the main menu, where StartBGM is playing.
        Do("wait 5", "send Audio PauseAudio StartBGM");
        var bgm = Engine.FindPath("Audio/StartBGM").GetComponent<AudioSource>();
        Assert.False(bgm.isPlaying);
        Do("send Audio BGMReplay", "send Audio BGMSetVolume 0.2");
        Assert.True(bgm.isPlaying);
        Assert.Equal(0.2f, bgm.volume);
        // Ten play-and-stop rounds, each followed by a short wait so the stopped copy is removed,
        // end with no BtnClick copy left.
        for (int i = 0; i < 10; i++) Do("send Audio PlayEffect BtnClick", "send Audio StopAudio BtnClick", "wait 0.02");
        Assert.Equal(0, Copies("BtnClick"));
        Do("send Audio PlayEffect BtnClick", "wait 0.02");   // stopping gave back each play
        Assert.Equal(1, Copies("BtnClick"));

        // Starts a new game, slides the lock screen away, walks right for 1.5 seconds and clicks
        // the bubble before it has finished appearing.
        Do("click Canvas/Btn_Start", "click Canvas/Select/Btn_SelectOK", "wait 3",
           "drag Player/UI/ScreenSaver/BG 400", "wait 2", "key RightArrow 1.5", "click Player/UI/Bubble/Bubble2");
        Assert.Contains("not shown: Player/UI/Bubble/Bubble2", Log);   // the bubble is still coming in
        // Half a second later the bubble can be clicked, and it carries the player to the housing
        // estate.
        Do("wait 0.5", "click Player/UI/Bubble/Bubble2", "wait 1");
        Assert.Equal("HousingEstateScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // On arrival the bird sound plays once, not looping, at volume 0.5.
        Assert.Contains("audio: Bird playing True loop False volume 0.5", Show());
        // Walking back and clicking the bubble returns home; no Bird copy survives the move, and
        // the music resumed by BGMReplay is still playing.
        Do("key LeftArrow 1.5", "wait 0.5", "click Player/UI/Bubble/Bubble2", "wait 1");
        Assert.Contains("scene: HomeScene", Show());
        Assert.Equal(0, Copies("Bird"));
        Assert.True(bgm.isPlaying);
        NoException();
    }

    /// <summary>
    /// Loads the shipped table of two rows, looks rows up by id and by name, writes the table back
    /// under a culture that uses a decimal comma, and reloads it twice.
    /// </summary>
    [Fact]
    public void ItemTableLoadsIsQueriedAndWrittenBackWithEveryRow() => KeepingItemTable(() =>
    {
        NewGame();
        var info = GameObjectsInfo._instance;
        Assert.Equal(2, info.AllObjectsCount());
        Assert.Equal((30f, "香喷喷的披萨"), (info.QueryData(1001).price_buy, info.QueryData(1001).infoForPlayer));
        // Looking up by name returns the very row object that the id lookup returns.
        Assert.Same(info.QueryData(1002), info.QueryData("鱼丸"));

        // Under this culture a culture-sensitive writer would turn 12.5 into "12,5", which adds a
        // field to a comma-separated row; the field-by-field comparison below would catch that.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a comma before decimals
        info.QueryData(1001).price_buy = 12.5f;
        Do("send Player/GM UpdateDatabase");
        // A second component becomes GameObjectsInfo._instance after one frame, so the newest
        // component replaces the old one.
        var again = new GameObject("Again").AddComponent<GameObjectsInfo>();
        Do("wait 0.02");
        Assert.Same(again, GameObjectsInfo._instance);
        Assert.Equal(2, again.AllObjectsCount());
        // Each field of both rows, including the changed price of 12.5, must read back from the
        // written file exactly as it was held in memory.
        foreach (int id in new[] { 1001, 1002 })
        {
            GameObjectsInfo.ObjectInfo a = info.QueryData(id), b = again.QueryData(id);
            Assert.Equal((a.name, a.icon_name, a.ObjectType, a.price_buy, a.vitality, a.spirit, a.infoForPlayer),
                         (b.name, b.icon_name, b.ObjectType, b.price_buy, b.vitality, b.spirit, b.infoForPlayer));
        }

        // The removed row is gone at once; UpdateDatabase then writes a table without it, and a
        // third component loaded by calling Init directly sees one row.
        again.RemoveData(1001);
        Assert.Null(again.QueryData(1001));
        again.UpdateDatabase();
        var third = new GameObject("Third").AddComponent<GameObjectsInfo>();
        third.Init();
        Assert.Equal(1, third.AllObjectsCount());
        Assert.NotNull(third.QueryData(1002));
        NoException();
    });

    /// <summary>
    /// The note panel of the phone lists an achievement titled test whose status is Earn.
    /// </summary>
    [Fact]
    public void TheNotePanelShowsTheTestAchievement()
    {
        NewGameHome();
        OpenPhone("Btn_Note");
        Do("wait 0.5");
        var show = Show();
        Assert.Contains("text: Player/UI/Phone/Phone/Panel3/Achievement(Clone)/Title = test", show);
        // Dropping carriage returns lets the "\n" match on any line ending, and that newline makes
        // sure the status is exactly Earn, not a longer text that begins with it.
        Assert.Contains("text: Player/UI/Phone/Phone/Panel3/Achievement(Clone)/Status = Earn\n", show.Replace("\r", ""));
        NoException();
    }

    /// <summary>
    /// Tips.Show creates an EffectValue clone with the given text; it stands at local y 40 after
    /// 0.3 seconds and is destroyed by 0.8 seconds.
    /// </summary>
    [Fact]
    public void AFloatingValueRisesAndIsDestroyed()
    {
        NewGame();
        Do("send Player/UI/Tips Show 加油", "wait 0.1");
        var value = Engine.FindPath("Player/UI/Tips/EffectValue(Clone)");
        Assert.Equal("加油", value.GetComponent<Text>().text);
        Do("wait 0.2");
        Assert.Equal(40, value.transform.localPosition.y);
        Do("wait 0.5");
        Assert.Null(Engine.FindPath("Player/UI/Tips/EffectValue(Clone)"));
        NoException();
    }

    /// <summary>
    /// A one-second press at (1200, 700) on the 1280 by 720 screen lands on the top panel, so the
    /// player stays at x 0 and the pointer counts as over UI.
    /// </summary>
    [Fact]
    public void APressOverTheTopPanelIsOverUIAndDoesNotWalk()
    {
        NewGameHome();
        Do("mouse 1200 700 1");
        Assert.Equal(0, Engine.FindPath("Player").transform.position.x);
        Assert.True(TouchUI.IsPointerOverGameObject());
        // The same press at screen height 360 is over the world, so the player walks to x 10
        // (compared with zero decimal places) and the pointer is not over UI.
        Do("mouse 1200 360 1");
        Assert.Equal(10, Engine.FindPath("Player").transform.position.x, 0);
        Assert.False(TouchUI.IsPointerOverGameObject());
    }

    /// <summary>
    /// The GM reset marks every narration as played, and the goods list and saved preferences both
    /// survive a write and a fresh read.
    /// </summary>
    [Fact]
    public void SavedDataCallsClearMarkAndWriteBack()
    {
        NewGame();
        Do("send Player/GM reset");
        // Empty entries are dropped so a trailing newline is not counted as a row, and Skip(1)
        // drops the header, leaving the 14 narration rows.
        var rows = File.ReadAllText(Path.Combine(Dir, "BubInfo.csv")).Split('\n', StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();
        Assert.Equal(14, rows.Count);
        Assert.All(rows, r => Assert.EndsWith(",1", r));
        Assert.Equal(1, BubInfo._instance.getBubIsplayById(704));

        // The list keeps its order and the repeated 1002 through a write to the file and a new
        // component's read, and that read is already done when AddComponent returns.
        PlayerGoodsInfo._instance.UpdatePlayerGoodsIdList(new[] { 1002, 1001, 1002 });
        PlayerGoodsInfo._instance.UpdateDatabase();
        var back = new GameObject("Back").AddComponent<PlayerGoodsInfo>();
        Assert.Equal(new[] { 1002, 1001, 1002 }, back.playerGoodsIdList);

        // DeleteAll leaves every asked key at its default (0, "" and 0) and removes the player
        // keys from the PlayerPrefs.json file in the data folder.
        Save.Instance.DeleteAll();
        Assert.Equal((0, "", 0f), (PlayerPrefs.GetInt("Save"), PlayerPrefs.GetString("Player_Name"), PlayerPrefs.GetFloat("Player_Vitality")));
        Assert.DoesNotContain("Player", File.ReadAllText(Path.Combine(Dir, "PlayerPrefs.json")));
        NoException();
    }

    [Fact]
    public void ScreenEffectsPassTheImageFadeDoorsAndSetTheHitThreshold()
    {
        NewGameHome();
        // With a threshold of 0.01, pixels of the Glasses image that are almost fully transparent
        // do not take clicks.
        Assert.Equal(0.01f, Engine.FindPath("Player/UI/Panel_Top/Panel_Time/Glasses").GetComponent<Image>().alphaHitTestMinimumThreshold);

        var effect = Engine.FindPath("Main Camera").GetComponent<ColorAdjustEffect>();
        // With the shader built with false, the effect copies the render source straight through
        // with no material.
        effect.shader = new Shader("ColorAdjust", false);
        Do("wait 0.02");
        Assert.Same(Engine.RenderSource, Engine.RenderTarget.blitSource);
        Assert.Null(Engine.RenderTarget.blitMaterial);
        // With the shader built with true, the blit goes through a ColorAdjust material that
        // carries the brightness as _Brightness.
        effect.shader = new Shader("ColorAdjust", true);
        effect.brightness = 1.5f;
        Do("wait 0.02");
        Assert.Same(Engine.RenderSource, Engine.RenderTarget.blitSource);
        Assert.Equal(1.5f, Engine.RenderTarget.blitMaterial.GetFloat("_Brightness"));
        Assert.Equal("ColorAdjust", Engine.RenderTarget.blitMaterial.shader.name);

        // Moving from home through the bubble shows TransferClose at about half alpha after 0.5
        // seconds; a second later it is gone and TransferOpen is at about 0.8, and 0.9 seconds
        // after that it is gone as well.
        Do("key RightArrow 1.5", "wait 0.5", "click Player/UI/Bubble/Bubble2", "wait 0.5");
        var close = Engine.FindPath("Player/UI/TransferClose(Clone)").GetComponent<Image>();
        Assert.InRange(close.color.a, 0.45f, 0.55f);
        Do("wait 0.5");
        Assert.Null(Engine.FindPath("Player/UI/TransferClose(Clone)"));
        var open = Engine.FindPath("Player/UI/TransferOpen(Clone)").GetComponent<Image>();
        Assert.InRange(open.color.a, 0.75f, 0.85f);
        Do("wait 0.9");
        Assert.Null(Engine.FindPath("Player/UI/TransferOpen(Clone)"));
        NoException();
    }

    // ---------- the rules these jobs rest on ----------

    [Fact]
    public void PlayEffectRefusesTheEleventhCopyUntilDestroyAudioAndNullBgmOnlyStopsTheMusic()
    {
        // Ten copies of one effect is the limit; an eleventh call returns the tenth copy instead
        // of adding one, DestroyAudio frees a slot after a frame, and PlayBGM with no name removes
        // only the menu music.
        Do("wait 5");
        var audio = AudioCtrl.Instance;
        var first = audio.PlayEffect("BtnClick");
        for (int i = 0; i < 9; i++) audio.PlayEffect("BtnClick");
        var tenth = audio.PlayEffect("BtnClick");
        // The refused call hands back the same object as the tenth copy, so the count stays at 10.
        Assert.Same(tenth, audio.PlayEffect("BtnClick"));
        Assert.Equal(10, Copies("BtnClick"));

        audio.DestroyAudio(first);
        Do("wait 0.02");
        Assert.Equal(9, Copies("BtnClick"));
        // With a slot free, the next call makes a new copy rather than reusing the tenth.
        Assert.NotSame(tenth, audio.PlayEffect("BtnClick"));
        Assert.Equal(10, Copies("BtnClick"));

        // StartBGM is gone after this call while the ten BtnClick copies remain as the only
        // children of Audio.
        Do("send Audio PlayBGM", "wait 0.02");
        Assert.Equal(0, Copies("StartBGM"));
        Assert.Equal(10, Engine.FindPath("Audio").transform.childCount);
        NoException();
    }

    [Fact]
    public void ItemLookupByNameTakesTheLastMatchAndUnknownTypesAreGoods() => KeepingItemTable(() =>
    {
        // There is a header row and then three rows, named a, b and a, typed Buff, goods and
        // Potion.
        File.WriteAllText(ItemTable, "head\n1,a,i,Buff,1,0,0,0,0,0,0,0,0,empty,0,x\n2,b,i,goods,1,0,0,0,0,0,0,0,0,empty,0,x\n3,a,i,Potion,1,0,0,0,0,0,0,0,0,empty,0,x\n");
        var info = new GameObject("Items").AddComponent<GameObjectsInfo>();
        info.Init();
        // The name a matches rows 1 and 3, and the lookup returns row 3, the last match.
        Assert.Same(info.QueryData(3), info.QueryData("a"));
        Assert.Null(info.QueryData("c"));
        Assert.Equal(GameObjectsInfo.ObjectType.Buff, info.QueryData(1).ObjectType);
        // Neither "goods" nor "Potion" is taken as a type of its own; both rows come out as Goods,
        // while the exact name Buff is kept.
        Assert.Equal(GameObjectsInfo.ObjectType.Goods, info.QueryData(2).ObjectType);
        Assert.Equal(GameObjectsInfo.ObjectType.Goods, info.QueryData(3).ObjectType);
        // Removing an id that is not there throws nothing and leaves all three rows.
        info.RemoveData(99);
        Assert.Equal(3, info.AllObjectsCount());
    });

    /// <summary>
    /// A second achievement with an existing name is logged and skipped, keeping the first one's
    /// text, and a dependency name resolves to the stored achievement object.
    /// </summary>
    [Fact]
    public void CreateAchievementSkipsARepeatedNameAndLinksDependencies()
    {
        Do("wait 5", "click Canvas/Btn_Start", "click Canvas/Select/Btn_SelectOK", "wait 0.1");
        var panel = Engine.FindPath("Player/UI/Phone/Phone/Panel3");
        var manager = panel.GetComponent<AchievementManager>();
        manager.CreateAchievement("a", "first", "");
        manager.CreateAchievement("a", "second", "Earn");
        manager.CreateAchievement("b", "needs a", "", new[] { "a" });
        Assert.Equal(2, panel.transform.childCount);
        Assert.Equal("first", panel.transform.GetChild(0).Find("Description").GetComponent<Text>().text);
        Assert.Equal("needs a", panel.transform.GetChild(1).Find("Description").GetComponent<Text>().text);
        Assert.Contains("id :a already exist", Log);
        // The achievement dictionary and the dependency list are private instance fields, so they
        // are read by reflection.
        object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        var achievements = (Dictionary<string, Achievement>)Field(manager, "Achievement_dic");
        // Achievement b holds exactly one dependency, the same object stored under a.
        Assert.Same(achievements["a"], Assert.Single((List<Achievement>)Field(achievements["b"], "dependencies")));
        NoException();
    }

    /// <summary>
    /// The static check by screen position and the instance check against the UI canvas agree:
    /// (640, 700) is over the top panel and (640, 360) is not.
    /// </summary>
    [Fact]
    public void TouchUIIsTrueOverTheTopPanelAndFalseOverTheWorld()
    {
        NewGame();
        var canvas = Engine.FindPath("Player/UI").GetComponent<Canvas>();
        var panel = new Vector2(640, 700);
        var world = new Vector2(640, 360);
        Assert.True(TouchUI.IsPointerOverGameObject(panel));
        Assert.True(new TouchUI().IsPointerOverGameObject(canvas, panel));
        Assert.False(TouchUI.IsPointerOverGameObject(world));
        Assert.False(new TouchUI().IsPointerOverGameObject(canvas, world));
    }
}
