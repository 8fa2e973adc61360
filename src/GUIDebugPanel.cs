/*
 * A debug panel whose button toggles its foreground. Initialize deletes every saved PlayerPrefs
 * entry and quits the application.
 */
using UnityEngine;

public class GUIDebugPanel : Panel
{
    public void ShowDebugPanel()
    {
        Foreground.gameObject.SetActive(!Foreground.gameObject.activeInHierarchy);
    }

    public void ItemAdd()
    {

    }

    public void AddDiamond()
    {

    }

    public void AddGolden()
    {
    }

    public void Initialize()
    {
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }
}
