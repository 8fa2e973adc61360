/*
 * Base for components meant to have one live instance. The first one to wake claims the static
 * Instance and runs Initialize, and any later copy destroys its whole GameObject.
 */
using UnityEngine;

/// <summary>
/// シングルトン
/// </summary>
/// <typeparam name="T">クラス名を指定</typeparam>
public abstract class Singleton<T> : MonoBehaviour
	where T : Singleton<T>
{
	private static T sInstance;
	
	public static T Instance
	{
		// Null until the first instance has woken.
		get { return sInstance; }
	}

	protected virtual void Initialize() { }
	
	void Awake()
	{
		// A duplicate destroys its whole GameObject, not just this component, and never runs
		// Initialize.
		if (sInstance != null && sInstance != this)
		{
			Destroy(gameObject);
			return;
		}
		sInstance = (T)this;
		Initialize();
	}
}
