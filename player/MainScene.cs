// The start's scene: what Unity loads from the game's main scene file, built from the real components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

public static class MainScene
{
    /// <summary>
    /// Layer index looked up by name. Every panel, button template and the GUIGroup go on it, and
    /// Panel builds its LayerMask as the single bit 1 &lt;&lt; UI.
    /// </summary>
    static readonly int UI = LayerMask.NameToLayer("UI");
    // The GUI and its camera sit where no room is (rooms stay at the origin), so a UI raycast never hits a room.
    const float GuiY = 10000;
    /// <summary>
    /// Each object Add creates without a parent, in creation order. Create clears the list first
    /// and ends by running Fill over every MonoBehaviour under these roots. Parented objects are
    /// reached through their root.
    /// </summary>
    static readonly List<GameObject> sRoots = new List<GameObject>();
    /// <summary>
    /// Set in Create before Gui runs, because CoinLabel binds every coin label's Source to it. A
    /// coin label built before it is set would get a null Source, and the Label would never
    /// subscribe.
    /// </summary>
    static PlayerDatas sPlayer;

    /// <summary>Loads the main scene: no life cycle runs until every object is built and wired.</summary>
    public static void Build() { Engine.LoadScene(Create); }

    /// <summary>
    /// Builds in a fixed order: audio and dialog assets, root helpers, managers, tables, player
    /// data, game controller, GUI, effects and receivers. Fill comes last, so it only touches
    /// fields the explicit wiring left empty.
    /// </summary>
    static void Create()
    {
        // Without this, a second Create would also Fill the roots left from the previous build.
        sRoots.Clear();
        // One generated clip per Musics name, registered as "bgm/<name>". MusicList below keeps
        // only the names.
        foreach (string music in Enum.GetNames(typeof(Musics))) Assets.Register("bgm/" + music, Clip(music));
        // Built once as a template and registered under the same name MessageDialog.Show passes to
        // GameManager.Load.
        Assets.Register("MessageDialog", Dialog().gameObject);

        // Root objects with only the component; Fill later supplies their empty serialized fields.
        Add<AdfurikunUtility>("AdfurikunUtility", null);
        Add<AdfurikunMovieRewardUtility>("AdfurikunMovieRewardUtility", null);
        Add<AdfurikunMovieInterstitialUtility>("AdfurikunMovieInterstitialUtility", null);

        // Managers. Awake runs in this order: tables and player data come before the panels that read them.
        var gm = Add<GameManager>("GameManager", null);
        // The sound manager and its three AudioSource players are children of GameManager, so they
        // share its root for Fill.
        gm.sound = Add<SoundManager>("SoundManager", gm.transform);
        gm.sound.BGMPlayer = Add<AudioSource>("BGM", gm.sound.transform);
        gm.sound.SEPlayer = Add<AudioSource>("SE", gm.sound.transform);
        gm.sound.LoopSEPlayer = Add<AudioSource>("LoopSE", gm.sound.transform);
        // One package per Sounds name, with the key equal to the name and its own generated clip.
        gm.sound.SoundList = Array.ConvertAll(Enum.GetNames(typeof(Sounds)), n => new SoundPackage { Key = n, Sound = Clip(n) });
        // Music entries hold just the name string; no clip is attached here.
        gm.sound.MusicList = Array.ConvertAll(Enum.GetNames(typeof(Musics)), n => new MusicPackage { Key = n, Music = n });
        gm.display = Add<DisplayManager>("DisplayManager", gm.transform);
        // Raised to GuiY so it frames the GUIGroup placed at the same height. The game camera
        // below stays at y 0 on the rooms.
        gm.display.UICamera = Cam("UICamera", gm.display.transform, GuiY);
        gm.display.GameCamera = Cam("GameCamera", gm.display.transform);
        // Unity's Camera.main finds the camera tagged "MainCamera", so this makes the game camera
        // the main one.
        gm.display.GameCamera.tag = "MainCamera";
        gm.localize = Add<LocalizeManager>("LocalizeManager", gm.transform);

        // The master tables are ScriptableObjects loaded from Resources. Fill leaves Unity Object
        // fields like these alone unless they are GameObjects or UnityEngine components.
        var md = Add<MasterDatas>("MasterDatas", null);
        md.itemTable = Table<ItemTable>("ItemTable");
        md.hintTable = Table<HintTable>("HintTable");
        md.flagTable = Table<FlagTable>("FlagTable");
        md.markTable = Table<MarkTable>("MarkTable");
        md.triggerTable = Table<TriggerTable>("TriggerTable");
        md.navigationTable = Table<NavigationTable>("NavigationTable");
        md.scrapTable = Table<ScrapTable>("ScrapTable");
        md.saveTable = Table<SaveTable>("SaveTable");
        // Has to come before the Gui call below, which builds coin labels bound to sPlayer.
        sPlayer = Add<PlayerDatas>("PlayerDatas", null);
        Add<Navigation>("Navigation", null);
        Add<ItemManager>("ItemManager", null);
        // The controller is a root and is also stored on GameManager.Game.
        var game = gm.Game = Add<GameController>("GameController", null);
        // Its Interval keeps the default 1800 seconds. Fill would create an instance too, but it
        // skips any field that is already set.
        game.intervalHealer = new IntervalHealer();
        // Add<Transform> returns the object's own transform, so SceneParent is a bare empty child.
        game.SceneParent = Add<Transform>("SceneParent", game.transform);

        // Gui returns the HUD, bag and detail panels: the three it makes active so that they wake
        // before being hidden.
        gm.display.HiddenAtStart = Gui();

        var effects = Add<EffectController>("EffectController", null);
        // A parentless AutoDestroy object marked as a template; its LifeTime is 1.
        var touch = Template(Add<AutoDestroy>("TouchEffect", null));
        touch.LifeTime = 1f;
        effects.TouchEffectPrefab = touch.gameObject;
        effects.CoinEffectPrefab = Template(Add<tk2dSprite>("CoinEffect", null)).gameObject;
        effects.CoinCountPrefab = Template(Add<CoinCountEffect>("CoinCount", null));
        effects.EyeEffectPrefab = Template(Add<tk2dSprite>("EyeEffect", null)).gameObject;
        Add<DustbinController>("DustbinController", null);
        Add<MemoryWarningReciever>("MemoryWarningReciever", null);
        Add<AdvertisementManager>("AdvertisementManager", null);
        // The PurchaseManager is its own root, created inline and stored on the receiver.
        Add<PurchaseReceiver>("PurchaseReceiver", null).purchaseManager = Add<PurchaseManager>("PurchaseManager", null);

        // GetComponentsInChildren(true) includes inactive objects, so panels built inactive still
        // get filled. Each root's list is taken before Fill adds children to it.
        foreach (GameObject root in sRoots)
            foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true)) Fill(mb);
    }

    // GUIGroup with its panels and prefabs; gives the objects the display hides at start (awake, then hidden).
    static GameObject[] Gui()
    {
        // The root of the whole GUI, placed at GuiY.
        var gui = Add<GUIGroup>("GUIGroup", null, 0, GuiY);
        // Set before any child is added: Add copies the parent's layer only at creation, so later
        // children inherit UI.
        gui.gameObject.layer = UI;
        Transform g = gui.transform;
        gui.FadeTime = 1f;
        // The camera sits at z -1000, so a lower z is nearer. The fade at -900 covers everything,
        // and dialogs at -400 sit in front of panels between -5 and -70.
        gui.FadeSprite = Add<tk2dSprite>("FadeSprite", g, 0, 0, -900);
        gui.DialogParent = Add<Transform>("DialogParent", g, 0, 0, -400);

        // Parented, so Panel builds it inactive at z 0, and it gets no cover.
        var title = gui.Startup = Panel<StartupPanel>("StartupPanel", g, 0);
        // Title buttons are placed relative to this holder at y -200. The continue button is 300
        // wide.
        title.ButtonParent = Add<Transform>("Buttons", title.transform, 0, -200);
        title.ContinueButton = Btn(title.ButtonParent, "GameContinue", 0, 0, 300).gameObject;
        Buttons(title.ButtonParent, 300, ("GameStart", 0, -70), ("Setting", 0, -140));
        Buttons(title.transform, 160, ("Review", -200, -450), ("Achivment", 0, -450), ("EdgesApps", 200, -450),
            ("jusou_link_1", -100, -550), ("jusou_link_2", 100, -550), ("ShowSave", -300, 580));

        // A z of 0 gives no cover. It is made active right away so it wakes at build, and the
        // display then hides it.
        var hud = gui.HUD = Panel<HUDPanel>("HUDPanel", g, 0, ("Hint", 0, -580), ("Shop", 140, -580), ("Scrap", 280, -580), ("Setting", 300, 580));
        hud.gameObject.SetActive(true);
        hud.LeftButton = Btn(hud.transform, "Left", -300, 0).gameObject;
        hud.RightButton = Btn(hud.transform, "Right", 300, 0).gameObject;
        hud.BackButton = Btn(hud.transform, "Back", 0, -450).gameObject;
        hud.BagButton = Btn(hud.transform, "Bag", -280, -580).GetComponent<tk2dSprite>();
        hud.MapButton = Btn(hud.transform, "Map", -140, -580).gameObject;
        hud.VideoAdsX1 = Btn(hud.transform, "Movie", -280, 580).gameObject;
        hud.VideoAdsX2 = Btn(hud.transform, "Movie", -280, 580).gameObject;
        hud.CoinIcon = Add<tk2dSprite>("CoinIcon", hud.transform, -160, 580).transform;
        hud.CoinValue = CoinLabel(hud.transform);
        // A LightButton with method "Light"; no field keeps it.
        Btn<LightButton>(hud.transform, "Light", 160, 580);
        Btn(hud.transform, "Exit", 0, 450);
        var nico = Add<NicoNicoUI>("NicoNicoUI", hud.transform);
        // Set writes private fields by reflection. A field name that does not exist makes GetField
        // return null, and the build throws.
        Set(nico, "startRecordingButton", Btn(nico.transform, "StartRecording", 20, 580).gameObject);
        Set(nico, "stopRecordingButton", Btn(nico.transform, "StopRecording", 20, 580).gameObject);
        // Both recording buttons send their presses to the NicoNicoUI object.
        foreach (Button b in nico.GetComponentsInChildren<Button>(true)) b.Receiver = nico.gameObject;
        nico.CameraLeftTop = Add<Transform>("CameraLeftTop", nico.transform, 120, 520);
        nico.CameraRightBottom = Add<Transform>("CameraRightBottom", nico.transform, 360, 280);
        nico.CommentLeftTop = Add<Transform>("CommentLeftTop", nico.transform, -360, 640);
        nico.CommentRightBottom = Add<Transform>("CommentRightBottom", nico.transform, 360, -640);

        // At z -10 it gets a screen-sized back cover at local z 1, behind its buttons.
        var bag = gui.Bag = Panel<BagPanel>("BagPanel", g, -10, ("Equip", 0, -400), ("Combine", -200, -400), ("Dismantle", 200, -400), ("Hide", 300, 560));
        bag.gameObject.SetActive(true);
        bag.Offset = new Vector3(120, 120, 0);
        // One page step spans the screen width in pixels, which are world units under Cam's scale.
        bag.SpaceOfPage = Screen.width;
        // A cover at local z -5 lies in front of the bag's buttons at z 0, so while active it
        // takes their taps.
        bag.LockPanel = Cover("LockPanel", bag.transform, -5).gameObject;
        bag.ItemsParent = Add<Transform>("Items", Add<Transform>("Page", bag.transform, -240, 300));
        // Pressing the bag button on the bag panel sends "Hide" instead of its name.
        bag.BagButton = Btn(bag.transform, "Bag", -280, -580, 100, "Hide").GetComponent<tk2dSprite>();
        bag.BackButton = Btn(bag.transform, "Back", 0, -500).gameObject;
        bag.TopLeft = Add<Transform>("TopLeft", bag.transform, -360, 640);
        bag.BottomRight = Add<Transform>("BottomRight", bag.transform, 360, -640);
        // A parentless template: Btn gives it the UI layer itself, since there is no parent to
        // copy. It sends "SelectItem".
        var item = Template(Btn<ItemButton>(null, "ItemButton", 0, 0, 100, "SelectItem"));
        item.Sprite = Add<MeshRenderer>("Sprite", item.transform);
        bag.ItemButtonPrefab = item;
        bag.ItemDetailPrefab = Template(Add<ItemImage>("ItemImage", null));
        bag.PageButtonPrefab = Template(Btn<PageButton>(null, "PageButton", 0, 0, 50, "ChangePage"));

        gui.Text = MakeText(g);
        // Text is built before the map and stored on gui.Text; its z of -2 gives no cover.
        var map = gui.Map = Panel<MapPanel>("MapPanel", g, -10, ("Hide", 300, 560));
        map.GridSize = 60;
        map.MapButtons = new tk2dBaseSprite[4];
        // There are four floor buttons, 160 apart. For example, i = 2 gives "Floor3" at x 80, with
        // sprite "btn_floor3d" replacing the "btn_floor3" set by Btn.
        for (int i = 0; i < 4; i++)
        {
            map.MapButtons[i] = Btn(map.transform, "Floor" + (i + 1), -240 + i * 160, -500).GetComponent<tk2dSprite>();
            map.MapButtons[i].SetSprite("btn_floor" + (i + 1) + "d");
        }
        var mapObject = Add<MapObject>("MapObjects", map.transform);
        mapObject.PinchMin = 0.5f;
        mapObject.PinchMax = 2f;
        map.MapObjectsParent = mapObject.gameObject;
        // Five floor sprites in the same order as FloorTable's Names, so index 3 is floor4.
        map.MapObjects = Array.ConvertAll(new[] { "floor1", "floor2", "floor3", "floor4", "floorb1" }, n => Add<tk2dSprite>(n, map.MapObjectsParent.transform).gameObject);
        // A room marker with a highlight, under floor4.
        Add<tk2dSprite>("Highlight", Add<MapRoomName>("room_f", map.MapObjects[3].transform).transform);
        map.Me = Add<tk2dSprite>("Me", map.transform);
        map.Me.gameObject.AddComponent<Animation>();

        var shop = gui.Shop = Panel<ShopPanel>("ShopPanel", g, -30, ("Hide", 300, 560));
        shop.CoinLabel = CoinLabel(shop.transform);
        string[] products = Enum.GetNames(typeof(PurchaseItems));
        // One Buy button per PurchaseItems name, 100 apart going down from y 400; the third (i =
        // 2) sits at y 200. Each button's Tag is an empty child named after its product, and all
        // of them send "Buy".
        for (int i = 0; i < products.Length; i++) Btn(shop.transform, "Buy", 0, 400 - i * 100, 400).Tag = Add<Transform>(products[i], shop.transform).gameObject;
        shop.MovieButton = Btn(shop.transform, "Movie", 0, -450, 400).gameObject;

        var hint = gui.Hint = Panel<HintPanel>("HintPanel", g, -20, ("ShowShop", -200, -500), ("Hide", 300, 560));
        hint.MovieButton = Btn(hint.transform, "ShowMovie", 100, -500, 300).GetComponent<tk2dSprite>();
        hint.HintParent = Add<Transform>("Hints", hint.transform, 0, 400);
        hint.CoinLabel = CoinLabel(hint.transform);
        // A child of the GUIGroup, not of the hint panel. At -25 it draws in front of the hints at
        // -20.
        hint.Detail = Panel<HintDetailPanel>("HintDetailPanel", g, -25, ("Hide", 300, 560));   // also shown from a puzzle's movie hint
        var hintItem = Template(Btn<HintItem>(null, "HintItem", 0, 0, 600, "ShowHint"));
        // Hint items send their presses to themselves.
        hintItem.Receiver = hintItem.gameObject;
        hint.HintItemPrefab = hintItem;

        var scrapDetail = gui.ScrapDetail = Panel<ScrapDetailPanel>("ScrapDetailPanel", g, -40, ("Hide", 300, 560));
        scrapDetail.ScrapContentPrefab = Template(Add<ScrapContent>("ScrapContent", null));
        var scrap = gui.Scrap = Panel<ScrapPanel>("ScrapPanel", g, -30, ("Hide", 300, 560));
        scrap.ItemParent = Add<Transform>("Items", scrap.transform, 0, 400);
        scrap.Detail = scrapDetail;
        scrap.ScrapItemPrefab = Template(Btn<ScrapItem>(null, "ScrapItem", 0, 0, 600, "ShowNote"));

        // At -5 it gets a cover, and it is made active at build, like the HUD.
        var detail = gui.Detail = Panel<DetailPanel>("DetailPanel", g, -5, ("Hide", 300, 560), ("Shop", 140, -580));
        detail.gameObject.SetActive(true);
        detail.BagButton = Btn(detail.transform, "Bag", -280, -580).GetComponent<tk2dSprite>();
        detail.HelpButton = Btn(detail.transform, "Help", 0, -580).GetComponent<tk2dSprite>();
        Btn<LightButton>(detail.transform, "Light", 140, 580);
        detail.UnlockParent = Add<Transform>("UnlockParent", detail.transform, 0, -450).gameObject;
        detail.UnlockText = Add<tk2dTextMesh>("UnlockText", detail.UnlockParent.transform, 0, 60);
        // The unlock button's own object carries the text mesh that shows its label.
        detail.UnlockButtonText = Btn(detail.UnlockParent.transform, "Unlock", 0, 0, 300).gameObject.AddComponent<tk2dTextMesh>();
        detail.HintParent = Add<Transform>("HintParent", detail.transform, 0, 450).gameObject;
        Btn(detail.HintParent.transform, "Movie", 0, 0, 300);
        // A parentless camera template at y 0, so copies frame the rooms, not the GUI.
        detail.ScreenShotCameraPrefab = Template(Cam("ScreenShotCamera", null));

        var setting = gui.Setting = Panel<SettingPanel>("SettingPanel", g, -50, ("Music", 0, 300), ("Sound", 0, 200), ("Vibration", 0, 100), ("Share", 0, 0),
            ("SaveCurrentDatas", 0, -100), ("Copyright", 0, -200), ("Hide", 300, 560));
        setting.GoTitleButton = Btn(setting.transform, "GoTitle", 0, -400, 300).gameObject;
        // At -1, which is not below -2, it gets no cover.
        gui.Title = Panel<TitlePanel>("TitlePanel", g, -1);
        gui.Mark = Panel<MarkPanel>("MarkPanel", g, -60, ("Hide", 0, -400));
        var save = gui.SaveData = Panel<SaveDataPanel>("SaveDataPanel", g, -70, ("NewGame", 0, -500), ("Hide", 300, 560));
        save.ContentHeight = 120;
        save.ItemParent = Add<Transform>("Items", save.transform, 0, 400);
        var saveItem = Template(Add<SaveDataItem>("SaveDataItem", null));
        // Set before its buttons are added so they inherit UI; a parentless Add leaves the default
        // layer.
        saveItem.gameObject.layer = UI;
        // The save, load and delete buttons send their presses to the item.
        foreach (Button b in Buttons(saveItem.transform, 140, ("LoadGameData", -200, 0), ("SaveGameData", 0, 0), ("DeleteGameData", 200, 0))) b.Receiver = saveItem.gameObject;
        save.SaveDataItemPrefab = saveItem;

        // Prefabs GUIGroup instantiates.
        gui.AttentionPanelPrefab = Template(Panel<AttentionPanel>("AttentionPanel", null, 0));
        var opening = gui.OpeningPanelPrefab = Template(Panel<OpeningPanel>("OpeningPanel", null, 0));
        Add<tk2dCameraAnchor>("Anchor", opening.transform);
        opening.SkipButton = Btn(opening.transform, "Skip", 280, 580).gameObject;
        // Casts below rely on this order: index 1 is Step2 and index 4 is Step5.
        opening.Steps = new OpeningStep[] { Add<OpeningStep1>("Step1", opening.transform), Add<OpeningStep2>("Step2", opening.transform),
            Add<OpeningStep3>("Step3", opening.transform), Add<OpeningStep4>("Step4", opening.transform), Add<OpeningStep5>("Step5", opening.transform) };
        ((OpeningStep2)opening.Steps[1]).Text = MakeText(opening.Steps[1].transform, true);
        ((OpeningStep5)opening.Steps[4]).Text = MakeText(opening.Steps[4].transform, true);
        var ending = gui.EndingPanelPrefab = Template(Panel<EndingPanel>("EndingPanel", null, 0, ("Share", -200, -500), ("GoJusou1", 0, -400), ("GoJusou2", 200, -400)));
        // Named "BackButton", so its sprite is "btn_backbutton", but it sends "GoTitle".
        ending.BackButton = Btn(ending.transform, "BackButton", 0, -560, 300, "GoTitle");
        ending.goodend_1 = Add<MeshRenderer>("goodend_1", ending.transform).gameObject;
        ending.goodend_2 = Add<MeshRenderer>("goodend_2", ending.transform).gameObject;
        ending.secret_1 = Add<MeshRenderer>("secret_1", ending.transform).gameObject;
        gui.ItemDetailPanelPrefab = Template(Panel<ItemDetailPanel>("ItemDetailPanel", null, 0, ("Hide", 0, -400)));
        var phone = gui.PhonePanelPerfab = Template(Panel<PhonePanel>("PhonePanel", null, 0));
        phone.AcceptButton = Btn(phone.transform, "Accept", -150, -400).gameObject;
        phone.DeclineButton = Btn(phone.transform, "Decline", 150, -400).gameObject;

        // Ten panels; the HUD, startup and title panels are not among them.
        gui.SubPanels = Array.ConvertAll(new Panel[] { gui.Bag, gui.Map, gui.Shop, gui.Hint, gui.Scrap, gui.ScrapDetail, gui.Detail, gui.Setting, gui.Mark, gui.SaveData }, p => p.gameObject);
        return new[] { hud.gameObject, bag.gameObject, detail.gameObject };
    }

    // The subtitle panel: a typewriter on a sliced back, with a face sprite; the opening's steps hold theirs active.
    static TextPanel MakeText(Transform parent, bool active = false)
    {
        // At z -2 it gets no cover. Opening steps pass active so their text shows inside the
        // opening.
        var text = Panel<TextPanel>("TextPanel", parent, -2);
        text.gameObject.SetActive(active);
        // Overwrites the position Panel set, keeping z at -2.
        text.transform.localPosition = new Vector3(0, -350, -2);
        text.Text = Add<Typewriter>("Typewriter", text.transform);
        text.Text.SpriteText = text.Text.GetComponent<tk2dTextMesh>();
        text.Back = Add<tk2dSlicedSprite>("Back", text.transform);
        return text;
    }

    // A coin count bound to PlayerDatas.Coin.
    static tk2dTextMesh CoinLabel(Transform parent)
    {
        // The same spot (-100, 580) under each of the three parents that call it.
        var label = Add<Label>("CoinLabel", parent, -100, 580);
        label.Source = sPlayer;
        label.Property = "Coin";
        label.Format = "x{0}";
        // Label reads and writes the text mesh on its own object, so the mesh is added here.
        return label.gameObject.AddComponent<tk2dTextMesh>();
    }

    // MessageDialog's view: a text, Yes/No/OK buttons that send to the dialog, a back that takes the taps around them.
    static MessageDialog Dialog()
    {
        var dialog = Template(Panel<MessageDialog>("MessageDialog", null, 0));
        // The background cover at z 1 lies behind the dialog's buttons and takes the taps around
        // them.
        dialog.Background = Cover("Background", dialog.transform, 1).gameObject;
        dialog.Text = Add<tk2dTextMesh>("Text", dialog.transform, 0, 100);
        dialog.Yes = DialogButton(dialog, "Yes", -150);
        dialog.No = DialogButton(dialog, "No", 150);
        dialog.OK = DialogButton(dialog, "OK", 0);
        return dialog;
    }

    static GameObject DialogButton(MessageDialog dialog, string name, float x)
    {
        // "Yes" sends "OnYes", and so on, matching the dialog's handlers. Buttons are 240 wide at
        // y -100.
        Button button = Btn(dialog.transform, name, x, -100, 240, "On" + name);
        button.gameObject.AddComponent<tk2dTextMesh>();
        // For example, the key for "Yes" is "LK_YES". LocalizeLabel writes its text at Start.
        button.gameObject.AddComponent<LocalizeLabel>().Key = "LK_" + name.ToUpper();
        return button.gameObject;
    }

    // --- helpers ---

    static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
    {
        var go = new GameObject(name);
        // Only parentless objects become roots, which Fill reaches.
        if (parent == null) sRoots.Add(go);
        else
        {
            // The layer is copied once, so changing a parent's layer afterwards does not reach
            // children made before.
            go.layer = parent.gameObject.layer;
            // false keeps local values, so the position set next is relative to the parent.
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        // Every GameObject already has a Transform, so the existing one is returned instead of
        // adding one.
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    /// <summary>
    /// Returns the same component so calls can be chained.
    /// </summary>
    static T Template<T>(T c) where T : Component { Engine.MarkTemplate(c.gameObject); return c; }

    // Orthographic, half the screen height tall: one world unit is one pixel.
    static Camera Cam(string name, Transform parent, float y = 0)
    {
        Camera cam = Add<Camera>(name, parent, 0, y, -1000);
        cam.orthographic = true;
        // Half the pixel height: on a 1280-pixel screen the size is 640, and the view spans y -640
        // to 640, matching the corner markers at ±640.
        cam.orthographicSize = Screen.height / 2f;
        return cam;
    }

    // A serialized private field, as the scene file sets it.
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// A mono clip of 44100 samples at 44100 Hz: one second long.
    /// </summary>
    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    /// <summary>
    /// Loads from Resources "MasterDatas/&lt;name&gt;".
    /// </summary>
    static T Table<T>(string name) where T : ScriptableObject { return (T)Resources.Load("MasterDatas/" + name, typeof(T)); }

    // A panel on the UI layer whose raycasts hit its buttons; inactive until shown; z orders overlapping panels.
    static T Panel<T>(string name, Transform parent, float z, params (string name, float x, float y)[] buttons) where T : Panel
    {
        T panel = Add<T>(name, parent, 0, 0, z);
        panel.gameObject.layer = UI;
        // Just the UI bit; with UI on layer 5, for example, the mask is 32.
        panel.LayerMask = 1 << UI;
        // Parentless panels (templates) start active; parented ones start inactive until shown.
        panel.gameObject.SetActive(parent == null);
        // Only parented panels deeper than -2 get a back cover. For example, the bag at -10 gets
        // one, while the title at -1 does not.
        if (z < -2 && parent != null)
            Cover("Back", panel.transform, 1);
        Buttons(panel.transform, 160, buttons);
        return panel;
    }

    // A screen-sized collider that takes the taps behind (z 1) or in front of (z < 0) a panel's buttons.
    static BoxCollider2D Cover(string name, Transform parent, float z)
    {
        BoxCollider2D box = Add<BoxCollider2D>(name, parent, 0, 0, z);
        // Screen-sized in pixels, which are world units under Cam's scale.
        box.size = new Vector2(Screen.width, Screen.height);
        return box;
    }

    static List<Button> Buttons(Transform parent, float w, params (string name, float x, float y)[] buttons)
    {
        // Every button in the call shares width w.
        return new List<Button>(Array.ConvertAll(buttons, b => Btn(parent, b.name, b.x, b.y, w)));
    }

    static Button Btn(Transform parent, string name, float x, float y, float w = 100, string method = null) { return Btn<Button>(parent, name, x, y, w, method); }

    // A tappable button: sprite, box collider (w x 80), and the Button sending `method` (its name by default).
    static T Btn<T>(Transform parent, string name, float x, float y, float w = 100, string method = null) where T : Button
    {
        var sprite = Add<tk2dSprite>(name, parent, x, y);
        // A parentless template has no layer to inherit, so it is put on UI here.
        if (parent == null) sprite.gameObject.layer = UI;
        // For example, "GameContinue" looks up the sprite "btn_gamecontinue".
        sprite.SetSprite("btn_" + name.ToLower());
        // The tap area is w wide and 80 high.
        sprite.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(w, 80);
        T button = sprite.gameObject.AddComponent<T>();
        // Without a method, the button sends its own name.
        button.Method = method ?? name;
        return button;
    }

    // What the scene file holds for the fields not wired above: Unity's serializer gives empty strings, arrays,
    // lists and [Serializable] class instances; a scene object reference gets a blank child with the asked component.
    static void Fill(MonoBehaviour mb)
    {
        Assembly game = typeof(GameManager).Assembly;
        // Walks from the concrete type up through base types while they are in the game's
        // assembly, skipping Unity's own bases. DeclaredOnly keeps each field to one visit.
        for (Type t = mb.GetType(); t.Assembly == game; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Keeps only fields Unity serializes: public or [SerializeField] ones that are not
                // [NonSerialized] and not readonly.
                if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.IsNotSerialized || f.IsInitOnly) continue;
                Type ft = f.FieldType;
                object value = f.GetValue(mb);
                // A set value is kept. A Unity Object that compares as false counts as empty and
                // is filled.
                if (value != null && !(value is Object o && !o)) continue;
                if (ft == typeof(string)) f.SetValue(mb, "");
                else if (ft.IsArray) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(ft));
                else if (ft.Assembly == game && ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft))
                    f.SetValue(mb, Activator.CreateInstance(ft));
                else if (t == typeof(ButtonBase) || t == typeof(Button) || f.Name.EndsWith("Prefab") || ft == typeof(Camera)) continue;
                else if (ft == typeof(GameObject)) f.SetValue(mb, Add<Transform>(f.Name, mb.transform).gameObject);
                else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == typeof(GameObject).Assembly)
                    f.SetValue(mb, Add(f.Name, mb.transform, ft == typeof(tk2dBaseSprite) ? typeof(tk2dSprite) : ft));
            }
    }

    static Component Add(string name, Transform parent, Type type)
    {
        Transform t = Add<Transform>(name, parent);
        // A Transform needs no AddComponent: the child's own transform is returned.
        return type == typeof(Transform) ? t : t.gameObject.AddComponent(type);
    }
}
