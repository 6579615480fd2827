// The scenes' contents: the objects, components, inspector values and
// inspector-wired buttons that the Unity scenes and prefabs would hold.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStub;

namespace Example
{
    /// <summary>
    /// Builds the scene contents in code and registers one builder per scene with the engine.
    /// Register must run first: BuildPrefabs fills the static prefab fields, and the builders copy
    /// those references into doors, interactive objects, the bag, the phone and the tips. Scenes 0
    /// to 2 are Launch, MainMenu and _LoadingScene, and each non-Empty SceneName value is
    /// registered at build index 2 plus its number. Each builder creates GameObjects, attaches game
    /// components and wires their fields and button listeners. The loading scene also builds the
    /// Player hierarchy with its UI and an inactive manager object, while each play scene starts
    /// from PlayScene and places doors and interactive objects along x.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Set once by BuildPrefabs and read by Door, Thing and BuildPlayer; a builder run before
        /// Register would copy nulls.
        /// </summary>
        static GameObject transferClose, transferOpen, bagPrefab, attributeItemPrefab, achievementPrefab, effectValuePrefab;
        static GoodsItem goodsItemPrefab;

        /// <summary>Builds the prefabs and registers every scene by build index and name.</summary>
        public static void Register()
        {
            // Prefabs come first because the builders hold on to these references.
            BuildPrefabs();
            Engine.RegisterScene(0, "Launch", BuildLaunch);
            Engine.RegisterScene(1, "MainMenu", BuildMainMenu);
            Engine.RegisterScene(2, "_LoadingScene", BuildLoading);
            // Example: a SceneName with value 1 lands at build index 3, just after _LoadingScene.
            // Empty is skipped, so it has no scene.
            foreach (SceneName s in Enum.GetValues(typeof(SceneName)))
                if (s != SceneName.Empty) Engine.RegisterScene(2 + (int)s, s.ToString(), Builder(s));
        }

        static Action Builder(SceneName s)
        {
            switch (s)
            {
                case SceneName.BuildingSiteScene: return BuildBuildingSite;
                case SceneName.ClassScene: return BuildClass;
                case SceneName.CommercialStreetScene: return BuildCommercialStreet;
                case SceneName.GymScene: return BuildGym;
                case SceneName.HomeScene: return BuildHome;
                case SceneName.HousingEstateScene: return BuildHousingEstate;
                case SceneName.LibraryInsideScene: return BuildLibraryInside;
                case SceneName.LibraryOutSideScene: return BuildLibraryOutside;
                case SceneName.SchoolScene: return BuildSchool;
                // Every value not listed, GymOutside among them, falls through to the gym-outside
                // builder.
                default: return BuildGymOutside;
            }
        }

        // ---------- small helpers ----------

