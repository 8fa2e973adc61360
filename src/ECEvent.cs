/*
 * Base for flag-driven scene events. Awake destroys events whose Round is above the cleared-game
 * count, turns the "None" flag into an empty one, subscribes to MSG_FLAG_UPDATED and applies the
 * current flag state. OnFlagChanged unlocks an untouched flag once all of its needed flags are
 * touched or cleared, and keeps the object active only while its flag is neither untouched nor
 * cleared. FrameUpdate runs only after Initialize has been called, and OnDestroy unsubscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ECEvent : MonoBehaviour
{
	public List<string> NeedFlags;
	public string NeedItem;
	public bool OverItem;
	public string Flag;
	public string Type;
	public int Round;
	public bool Initialized;
	
	
	protected virtual void Awake()
	{
		// For example, an event with Round 2 is destroyed when GameClearedCount is 1.
		if(Round > PlayerDatas.Instance.GameClearedCount)
		{
			Destroy(this.gameObject);
			return;
		}
		
		if(Flag == "None")
		{
			Flag = string.Empty;
		}
			
		NotificationCenter.Instance.AddObserver(this, OnFlagChanged, "MSG_FLAG_UPDATED");
		// The state is applied once right away, so visibility is correct before the first
		// notification arrives.
		OnFlagChanged(null);
		Startup();
	}
	
	protected virtual void Startup()
	{
	}
	
	protected virtual void Start()
	{
	}
	
	public virtual void Initialize()
	{
		Initialized = true;
	}
	
	protected virtual void Update()
	{
		if(Initialized)
		{
			FrameUpdate();
		}
	}
	
	protected virtual void FrameUpdate()
	{
	}
	
	public virtual void OnFlagChanged(object flagName)
	{
		// An empty flag skips all flag logic and leaves the object's active state unchanged.
		if (Flag == string.Empty)
		{
			return;
		}
		
		var status = FlagManager.Instance.GetFlagStatus(Flag);
		if (status == FlagStatus.UnTouched)
		{
			bool unlock = true;
			for (int i = 0; i < NeedFlags.Count; ++ i)
			{
				var status1 = FlagManager.Instance.GetFlagStatus(NeedFlags[i]);
				unlock = unlock && (status1 == FlagStatus.Touched || status1 == FlagStatus.Cleared);
			}
			
			// With an empty list, unlock stays true, so only the count check stops an event with
			// no needed flags from unlocking itself here.
			if (unlock && NeedFlags.Count > 0)
			{
				FlagManager.Instance.SetFlagStatus(Flag, FlagStatus.UnLocked, true);
			}
			
		}
		
		// The status is read again because the unlock above may have changed it.
		status = FlagManager.Instance.GetFlagStatus(Flag);
		if (status == FlagStatus.UnTouched || status == FlagStatus.Cleared)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
	
	protected virtual void OnDestroy()
	{
		NotificationCenter.Instance.RemoveObserver(this, "MSG_FLAG_UPDATED");
	}
}
