using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class GameController : GameControllerBase
{
    public static GameController Instance;
    public IntervalHealer intervalHealer;
    public ECScene CurrentScene;
    public bool IsLock;
    public bool IsLockUI;
    public bool IsLockEvent;
    public Transform SceneParent;
    public int movieCount;

    public override void Start()
    {
        base.Start();

        RenderSettings.ambientSkyColor = Color.black;

        movieCount = Persistence.GetValue(SaveKeys.MovieCount, 1);
        intervalHealer.GetCount = new System.Func<int>(GetMovieCount);
        intervalHealer.SetCount = new Action<int>(SetMovieCount);
        
        LoadGameData();
        Singleton<GUIGroup>.Instance.Text.Show();
        Startup();
    }

    public void Startup()
    {
        if (!PlayerDatas.Instance.IsHasGameData)
        {
            Singleton<GUIGroup>.Instance.ShowAttentionPanel();
        }
        else
        {
            Singleton<GUIGroup>.Instance.ShowStartupPanel();
        }
    }

    public void LoadGameData()
    {
        PlayerDatas.Instance.Load();
        Singleton<Navigation>.Instance.Load();
        FlagManager.Instance.Load();
        Singleton<ItemManager>.Instance.Load();
    }

    public int GetMovieCount()
    {
        return movieCount;
    }

    public void SetMovieCount(int count)
    {
        movieCount = count;
        Persistence.SetValue(SaveKeys.MovieCount, movieCount);
        Persistence.Save();
    }

    public void Lock()
    {
        IsLock = true;
    }

    public void UnLock()
    {
        IsLock = false;
    }

    public void LockEvent()
    {
        IsLockEvent = true;
    }

    public void UnLockEvent()
    {
        IsLockEvent = false;
    }

    public void LockUI()
    {
        IsLockUI = true;
    }

    public void UnLockUI()
    {
        IsLockUI = false;
    }

    void Awake()
    {
        Instance = this;

        SceneParent.Clear();
    }

    public int GetCompleteRate()
    {
        string[] flagNames = Enum.GetNames(typeof(ECEventFlags));
        float total = 0;
        float complete = 0;
        for (int i = 0; i < flagNames.Length; i++)
        {
            if (flagNames[i].StartsWith("clear_")) 
            {
                total++;
                if (FlagManager.Instance.GetFlagStatus(flagNames[i]) == FlagStatus.Complete)
                {
                    complete++;
                }
            }
        }


        return (int)(complete/total*100);
    }
    
    public void ShowEnding(int number)
    {
        Lock();
        SceneParent.Clear();
        Singleton<GUIGroup>.Instance.ShowEndingPanel(number);
    }

    public void LoadScene(string scene, string source)
    {
        Lock();
        SceneParent.Clear();
        Singleton<DustbinController>.Instance.transform.Clear();
        Debug.Log("Load : scenes/" + scene);
        ECScene loadScene = GameManager.Load<ECScene>("scenes/" + scene);
        if (loadScene.Music == null)
        {
            GameManager.Sound.StopBGM();
        }
        else if (GameManager.Sound.BGMPlayer.clip != null
            && GameManager.Sound.BGMPlayer.clip.name != loadScene.Music.name)
        {
            GameManager.Sound.StopBGM();
        }

        loadScene.gameObject.SetActive(true);
        this.CurrentScene = loadScene;
        Singleton<GUIGroup>.Instance.HUD.Show();
        Singleton<GUIGroup>.Instance.Text.Show();
        Singleton<GUIGroup>.Instance.HUD.Fomat();
        loadScene.transform.SetParent(SceneParent);

        Singleton<Navigation>.Instance.CurrentScene = scene;
        Singleton<Navigation>.Instance.CurrentSource = source;

        if (scene == "floor3")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 2;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        }
        else if (scene == "floor2")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 1;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        }
        else if (scene == "floor1")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 0;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        }
        else if (scene == "floor4")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 3;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        } else if (scene == "floorb1")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 4;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        }
        
        Persistence.SetValue(SaveKeys.CurrentScene, scene);
        Persistence.SetValue(SaveKeys.CurrentSource, source);

        Persistence.Save();

        Singleton<MemoryWarningReciever>.Instance.Collect();

        loadScene.Initialize(false);
        NotificationCenter.Instance.PostNotification("CHANGE_SCENE", scene);
    }

    public void GoToSceneQuick(string scene, string source)
    {
        SceneParent.Clear();
        ECScene loadScene = GameManager.Load<ECScene>("scenes/" + scene);
        loadScene.gameObject.SetActive(true);
        this.CurrentScene = loadScene;
        Singleton<GUIGroup>.Instance.HUD.Show();
        Singleton<GUIGroup>.Instance.Text.Show();
        Singleton<GUIGroup>.Instance.HUD.Fomat();
        loadScene.transform.SetParent(SceneParent);

        Singleton<Navigation>.Instance.CurrentScene = scene;
        Singleton<Navigation>.Instance.CurrentSource = source;

        Persistence.SetValue(SaveKeys.CurrentScene, scene);
        Persistence.SetValue(SaveKeys.CurrentSource, source);

        Persistence.Save();

        loadScene.Initialize(true);
        NotificationCenter.Instance.PostNotification("CHANGE_SCENE", scene);
    }

    public void GoToScene(string scene, string source)
    {
        Singleton<GUIGroup>.Instance.Fade(() =>
        {
            Instance.LoadScene(scene, source);
        });
    }

    public void GoToScene(string scene, string source, bool fade)
    {
        GoToScene(scene, source, fade, null);
    }

    public void GoToScene(string scene, string source, Action callback)
    {
        GoToScene(scene, source, true, 0f, callback);
    }

    public void GoToScene(string scene, string source, bool fade, Action callback)
    {
        GoToScene(scene, source, fade, 0f, callback);
    }

    public void GoToScene(string scene, string source, bool fade, float delay, Action callback)
    {
        StartCoroutine(GoToSceneCoroutine(scene, source, fade, delay, callback));
    }

    public IEnumerator GoToSceneCoroutine(string scene, string source, bool fade, float delay, Action callback)
    {
        Lock();
        yield return new WaitForSeconds(delay);
        if (fade)
        {
            Singleton<GUIGroup>.Instance.FadeIn(1f);
            yield return new WaitForSeconds(1f);
        }

        if (callback != null)
            callback();

        SceneParent.Clear();

        GameManager.Sound.StopBGM();
        GameManager.Sound.StopSE();
        Resources.UnloadUnusedAssets();

        ResourceRequest resReq = Resources.LoadAsync<GameObject>("scenes/" + scene);

        while (!resReq.isDone)
        {
            Debug.Log("Loading progress:" + resReq.progress);
            yield return new WaitForSeconds(0f);
        }

        ECScene loadScene = ((GameObject)Instantiate(resReq.asset)).GetComponent<ECScene>();
        CurrentScene = loadScene;
        loadScene.transform.SetParent(SceneParent);

        Singleton<Navigation>.Instance.CurrentScene = scene;
        Singleton<Navigation>.Instance.CurrentSource = source;

        if (scene == "floor3")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 2;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        }
        else if (scene == "floor2")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 1;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        }
        else if (scene == "floor1")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 0;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        }
        else if (scene == "floor4")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 3;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        }
        else if (scene == "floorb1")
        {
            Singleton<Navigation>.Instance.CurrentFloor = 4;
            Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
        }

        Persistence.SetValue(SaveKeys.CurrentScene, scene);
        Persistence.SetValue(SaveKeys.CurrentSource, source);

        Persistence.Save();

        Singleton<GUIGroup>.Instance.HUD.Show();
        Singleton<GUIGroup>.Instance.Text.Show();
        Singleton<GUIGroup>.Instance.HUD.Fomat();

        loadScene.Initialize(false);
        NotificationCenter.Instance.PostNotification("CHANGE_SCENE", scene);

        if (fade)
        {
            Singleton<GUIGroup>.Instance.FadeOut(1f);
            yield return new WaitForSeconds(1f);
        }
        UnLock();
    }

    public void Clear()
    {
        SceneParent.transform.Clear();
    }

#if UNITY_ANDROID
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            DateTime now = DateTime.Now;
            int h = now.Hour;

            DateTime nextTime = now;
            if (h < 12)
            {
                nextTime = new DateTime(now.Year, now.Month, now.Day, 12, 00, 00);
            }
            else if (h < 21)
            {
                nextTime = new DateTime(now.Year, now.Month, now.Day, 21, 00, 00);
            }

            TimeSpan remaining = nextTime - now;
            int r = (int)remaining.TotalSeconds;

            if (r > 0 )
            {
                Debug.Log("RegistNotification:" + r);
                Native.RegistNotification(r, Localize.Format(Strings.LK_PUSH_DOUBLE_TITLE),
                    Localize.Format(Strings.LK_PUSH_DOUBLE_CONTENT));
            }
        }
    }
#endif
}