        static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
        {
            var go = new GameObject(name);
            // The parent is set before the position, so x and y are relative to the parent.
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, 0);
            // Objects start active unless asked otherwise, so hidden panels are created inactive
            // here.
            if (!active) go.SetActive(false);
            return go;
        }

        static Text Txt(GameObject parent, string name) => Obj(name, parent).AddComponent<Text>();

        static Image Img(GameObject parent, string name, float y = 0, bool active = true) => Obj(name, parent, 0, y, active).AddComponent<Image>();

        static Button Btn(GameObject parent, string name, UnityAction onClick = null)
        {
            var b = Obj(name, parent).AddComponent<Button>();
            // The listener is optional; several buttons get their behaviour from a component added
            // afterwards or from a listener added later, such as Btn_Bag at the end of the bag
            // section.
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        static GameObject UICanvas(string name)
        {
            var go = Obj(name);
            go.AddComponent<Canvas>();
            // Canvases get a GraphicRaycaster alongside the Canvas.
            go.AddComponent<GraphicRaycaster>();
            return go;
        }

        static GameObject MainCamera()
        {
            // The name "Main Camera" is part of the path Game.Show reads the rain state from.
            var go = Obj("Main Camera");
            go.AddComponent<Camera>();
            return go;
        }

        static Sprite[] Sprites(string prefix, int count)
        {
            var sprites = new Sprite[count];
            // Names are the prefix plus the index: Sprites("study", 3) gives study0, study1 and
            // study2.
            for (int i = 0; i < count; i++) sprites[i] = new Sprite(prefix + i);
            return sprites;
        }

        /// <summary>An object at x with a 2x2 trigger and the component T.</summary>
        static T Trigger<T>(string name, float x, GameObject parent = null) where T : Component
        {
            // The trigger is a 2 by 2 box centred on x at height 0, placed relative to the parent
            // when one is given.
            var go = Obj(name, parent, x);
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(2, 2);
            box.isTrigger = true;
            return go.AddComponent<T>();
        }

        static T Door<T>(string name, float x, SceneName target) where T : Door
        {
            var door = Trigger<T>(name, x);
            // Doors carry the destination scene plus the shared fade prefabs.
            door.m_SceneName = target;
            door.Effect_Transfer_Close = transferClose;
            door.Effect_Transfer_Open = transferOpen;
            return door;
        }

        static T Thing<T>(string name, float x, GameObject parent = null) where T : Interactive
        {
            var thing = Trigger<T>(name, x, parent);
            // Interactive objects get the same fade prefabs as doors but no destination scene.
            thing.Effect_Transfer_Close = transferClose;
            thing.Effect_Transfer_Open = transferOpen;
            return thing;
        }

        /// <summary>What every play scene holds: the camera with its effects and the background.</summary>
        static void PlayScene()
        {
            var cam = MainCamera();
            // Rain starts inactive, so Game.Show reports it "off" until something switches it on;
            // CameraEffect holds the reference.
            var rain = Obj("Rain", cam, active: false);
            cam.AddComponent<CameraEffect>().m_rain_effect = rain;
            cam.AddComponent<ColorAdjustEffect>();

            var bg = Obj("Background");
            bg.AddComponent<SpriteRenderer>();
            var background = bg.AddComponent<Background>();
            // The background gets three sprites, each named after its field.
            background.SunrizeBG = new Sprite("SunrizeBG");
            background.SunsetBG = new Sprite("SunsetBG");
            background.NightBG = new Sprite("NightBG");
        }

        // ---------- prefabs ----------

        static GameObject TransferPrefab(string name, int startFade, int endFade)
        {
            var go = Engine.Prefab(name);
            go.AddComponent<Image>();
            var t = go.AddComponent<Transfer>();
            // StartFade and EndFade take the pair of values passed in; see BuildPrefabs for the
            // two uses.
            t.StartFade = startFade;
            t.EndFade = endFade;
            return go;
        }

        static void BuildPrefabs()
        {
            // The close transfer goes from 0 to 1 and the open transfer from 1 to 0.
            transferClose = TransferPrefab("TransferClose", 0, 1);
            transferOpen = TransferPrefab("TransferOpen", 1, 0);

            bagPrefab = Engine.Prefab("Bag");
            // The bag prefab sits 650 units below its parent's origin at 60 percent scale.
            bagPrefab.transform.localPosition = new Vector3(0, -650, 0);
            bagPrefab.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            var bagItem = bagPrefab.AddComponent<BagItem>();
            Btn(bagPrefab, "PhoneItem");
            Btn(bagPrefab, "MapItem");
            // Two grids are children of the prefab; the error image is also a child, referenced by
            // BagItem.
            bagItem.bagGrids = new[] { Obj("Grid0", bagPrefab), Obj("Grid1", bagPrefab) };
            bagItem.ErrorImage = Img(bagPrefab, "ErrorImage").gameObject;

            var goodsItem = Engine.Prefab("GoodsItem");
            goodsItem.AddComponent<Image>();
            goodsItem.AddComponent<Button>();
            // The field keeps the GoodsItem component, not its GameObject, because
            // BagControl.goodsItemPrefab takes that component.
            goodsItemPrefab = goodsItem.AddComponent<GoodsItem>();

            attributeItemPrefab = Engine.Prefab("AttributeItem");
            attributeItemPrefab.AddComponent<RectTransform>();
            var attributeItem = attributeItemPrefab.AddComponent<AttributeItem>();
            attributeItem.nameText = Txt(attributeItemPrefab, "Name");
            attributeItem.attributeText = Txt(attributeItemPrefab, "Attribute");
            attributeItem.describeText = Txt(attributeItemPrefab, "Describe");

            achievementPrefab = Engine.Prefab("Achievement");
            // The achievement prefab only has its three Text children; no component on it is wired
            // here.
            Txt(achievementPrefab, "Title");
            Txt(achievementPrefab, "Description");
            Txt(achievementPrefab, "Status");

            effectValuePrefab = Engine.Prefab("EffectValue");
            var text = effectValuePrefab.AddComponent<Text>();
            // EffectValue's text points at the Text on its own object.
            effectValuePrefab.AddComponent<EffectValue>().text = text;
        }

        /// <summary>The message box that CommonTool.MessageBox loads from Resources.</summary>
        public static GameObject UIMessagePrefab()
        {
            var box = Engine.Prefab("UIMessage");
            box.AddComponent<Canvas>();
            var msg = box.AddComponent<UIMessage>();
            msg.Title = Txt(box, "Title");
            msg.Content = Txt(box, "Content");
            msg.BtnLeft = Btn(box, "BtnLeft");
            // Each button label is a child of its button, and both are stored on UIMessage.
            msg.Txt_Left = Txt(msg.BtnLeft.gameObject, "Txt_Left");
            msg.BtnRight = Btn(box, "BtnRight");
            msg.Txt_Right = Txt(msg.BtnRight.gameObject, "Txt_Right");
            return box;
        }

        // ---------- Launch, MainMenu, _LoadingScene ----------

        static void BuildLaunch()
        {
            var go = Obj("Launch");
            var launch = go.AddComponent<Launch>();
            launch.Logo1GO = Img(go, "Logo1").gameObject;
            // Logo1 starts shown and Logo2 hidden.
            launch.Logo2GO = Img(go, "Logo2", active: false).gameObject;
            MainCamera().AddComponent<TestCamera>();
        }

        static void BuildMainMenu()
        {
            var audio = Obj("Audio");
            audio.AddComponent<AudioCtrl>();
            var volume = audio.AddComponent<AudioVolume>();
            // Background music and bird sounds are set to half volume, and the button-press sound
            // to full volume.
            volume.GameBGM = 0.5f;
            volume.ButtonDownVolume = 1;
            volume.BirdVolume = 0.5f;
            Obj("MainMenuGM").AddComponent<MainMenuGM>();
            MainCamera();
            Obj("EventSystem").AddComponent<EventSystem>();

            var canvas = UICanvas("Canvas");
            var start = Btn(canvas, "Btn_Start").gameObject.AddComponent<Btn_Start>();
            Btn(canvas, "Btn_LoadSave").gameObject.AddComponent<Btn_LoadSave>();
            // The name-and-sex form starts hidden and is handed to Btn_Start; Btn_SelectOK gets
            // the name input and sex objects.
            var select = Obj("Select", canvas, active: false);
            var inputName = Obj("InputName", select);
            var sex = Obj("Sex", select);
            var ok = Btn(select, "Btn_SelectOK").gameObject.AddComponent<Btn_SelectOK>();
            ok.InputNameGO = inputName;
            ok.SexGO = sex;
            start.SelectGO = select;
        }

        static void BuildLoading()
        {
            var loading = Obj("Loading");
            loading.AddComponent<StartPlot>();
            var wipe = loading.AddComponent<StartWipe>();
            // Leaving the loading scene leads to HomeScene at x 0, with the open fade.
            wipe.m_SceneName = SceneName.HomeScene;
            wipe.p_PosX = 0;
            wipe.Effect_Transfer_Open = transferOpen;
            // The Player hierarchy is built only here, in scene 2; Game.Show finds it by the root
            // name "Player".
            BuildPlayer();
        }

        // ---------- the persistent Player ----------

        static void BuildPlayer()
        {
            var player = Obj("Player");
            player.AddComponent<Player>();
            player.AddComponent<Animator>();
            // The sprite renderer starts disabled, and the collider is 1 wide and 2 tall.
            player.AddComponent<SpriteRenderer>().enabled = false;
            player.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            player.AddComponent<DontDestroyObject>();
            // The WorldTimer lives on the Player, and Game.Show reads its date.
            player.AddComponent<WorldTimer>();
            player.AddComponent<EventSystem>();

            var ui = Obj("UI", player);
            // The UI canvas starts disabled.
            ui.AddComponent<Canvas>().enabled = false;
            ui.AddComponent<GraphicRaycaster>();
            var uiManager = ui.AddComponent<UIManager>();

            // top panel: bars, money, date and time, speed and bag buttons
            var top = Obj("Panel_Top", ui, 0, 310);
            top.AddComponent<Image>();
            ((RectTransform)top.transform).sizeDelta = new Vector2(1280, 100);
            // Both bars share one layout: a Slider with SliderManager and the children TextNum,
            // UpdateNum and Icon.
            foreach (var name in new[] { "Slider_Vitality", "Slider_Spirit" })
            {
                var slider = Obj(name, top);
                slider.AddComponent<Slider>();
                slider.AddComponent<SliderManager>();
                Txt(slider, "TextNum");
                Txt(slider, "UpdateNum");
                Img(slider, "Icon");
            }
            var moneyGo = Obj("Text_Money", top);
            var money = moneyGo.AddComponent<TextManager>();
            // TextManager holds only the money's own Text; the icon and update text are plain
            // children.
            money.textNum = Txt(moneyGo, "Text");
            Img(moneyGo, "Icon");
            Txt(moneyGo, "UpdateNum");

            var time = Obj("Panel_Time", top);
            var calendarGo = Obj("Calendar", time);
            var calendar = calendarGo.AddComponent<Calendar>();
            calendar.month = Txt(calendarGo, "Month");
            calendar.day = Txt(calendarGo, "Day");
            calendar.week = Txt(calendarGo, "Week");
            var clockGo = Obj("Clock", time);
            var clock = clockGo.AddComponent<Clock>();
            clock.hour01Text = Txt(clockGo, "Hour01");
            clock.hour02Text = Txt(clockGo, "Hour02");
            clock.minute01Text = Txt(clockGo, "Minute01");
            clock.minute02Text = Txt(clockGo, "Minute02");
            var glasses = Obj("Glasses", time);
            var glassesButton = glasses.AddComponent<Button>();
            glasses.AddComponent<Image>();
            glasses.AddComponent<IrregularButton>();
            var speedUp = glasses.AddComponent<SpeedUp>();
            // Btn_Glasses refers to the Button on the same Glasses object, which also carries
            // IrregularButton and the two points.
            speedUp.Btn_Glasses = glassesButton;
            speedUp.point1 = Obj("Point1", glasses);
            speedUp.point2 = Obj("Point2", glasses);

            Btn(top, "Btn_SpeedOn").gameObject.AddComponent<Btn_SpeedOn>();
            Btn(top, "Btn_SpeedUp").gameObject.AddComponent<Btn_SpeedUp>();
            // The bag button is kept so the bag's Show listener can be added once the bag exists,
            // further down.
            var bagButton = Btn(top, "Btn_Bag");

            Obj("Text_FeedbackWords", ui, active: false).AddComponent<Text>();

            // door and furniture bubbles
            var bubble = Obj("Bubble", ui);
            var bubbles = bubble.AddComponent<BubbleManager>();
            bubbles.bubbleSprite = new[] { new Sprite("Bubble_Door"), new Sprite("Bubble_Interactive") };
            // Three bubble images start hidden at y 1000, and the bubble sprites hold two entries;
            // only the third image gets a Button.
            bubbles.bubbleImage = new[] { Img(bubble, "Bubble0", 1000, false), Img(bubble, "Bubble1", 1000, false), Img(bubble, "Bubble2", 1000, false) };
            bubbles.bubbleImage[2].gameObject.AddComponent<Button>();

            // lock screen
            var saverGo = Obj("ScreenSaver", ui, active: false);
            var saver = saverGo.AddComponent<ScreenSaver>();
            saver.screenSaverBG = Img(saverGo, "BG", 70);
            saver.DataText = Txt(saverGo, "DataText");
            uiManager.screenSaver = saver;

            // report card
            var reportGo = Obj("Panel_schoolReport", ui, active: false);
            var report = reportGo.AddComponent<SchoolReport>();
            report.ChineseScoreText = Txt(reportGo, "Text_Chinese");
            report.MathScoreText = Txt(reportGo, "Text_Math");
            report.EnglishScoreText = Txt(reportGo, "Text_English");
            report.OtherScoreText = Txt(reportGo, "Text_Other");
            report.CountScoreText = Txt(reportGo, "Text_Count");
            // The close listener hides the report panel directly through the captured object, with
            // no component involved.
            Btn(reportGo, "Btn_Close", () => reportGo.SetActive(false));
            uiManager.schoolReport = report;

            // study / gym / library panel
            var panelGo = Obj("InteractionPanel", ui, active: false);
            var panel = panelGo.AddComponent<InteractionPanel>();
            // Three images and three sprites each for study and gym.
            panel.imageArray = new[] { Img(panelGo, "Image0"), Img(panelGo, "Image1"), Img(panelGo, "Image2") };
            panel.studySpriteArray = Sprites("study", 3);
            panel.GymSpriteArray = Sprites("gym", 3);
            panel.EndButton = Btn(panelGo, "Btn_End");

            // bag
            var bagGo = Obj("Bag", ui, active: false);
            var bag = bagGo.AddComponent<BagControl>();
            // BagControl gets the one bag prefab built in BuildPrefabs.
            bag.bagPrefabs = new[] { bagPrefab };
            bag.goodsItemPrefab = goodsItemPrefab;
            var goodsGo = Obj("GoodsPanel", bagGo, active: false);
            var goods = goodsGo.AddComponent<GoodsControl>();
            goods.icon = Img(goodsGo, "Icon");
            goods.nameText = Txt(goodsGo, "Name");
            goods.attributeText = Txt(goodsGo, "Attribute");
            goods.describeText = Txt(goodsGo, "Describe");
            // Use, discard and close are wired to GoodsControl methods, and the OK button on the
            // error tips to BagControl.
            Btn(goodsGo, "Btn_Use", goods.UseBtnClick);
            Btn(goodsGo, "Btn_Discard", goods.DiscardBtnClick);
            Btn(goodsGo, "Btn_Close", goods.Close);
            bag.goodsControl = goods;
            var tips = Obj("ErrorTips", bagGo, active: false);
            Btn(tips, "Btn_OK", bag.CloseTips);
            bag.ErrorTips = tips;
            bag.CloseButton = Btn(bagGo, "Btn_Close");
            // Pressing the top-panel bag button opens the bag.
            bagButton.onClick.AddListener(bag.Show);

            // phone
            var phoneGo = Obj("Phone", ui, active: false);
            var phone = phoneGo.AddComponent<PhoneControl>();
            var phoneImage = Img(phoneGo, "Phone", -800).gameObject;
            phoneImage.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            var panels = new GameObject[7];
            // Seven panels under the phone image, and only Panel0 starts active.
            for (int i = 0; i < 7; i++) panels[i] = Obj("Panel" + i, phoneImage, active: i == 0);
            phone.phonePanel = panels;
            // Panel0 holds the open button and Panel1 the five app buttons; panels 3, 4 and 6 get
            // components below, and panels 2 and 5 get nothing.
            Btn(panels[0], "Btn_Open", phone.OpenButton);
            Btn(panels[1], "Btn_Call", phone.CallButton);
            Btn(panels[1], "Btn_Note", phone.NoteButton);
            Btn(panels[1], "Btn_Health", phone.HealthButton);
            Btn(panels[1], "Btn_Setting", phone.SettingButton);
            Btn(panels[1], "Btn_Study", phone.StudyButton);
            var achievements = panels[3].AddComponent<AchievementManager>();
            achievements.AchievementPrefab = achievementPrefab;
            achievements.GeneralObj = panels[3];
            var health = panels[4].AddComponent<PhoneHealth>();
            var content = Obj("Content", panels[4]);
            content.AddComponent<RectTransform>();
            var topImage = Img(content, "TopImage").gameObject;
            health.content = content;
            health.topImage = topImage;
            health.vText = Txt(topImage, "Text_Vitality");
            health.sText = Txt(topImage, "Text_Spirit");
            // The field name stateGrop is used as spelled on PhoneHealth.
            health.stateGrop = Obj("StateGroup", content);
            health.stateItemPrefab = attributeItemPrefab;
            var study = panels[6].AddComponent<PhoneStudy>();
            study.sliderChinese = Obj("Slider_Chinese", panels[6]).AddComponent<Slider>();
            study.sliderMath = Obj("Slider_Math", panels[6]).AddComponent<Slider>();
            study.sliderEnglish = Obj("Slider_English", panels[6]).AddComponent<Slider>();
            study.sliderScience = Obj("Slider_Science", panels[6]).AddComponent<Slider>();
            study.sliderLiberalArt = Obj("Slider_LiberalArt", panels[6]).AddComponent<Slider>();
            study.sliderTalent = Obj("Slider_Talent", panels[6]).AddComponent<Slider>();
            study.textChinese = Txt(panels[6], "Text_Chinese");
            study.textMath = Txt(panels[6], "Text_Math");
            study.textEnglish = Txt(panels[6], "Text_English");
            study.textScience = Txt(panels[6], "Text_Science");
            study.textLiberalArt = Txt(panels[6], "Text_LiberalArt");
            study.textTalent = Txt(panels[6], "Text_Talent");
            Btn(phoneGo, "Btn_Close", phone.Close);
            bag.phoneControl = phone;

            // map
            var mapGo = Obj("Map", ui, active: false);
            var map = mapGo.AddComponent<MapControl>();
            var mapImage = Img(mapGo, "Map", -600).gameObject;
            map.MapPoints = new GameObject[9];
            // Nine map points under the map image, each with a MapPoint.
            for (int i = 0; i < 9; i++)
            {
                map.MapPoints[i] = Obj("Point" + i, mapImage);
                map.MapPoints[i].AddComponent<MapPoint>();
            }
            Btn(mapImage, "Btn_Close", map.MapClose);
            bag.mapControl = map;

            Obj("Tips", ui).AddComponent<Prompt>().effect_Value = effectValuePrefab;

            // the game's managers, switched on when loading ends
            var gm = Obj("GM", player, active: false);
            gm.AddComponent<GM>();
            gm.AddComponent<GameManager>();
            gm.AddComponent<Bub>();
            gm.AddComponent<BubInfo>();
            gm.AddComponent<AttributeInfo>();
            // Two goods sprites, created by name.
            gm.AddComponent<GoodsInfo>().spriteGos = new[] { new Sprite("pizza"), new Sprite("fishball") };
            gm.AddComponent<PlayerGoodsInfo>();
            // BagReservoir and InteractionControl get the bag and the study panel built above.
            gm.AddComponent<BagReservoir>().bagControl = bag;
            gm.AddComponent<InteractionControl>().interactionPanel = panel;
            gm.AddComponent<GameWeather>();
            gm.AddComponent<GameSpeed>();
            var healthDown = gm.AddComponent<HealthyDownByTime>();
            healthDown.Vitality = -1;
            healthDown.Spirit = -1;
            gm.AddComponent<PlotManager>();
            gm.AddComponent<Plot_class>();
            gm.AddComponent<Plot_home>();
            gm.AddComponent<GameObjectsInfo>();
        }

        // ---------- the ten play scenes ----------

        static void BuildHome()
        {
            PlayScene();
            Thing<Bed>("Bed", 5);
            var foodControl = Obj("FoodControl");
            // The food is parented under FoodControl, starts inactive, and FoodControl holds its
            // GameObject.
            var food = Thing<Food>("Food", -5, foodControl);
            food.gameObject.SetActive(false);
            foodControl.AddComponent<FoodControl>().food = food.gameObject;
            Obj("Plot_Frist").AddComponent<Plot_Frist>();
            // The home door at x 15 leads to the housing estate, whose door at x -15 leads back.
            Door<SolidDoor>("SolidDoor", 15, SceneName.HousingEstateScene);
        }

        static void BuildHousingEstate()
        {
            PlayScene();
            Obj("HousingOutsideAudio").AddComponent<HousingOutsideAudio>();
            Door<SolidDoor>("SolidDoor", -15, SceneName.HomeScene);
            Door<Bus>("Bus", 10, SceneName.SchoolScene);
            Door<Road>("Road", 20, SceneName.CommercialStreetScene);
        }

        static void BuildCommercialStreet()
        {
            PlayScene();
            Thing<EattingShop>("Shop", -5);
            var canvas = UICanvas("Canvas");
            var shopGo = Obj("Shop", canvas, active: false);
            var shop = shopGo.AddComponent<ShopControl>();
            foreach (var name in new[] { "Prompt", "Money_num", "Pizza_Price_num", "FishBall_Price_num" })
            {
                // Each of the four shop texts gets its own updateText.
                Txt(shopGo, name).gameObject.AddComponent<updateText>();
            }
            // The listeners pass the numbers 1001 and 1002 to ShopControl.Click.
            Btn(shopGo, "Btn_Pizza", () => shop.Click(1001));
            Btn(shopGo, "Btn_FishBall", () => shop.Click(1002));
            Btn(shopGo, "Btn_Close", shop.closeShop);
            // OpenShop gets the hidden shop panel.
            Obj("OpenShop").AddComponent<OpenShop>().shop = shopGo;
            Door<Bus>("Bus", 10, SceneName.SchoolScene);
            Door<Road>("Road", -20, SceneName.HousingEstateScene);
            Door<Road>("Road (1)", 20, SceneName.BuildingSiteScene);
        }

        static void BuildSchool()
        {
            PlayScene();
            // The school links to the class, the commercial street, the library outside and the
            // gym outside.
            Door<SolidDoor>("SolidDoor", 5, SceneName.ClassScene);
            Door<Bus>("Bus", -10, SceneName.CommercialStreetScene);
            Door<Road>("Road", 20, SceneName.LibraryOutSideScene);
            Door<Road>("Road (1)", -20, SceneName.GymOutside);
        }

        static void BuildClass()
        {
            PlayScene();
            var desk = Thing<Study>("Desk", 5);
            // The study point is at x 5, the desk's own position.
            desk.PlayerStudyPoint = new Vector3(5, 0, 0);
            desk.gameObject.AddComponent<ClassList>();
            desk.gameObject.AddComponent<SpriteRenderer>();
            desk.gameObject.AddComponent<DeskControl>().desk = desk.gameObject;
            Obj("Plot_Second").AddComponent<Plot_Second>();
            Door<SolidDoor>("SolidDoor", 15, SceneName.SchoolScene);
        }

        static void BuildLibraryOutside()
        {
            PlayScene();
            Door<SolidDoor>("SolidDoor", 5, SceneName.LibraryInsideScene);
            Door<Road>("Road", -20, SceneName.SchoolScene);
        }

        static void BuildLibraryInside()
        {
            PlayScene();
            float[] xs = { -10, -5, 5 };
            var bookcases = new GameObject[3];
            // Bookcases are placed at x -10, -5 and 5 with ids 0 to 2 in that order, and
            // BookcaseComtrol gets them in the same order, so an array index equals the bookcase's
            // bookcaseID.
            for (int i = 0; i < 3; i++)
            {
                var library = Thing<Library>("Bookcase" + i, xs[i]);
                library.bookcaseID = i;
                library.gameObject.AddComponent<SpriteRenderer>();
                bookcases[i] = library.gameObject;
            }
            Obj("BookcaseControl").AddComponent<BookcaseComtrol>().bookcase = bookcases;
            Door<SolidDoor>("SolidDoor", 15, SceneName.LibraryOutSideScene);
        }

        static void BuildGymOutside()
        {
            PlayScene();
            Door<SolidDoor>("SolidDoor", 5, SceneName.GymScene);
            Door<Road>("Road", 20, SceneName.SchoolScene);
        }

        static void BuildGym()
        {
            PlayScene();
            var treadmill = Thing<Treadmill>("Treadmill", 5);
            treadmill.gameObject.AddComponent<SpriteRenderer>();
            // treadmillControl holds the treadmill's GameObject, which also carries a
            // SpriteRenderer.
            treadmill.gameObject.AddComponent<treadmillControl>().treadmill = treadmill.gameObject;
            Door<SolidDoor>("SolidDoor", 15, SceneName.GymOutside);
        }

        static void BuildBuildingSite()
        {
            PlayScene();
            // The building site has only one exit, the road back to the commercial street.
            Door<Road>("Road", -20, SceneName.CommercialStreetScene);
        }
    }
}
