/*
 * Base game flow controller. Start sets the status to Initialize and runs GameInitialize, which
 * runs GameStartup, which tells the display to prepare. Play begins only when something calls
 * GameStart. Clear, over and pause freeze the game by setting timeScale to 0, while start and
 * resume set it back to 1. Every step is virtual so subclasses can extend it.
 */
using UnityEngine;

public class GameControllerBase : MonoBehaviour, IGameController
{
    public GameStatus Status;
    public GameObject GameRegion;

    public virtual void Start()
    {
        Status = GameStatus.Initialize;
        GameInitialize();
    }

    public virtual void GameInitialize()
    {
        Debug.Log("GameInitialize");
        GameStartup();
    }

    public virtual void GameStartup()
    {
        Debug.Log("GameStartup");

        // 画面反映
        GameManager.Display.GameStartup();
    }

    public virtual void GameStart()
    {
        Debug.Log("GameStart");
        // Restores time and shows the play area, but leaves Status as it was.
        Time.timeScale = 1.0f;
        GameRegion.SetActive(true);
    }

    public virtual void GameClear()
    {
        Debug.Log("GameClear");
        Time.timeScale = 0.0f;

        // 状態
        Status = GameStatus.Clear;
    }

    public virtual void GameOver()
    {
        Debug.Log("GameOver");
        Time.timeScale = 0.0f;

        // 状態
        Status = GameStatus.Over;
    }

    public virtual void GamePause()
    {
        Debug.Log("GamePause");
        Status = GameStatus.Pause;
        Time.timeScale = 0.0f;
    }

    public virtual void GameResume()
    {
        Debug.Log("GameResume");
        Time.timeScale = 1.0f;
        // Resume is the only step here that sets Status to Playing.
        Status = GameStatus.Playing;
    }

    public virtual void GameQuit()
    {
        // Quit and back only log in this base class.
        Debug.Log("GameQuit");
    }

    public virtual void GameBack()
    {
        Debug.Log("GameBack");
    }
}
