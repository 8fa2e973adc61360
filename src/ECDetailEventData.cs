/*
 * Base for content shown in the detail panel. On Start it initializes the ECEvent components
 * beneath it, and each frame it runs the event-hint check against the UI camera. Unlock sets
 * ClearByUserFlag to touched only when the unlock is not paid with coins, Close hides the detail
 * panel, and OnClosed posts CLOSE_DETAIL unless NotSendCloseMessage is set.
 */
using System;
using UnityEngine;

public class ECDetailEventData : MonoBehaviour
{
	public string Type;
	public string Name;
	public int Price;
	public string Hint;
	public UnityEngine.Object Sound;
	public string Parameter;
	public bool NotSendCloseMessage;
	public bool IsShowHelp;
	public string ClearByUserFlag;
	public ECDetailEventData GotoByClosed;

	public virtual string UnlockText
	{
		get { return null; }
	}
	
	public virtual string UnlockButtonText
	{
		get { return null; }
	}
	
	protected virtual void Update()
	{
		// The lock argument is true while the game controller is locked, a hinted UI button is
		// active or the second sub panel is showing.
		ECScene.CheckEventHint(GameManager.Display.UICamera, GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUIButton || Singleton<GUIGroup>.Instance.IsSubShowed2, null);
	}
	
	public virtual void OnCreate()
	{
	
	}
	
	public virtual void Initialize()
	{
		// Passing true includes inactive children, so events hidden by their flag state are also
		// initialized.
		var events = this.GetComponentsInChildren<ECEvent>(true);
		for(int i = 0; i < events.Length; i ++)
		{
			events[i].Initialize();
		}
	}
	
	public virtual void Terminate()
	{
	}
	
	public virtual void Unlock(bool byCoin)
	{
		// An empty ClearByUserFlag means there is no flag to set.
		if(!byCoin && !string.IsNullOrEmpty(ClearByUserFlag))
		{
			FlagManager.Instance.SetFlagStatus(ClearByUserFlag, FlagStatus.Touched, true, true);
		}
	}
	
	public void Close()
	{
		Singleton<GUIGroup>.Instance.Detail.Hide();
	}
	
	public void OnClosed()
	{
		if(!this.NotSendCloseMessage)
		{
			NotificationCenter.Instance.PostNotification("CLOSE_DETAIL", this);
		}
	}
	
	protected virtual void Start()
	{
		Initialize();
	}
}
