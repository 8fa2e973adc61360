/*
 * Plays either the saved game in room_f or a fresh start through taps, drags, the mouse wheel and
 * touches. After each action it checks the state left in FlagManager, PlayerDatas, Navigation, the
 * saved prefs and the GUI panels. Rooms are registered as prefabs before the game is entered, so
 * the room that LoadScene instantiates already holds the test's events. Each test ends by
 * asserting that the log holds no exception or error lines.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Jobs that run through the main scene's views: rooms tapped under the GUI, the HUD's flashlight and Exit, a puzzle's
// unlock, the opening and the endings, the bag's page, the title's links, the map and the streaming buttons.
public class SceneTests
{
    static void Tap(float x, float y, float seconds = 0.5f) { GameScene.Tap(x, y, seconds); }

    /// <summary>
    /// Read anew on each use so that it follows changes of room; an instantiated room's name ends
    /// in (Clone).
    /// </summary>
    static ECScene Room { get { return GameController.Instance.CurrentScene; } }

    // Presses at one screen point, moves to another and lets go in the frame after.
    static void Drag(Vector2 from, Vector2 to)
    {
        // Unlike Tap, Drag takes raw screen points with no offset added.
        InputDriver.PressMouse(from);
        GameScene.Run(0.1f);
        InputDriver.MoveMouse(to);
        GameScene.Run(0.1f);
        // The release takes effect only in the caller's next Run, which the tests follow with
        // extra time so the drag can settle.
        InputDriver.ReleaseMouse();
    }

    // A saved game in room_f, where a detail event at the centre opens a puzzle that `set` fills in, and the puzzle opened.
    static void OpenPuzzle(Action<ECDetailEventData> set)
    {
        GameScene.PlaySavedGame(null, room =>
        {
            // The puzzle is marked as a template, like the room, so it does not wake until the
            // detail event instantiates it.
            var puzzle = Engine.MarkTemplate(new GameObject("Puzzle")).AddComponent<ECDetailEventData>();
            set(puzzle);
            // The event has an empty flag and sits at the room's origin, under the screen's
            // centre, where Tap(0, 0) lands.
            GameScene.Event<ECDetailEvent>(room, "", 0, 0).ECDetailEventDataPrefabs = new[] { puzzle };
        });
        Tap(0, 0);                                      // the puzzle in the room
    }

    [Fact]
    public void ACoinTappedInARoomFliesToTheHudAndAddsToTheBalance()
    {
        // The event's flag coin_01 is saved at 1 and its Coin is 3; the balance shown before the
        // pick-up is 10.
        GameScene.PlaySavedGame(() => PlayerPrefs.SetInt("coin_01", 1), room => GameScene.Event<ECCoinEvent>(room, "coin_01", 0, 0).Coin = 3);
        Tap(0, 0);                                      // the coin, in the room under the screen's centre
        // The tap removes the event at once and records the pick-up, but the balance and the HUD
        // label change only when the flying coin arrives, so the label still reads x10.
        Assert.Null(GameScene.Find<ECCoinEvent>());
        Assert.Equal(1, PlayerPrefs.GetInt("coin_01_get"));
        Assert.Equal(FlagStatus.Touched, FlagManager.Instance.GetFlagStatus("clear_coin_01"));
        Assert.Equal("x10", GUIGroup.Instance.HUD.CoinValue.text);

        GameScene.Run(2f);                              // it reaches the HUD's coin icon
        // 10 + 3 = 13, in both the player data and the HUD label.
        Assert.Equal(13, PlayerDatas.Instance.Coin);
        Assert.Equal("x13", GUIGroup.Instance.HUD.CoinValue.text);
        GameScene.Run(1f);                              // the tap's effect, the flying coin and its count are gone
        // Spawned effects are children of the EffectController, so a child count of zero means
        // none was left behind.
        Assert.Equal(0, Singleton<EffectController>.Instance.transform.childCount);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void TheFlashlightPickedUpInARoomEnablesTheSwitchThatDarkensAndLightsTheRoom()
    {
        // The item event uses the saved flag f_item_magnet and gives item_flashlight2; the room's
        // LightController gets separate light and mask objects for the switch to flip between.
        GameScene.PlaySavedGame(() => PlayerPrefs.SetInt("f_item_magnet", 1), room =>
        {
            GameScene.Event<ECItemEvent>(room, "f_item_magnet", 0, 0).ItemID = "item_flashlight2";
            var lamp = GameScene.Child<LightController>(room.transform);
            lamp.LightObject = GameScene.Child<Transform>(lamp.transform, "Light").gameObject;
            lamp.MaskObject = GameScene.Child<Transform>(lamp.transform, "Mask").gameObject;
        });
        LightController lamp = Room.GetComponentInChildren<LightController>();
        LightButton button = GUIGroup.Instance.HUD.GetComponentInChildren<LightButton>();
        // Before the flashlight is owned, the HUD switch's collider is off, so taps on it do
        // nothing, and the light object is inactive.
        Assert.False(button.GetComponent<BoxCollider2D>().enabled);
        Assert.False(lamp.LightObject.activeSelf);

        Tap(0, 0);                                      // the flashlight
        // One tap on the flashlight completes its clear flag, enables the switch in its on state
        // and lights the room.
        Assert.Equal(FlagStatus.Complete, FlagManager.Instance.GetFlagStatus("clear_item_flashlight2"));
        Assert.True(button.GetComponent<BoxCollider2D>().enabled);
        Assert.True(button.IsOn);
        Assert.True(lamp.LightObject.activeSelf);
        Tap(0, -400);                                   // the item panel's Hide

        // Each tap toggles PlayerDatas.IsFlashLightOn: off shows the mask and hides the light, and
        // on does the reverse.
        Tap(160, 580);                                  // HUD: the switch
        Assert.False(PlayerDatas.Instance.IsFlashLightOn);
        Assert.False(lamp.LightObject.activeSelf);
        Assert.True(lamp.MaskObject.activeSelf);
        Tap(160, 580);
        Assert.True(lamp.LightObject.activeSelf);
        Assert.False(lamp.MaskObject.activeSelf);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void ExitIsRefusedInTheDarkAndLeadsFromTheRoomToTheCorridorWithTheLight()
    {
        // The flashlight is saved in the bag and CurrentX is saved as 7; after passing through
        // Exit, the saved CurrentX must read the new value, 10.
        GameScene.PlaySavedGame(() =>
        {
            PlayerPrefs.SetString("ItemControllerItems", "item_flashlight2");
            PlayerPrefs.SetInt("CurrentX", 7);
        });
        // floor4 has to be registered before Exit asks LoadScene for it.
        GameScene.Room("floor4");
        Tap(160, 580);                                  // HUD: the switch, off
        Tap(0, 450);                                    // Exit
        // With the light off, Exit only shows this line, and Navigation stays on room_f.
        Assert.Equal("It is too dark.", GUIGroup.Instance.Text.Text.Text);
        Assert.Equal("room_f", Singleton<Navigation>.Instance.CurrentScene);

        Tap(160, 580);                                  // on
        Tap(0, 450, 2f);
        Assert.Equal("floor4(Clone)", Room.name);
        Navigation nav = Singleton<Navigation>.Instance;
        // Navigation's six fields are compared as one array so that a failure shows every value:
        // scene, source, X, Y, direction and floor.
        Assert.Equal(new object[] { "floor4", "room_f", 10, 3, Directions.Right, 3 },
            new object[] { nav.CurrentScene, nav.CurrentSource, nav.CurrentX, nav.CurrentY, nav.CurrentDirection, nav.CurrentFloor });
        Assert.Equal(10, PlayerPrefs.GetInt("CurrentX"));
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void GoingToTheBasementWithAFadeDarkensLoadsAndStartsTheRoomThenShowsIt()
    {
        GameScene.PlaySavedGame();
        GameScene.Room("floorb1");
        // The third argument asks for a fade: the old room goes dark, the new room is loaded and
        // started, and then the fade lifts.
        GameController.Instance.GoToScene("floorb1", "room_f", true);
        GameScene.Run(0.9f);
        // Just under a second in, the fade sprite is nearly opaque over the old room.
        Assert.True(GUIGroup.Instance.FadeSprite.color.a > 0.9f);     // the old room goes dark
        GameScene.Run(2f);
        Assert.Equal("floorb1(Clone)", Room.name);
        // A set SceneCamera shows that the new room was initialized, not only instantiated.
        Assert.NotNull(Room.SceneCamera);                               // the room is initialized
        // The floor is stored both in Navigation and in the CurrentFloor pref.
        Assert.Equal(4, Singleton<Navigation>.Instance.CurrentFloor);
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentFloor"));
        Assert.Equal(0f, GUIGroup.Instance.FadeSprite.color.a);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void APricedPuzzleIsUnlockedWithCoinsAndOffersTheShopWhenThereAreTooFew()
    {
        // The saved game starts with 10 coins, so a price of 8 can be paid once but not twice.
        OpenPuzzle(puzzle => puzzle.Price = 8);
        DetailPanel detail = GUIGroup.Instance.Detail;
        Assert.True(detail.gameObject.activeInHierarchy);
        Assert.True(detail.UnlockParent.activeSelf);
        Assert.Equal("Unlock this puzzle for 8 coins.", detail.UnlockText.text);
        Assert.Equal("Unlock", detail.UnlockButtonText.text);

        Tap(0, -450);                                   // Unlock, with 10 coins
        // 10 - 8 = 2, shown on the HUD as x2.
        Assert.Equal(2, PlayerDatas.Instance.Coin);
        Assert.Equal("x2", GUIGroup.Instance.HUD.CoinValue.text);

        Tap(0, -450);                                   // again, with 2
        // With 2 coins, below the price of 8, the balance stays as it was and a message dialog is
        // added under DialogParent.
        Assert.Equal(2, PlayerDatas.Instance.Coin);
        MessageDialog dialog = GUIGroup.Instance.DialogParent.GetComponentInChildren<MessageDialog>();
        Assert.Equal("Not enough coins. Go to the shop?", dialog.Text.text);
        Tap(-150, -100);                                // Yes
        Assert.True(GUIGroup.Instance.Shop.gameObject.activeInHierarchy);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void APuzzlesMovieHintShowsTheHintOnceTheVideoIsWatched()
    {
        // The puzzle's Hint key is also the flag that the watched ad sets to 1.
        OpenPuzzle(puzzle => puzzle.Hint = "LK_HINT_03");
        Assert.True(GUIGroup.Instance.Detail.HintParent.activeSelf);
        Tap(0, 450);                                    // the movie hint: the ad plays to its end
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("LK_HINT_03"));
        // Once the ad is watched, the movie hint's parent is hidden and the hint list's detail
        // opens over the puzzle.
        Assert.False(GUIGroup.Instance.Detail.HintParent.activeSelf);
        HintDetailPanel hint = GUIGroup.Instance.Hint.Detail;
        Assert.True(hint.gameObject.activeInHierarchy);
        Assert.Equal("Hint 3", hint.Title.text);
        Tap(300, 560);                                  // its Hide: back to the puzzle
        Assert.False(hint.gameObject.activeSelf);
        Assert.True(GUIGroup.Instance.Detail.gameObject.activeInHierarchy);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void TheOpeningTypesItsFirstLineAndItsNoLeadsToEndingZeroAndBackToTheTitle()
    {
        // A fresh start has no game data and goes to the attention panel first, which is why Start
        // is used rather than PlaySavedGame.
        GameScene.Start();
        GameScene.Run(20.5f);                           // the attention panel, then the opening
        OpeningPanel opening = GameScene.Find<OpeningPanel>();
        GameScene.Run(11f);                             // the fade and the first step; the second starts its narration
        // Steps[1] is the opening's second step; its TextPanel types the first narration line.
        TextPanel text = opening.Steps[1].GetComponentInChildren<TextPanel>();
        Assert.True(text.gameObject.activeInHierarchy);
        Assert.Equal("Opening A1", text.Text.SpriteText.text);

        GameScene.Run(110f);                            // sixteen lines, then the question
        MessageDialog dialog = GUIGroup.Instance.DialogParent.GetComponentInChildren<MessageDialog>();
        Assert.Equal("Will you go on?", dialog.Text.text);
        Assert.Equal("Give up", dialog.No.GetComponent<tk2dTextMesh>().text);
        Tap(150, -100, 16f);                            // No: the bad line, then ending 0
        // The test uses == rather than Assert.Null because a destroyed engine object compares
        // equal to null while the C# reference stays set.
        Assert.True(opening == null);
        EndingPanel ending = GameScene.Find<EndingPanel>();
        Assert.Equal("Bad ending 0", ending.ScrollText.text);
        // Reaching ending 0 completes clear_bad_end0.
        Assert.Equal(FlagStatus.Complete, FlagManager.Instance.GetFlagStatus("clear_bad_end0"));

        GameScene.Run(30f);                             // the credits scroll up; then Back
        // Back, tapped at (0, -560) after the credits, destroys the ending and returns to the
        // title panel.
        Tap(0, -560, 2f);
        Assert.True(ending == null);
        Assert.True(GUIGroup.Instance.Startup.gameObject.activeInHierarchy);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void AStyledLineEndingInAShortColourMarkIsTypedToItsEnd()
    {
        GameScene.PlaySavedGame();
        GameString.SetString("LK_STYLED", SystemLanguage.English, "$$Red ^cf00f");
        Typewriter typewriter = GUIGroup.Instance.Text.Text;
        // Inline styling is turned on so the mark counts as styling; the typed text must still
        // reach its last character, with the leading $$ gone.
        typewriter.SpriteText.inlineStyling = true;
        GUIGroup.Instance.Text.Show("LK_STYLED");
        GameScene.Run(4f);
        Assert.Equal("Red ^cf00f", typewriter.SpriteText.text);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void TheBagHoldsFiveItemsInARowOnTheScreenAndTheFifthIsTapped()
    {
        // item_bar is the fifth of the eleven saved items.
        GameScene.PlaySavedGame(() => PlayerPrefs.SetString("ItemControllerItems",
            "item_tape,item_book,item_magnet,item_key,item_bar,item_battery,item_alarmclock,item_tvcon1,item_tvcon2,item_glassball,item_driver"));
        BagPanel bag = GUIGroup.Instance.Bag;
        Tap(-280, -580);                                // HUD: Bag
        // The chocolate test picks the second item at x = -120, which puts the five columns at
        // -240, -120, 0, 120 and 240; x = 240 is the row's last column, so the tap must select
        // item_bar.
        Tap(240, 300);                                  // the fifth item, the row's last
        Assert.Equal("item_bar", Assert.Single(bag.Selected).Name);
        // Selecting an item also shows one detail entry with the item's display name.
        Assert.Equal("Bar", Assert.Single(bag.DetailItems).Text.text);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void AnEmptyBagDraggedLeftStaysOnItsFirstPage()
    {
        GameScene.PlaySavedGame();
        BagPanel bag = GUIGroup.Instance.Bag;
        Tap(-280, -580);                                // HUD: Bag, with no items
        Drag(new Vector2(500, 800), new Vector2(200, 800));    // leftward, past the scroll distance
        // The extra second lets any page snap finish; with no items, both the page index and the
        // items' x must stay at 0.
        GameScene.Run(1f);
        Assert.Equal(0, bag.CurrentPage);
        Assert.Equal(0f, bag.ItemsParent.localPosition.x);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void TheMapLightsTheCurrentRoomAndIsDragged()
    {
        GameScene.PlaySavedGame(() => PlayerPrefs.SetInt("IsShowMap", 1));
        Tap(-140, -580);                                // HUD: Map
        MapPanel map = GUIGroup.Instance.Map;
        // In MapObjects[3], the first child of room_f's marker is active, which marks the room the
        // player is in.
        Assert.True(map.MapObjects[3].transform.Find("room_f").GetChild(0).gameObject.activeSelf);

        // A drag of (+100, -50) on the screen from its centre moves the map's parent by the same
        // (100, -50), one world unit per pixel.
        Drag(new Vector2(360, 640), new Vector2(460, 590));
        GameScene.Run(0.1f);
        Assert.Equal(new Vector3(100, -50, 0), map.MapObjectsParent.transform.localPosition);

        MapObject mapObject = map.MapObjectsParent.GetComponent<MapObject>();
        // The axis is set for one frame only and cleared before the game runs on, so the wheel
        // gives a single zoom step of PinchTolerance.
        InputDriver.SetAxis("Mouse ScrollWheel", 0.1f); // one notch of the wheel: one frame
        Engine.Step(1f / 60f);
        InputDriver.SetAxis("Mouse ScrollWheel", 0f);
        GameScene.Run(0.1f);
        Assert.Equal(1f + mapObject.PinchTolerance, mapObject.transform.localScale.x);

        // A pinch with one finger held still: 120 apart, then 180; the scale goes half of 60 / 300.
        InputDriver.SetTouches(new Touch { position = new Vector2(300, 640), phase = TouchPhase.Began },
            new Touch { fingerId = 1, position = new Vector2(420, 640), phase = TouchPhase.Began });
        Engine.Step(1f / 60f);
        // Began on both fingers sets the starting distance of 120; in the next frame only the
        // second finger moves, 60 px further out.
        InputDriver.SetTouches(new Touch { position = new Vector2(300, 640), phase = TouchPhase.Stationary },
            new Touch { fingerId = 1, position = new Vector2(480, 640), phase = TouchPhase.Moved });
        Engine.Step(1f / 60f);
        // Clearing the touches ends the pinch before the scale is read; 1.2 is the wheel step and
        // this pinch together, checked to 4 decimal places.
        InputDriver.SetTouches();
        GameScene.Run(0.1f);
        Assert.Equal(1.2, mapObject.transform.localScale.x, 4);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void TheStreamingButtonsStartPublishingAndStopIt()
    {
        GameScene.PlaySavedGame();
        // Start and stop sit at the same HUD spot, so the same tap at (20, 580) first starts and
        // then stops publishing, and only one button is active at a time.
        Transform nico = GUIGroup.Instance.HUD.GetComponentInChildren<NicoNicoUI>().transform;
        GameObject start = nico.Find("StartRecording").gameObject, stop = nico.Find("StopRecording").gameObject;
        Assert.True(start.activeSelf);
        Assert.False(stop.activeSelf);

        Tap(20, 580);                                   // start
        // The start shows up as the log line written when the SDK's publish view opens.
        Assert.Contains("Log: NicoNico.ShowPublishView Escape game play", Debug.Messages);
        Assert.False(start.activeSelf);
        Assert.True(stop.activeSelf);
        Tap(20, 580);                                   // stop
        Assert.True(start.activeSelf);

        NicoNicoUI ui = nico.GetComponent<NicoNicoUI>();
        UnityEngine.Object.Destroy(nico.gameObject);    // the SDK outlives the UI and calls it no more
        GameScene.Run(0.1f);
        // Once the UI is destroyed and a frame has run, the SDK's private StartedPublishing event,
        // read by reflection from its shared instance, must hold no handler whose target is the
        // destroyed UI.
        var handlers = (Delegate)typeof(NicoNico).GetField("StartedPublishing", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(NicoNico.SharedInstance);
        Assert.DoesNotContain(handlers == null ? new Delegate[0] : handlers.GetInvocationList(), d => d.Target == (object)ui);
        Assert.Empty(GameScene.Errors());
    }
}
