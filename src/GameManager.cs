using UnityEngine;


/// <summary>
/// Scene-wide singleton that holds the game's manager components and exposes the display, localize
/// and sound managers through static properties on Instance. Its static helpers load prefabs from
/// Resources or clone given objects, and return either the new GameObject or one of its components.
/// </summary>
public class GameManager : Singleton<GameManager> {	
	
	public GameController Game;
	public SoundManager sound;
	public DisplayManager display;
	public LocalizeManager localize;
	
	public static DisplayManager Display
	{
		get { return Instance.display; }
	}
	
	public static LocalizeManager Localize
	{
		get { return Instance.localize; }
	}
	
	public static SoundManager Sound
	{
		get { return Instance.sound; }
	}
	
	public void GameReset()
	{
		// Erases every PlayerPrefs key.
		PlayerPrefs.DeleteAll();
	}
	
	public static GameObject LoadInstance(string name)
	{
		return (GameObject)Instantiate(Resources.Load(name, typeof(GameObject)));
	}
	
	public static T Load<T>(string name)
		where T : Component
	{
		return ((GameObject)Instantiate(Resources.Load(name, typeof(GameObject)))).GetComponent<T>();
	}
	
	public static GameObject Instantiate(GameObject prefab)
	{
		return (GameObject)Object.Instantiate(prefab);
	}
	
	public static T Instantiate<T>(Object prefab)
		where T : Component
	{
		// A GameObject prefab is cloned and then searched for T. Any other object is cloned and
		// cast directly to T, and that cast throws if the clone is not a T.
		if (prefab is GameObject) {
			return ((GameObject)Object.Instantiate(prefab)).GetComponent<T>();
		} else {
			return (T)Object.Instantiate(prefab);
		}
	}
	
	public static T Instantiate<T>(Object prefab, Vector3 position)
		where T : Component
	{
		return Instantiate<T>(prefab ,position,Quaternion.identity);
	}
	
	public static T Instantiate<T>(Object prefab, Vector3 position, Quaternion rotation)
		where T : Component
	{
		if (prefab is GameObject) {
			return ((GameObject)Object.Instantiate(prefab, position, rotation)).GetComponent<T>();
		} else {
			return (T)Object.Instantiate(prefab,position,rotation);
		}
	}
	
	
	
	
}
