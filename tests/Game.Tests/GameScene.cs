using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game's main scene on a fresh engine, with its own PlayerPrefs file, driven in simulated time.</summary>
public static class GameScene
{
    /// <summary>A new PlayerPrefs file (no saved data); values set in <paramref name="prefs"/> are saved to it before the start.</summary>
    public static string NewPrefs(Action prefs = null)
    {
        Prefs.Path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");
        if (prefs != null)
        {
            prefs();
            PlayerPrefs.Save();
            Prefs.Path = Prefs.Path;
        }
        return Prefs.Path;
    }

    /// <summary>Resets the engine and the game's statics that outlive it, builds the main scene and runs its first frame.</summary>
    public static void Start(string prefsPath = null)
    {
        Prefs.Path = prefsPath ?? NewPrefs();
        Engine.Reset();
        FlagManager.mInstance = null;
        typeof(NotificationCenter).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        ECFDeskGotoEvent.CurrentPassword = string.Empty;
        Debug.Echo = false;
        MainScene.Build();
        Engine.Step(1f / 60f);
    }

    /// <summary>Runs the player loop for the given simulated seconds.</summary>
    public static void Run(float seconds) { Engine.Run(seconds); }

    /// <summary>The log lines that report an exception or an error.</summary>
    public static string[] Errors() { return Debug.Messages.FindAll(m => m.StartsWith("Exception:") || m.StartsWith("Error:")).ToArray(); }

    /// <summary>Registers the room prefab LoadScene instantiates: the scene root with its two layers and camera prefab
    /// (a pixel a world unit, as the UI camera).</summary>
    public static ECScene Room(string name)
    {
        var room = Engine.MarkTemplate(new GameObject(name)).AddComponent<ECScene>();
        new GameObject("Background").AddComponent<ECBackgroundLayer>().transform.SetParent(room.transform);
        new GameObject("Events").AddComponent<ECEventLayer>().transform.SetParent(room.transform);
        room.SceneCameraPrefab = Engine.MarkTemplate(new GameObject("SceneCamera")).AddComponent<Camera>();
        room.SceneCameraPrefab.orthographicSize = Screen.height / 2f;
        Assets.Register("scenes/" + name, room.gameObject);
        return room;
    }

    /// <summary>A child of the room prefab (so it wakes in the room's copy only) with the given component.</summary>
    public static T Child<T>(Transform parent, string name = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.transform.SetParent(parent);
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    /// <summary>An event on the room's event layer at (x, y) with a 100 x 100 collider, its lists and strings as a scene leaves them.</summary>
    public static T Event<T>(ECScene room, string flag, float x, float y) where T : ECEvent
    {
        var e = Child<T>(room.GetComponentInChildren<ECEventLayer>().transform);
        e.transform.localPosition = new Vector3(x, y, 0);
        e.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
        e.Flag = flag;
        e.NeedItem = string.Empty;
        e.NeedFlags = new List<string>();
        return e;
    }

    /// <summary>A saved game entered through Continue into room_f, built by <paramref name="room"/>, so the HUD is up.</summary>
    public static void PlaySavedGame(Action prefs = null, Action<ECScene> room = null)
    {
        Start(NewPrefs(() => { PlayerPrefs.SetInt("IsHasGameData", 1); if (prefs != null) prefs(); }));
        ECScene r = Room("room_f");
        if (room != null) room(r);
        Run(1f);
        Tap(0, -200, 8f);                               // title: Continue; the room's name shows for 4 s
        Assert.NotNull(GameController.Instance.CurrentScene);
    }

    /// <summary>Taps the UI at world (x, y) and lets the game react for the given seconds.</summary>
    public static void Tap(float x, float y, float seconds = 0.5f)
    {
        InputDriver.Tap(new Vector2(x + 360, y + 640));
        Run(seconds);
    }

    /// <summary>The first live object of the type in the scene (an instantiated panel, say), or null.</summary>
    public static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
}
