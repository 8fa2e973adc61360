/*
 * Touchable coin that can be collected once: a touch posts MSG_GET_COIN, stores a per-flag "_get"
 * value, marks the "clear_" flag as touched and destroys the object, and any later flag refresh
 * destroys it at once if that value is already set.
 */
using UnityEngine;

public class ECCoinEvent : ECTouchEvent
{
	public int Coin;
	
	public override void OnFlagChanged(object flagName)
	{
		base.OnFlagChanged(flagName);
		var key = this.Flag + "_get";
		// This runs after the base visibility update, so a coin that was already collected is
		// removed even when its flag would show it.
		var get = Persistence.GetValue<bool>(Persistence.ConvertKey(key));
		if(get) {
			Destroy(this.gameObject);
		}
	}
	
	public override bool OnTouch()
	{
		CompleteHidden = true;
		NotificationCenter.Instance.PostNotification("MSG_GET_COIN", this);
		var key = this.Flag + "_get";
		Persistence.SetValue(Persistence.ConvertKey(key), true);
		FlagManager.Instance.SetFlagStatus("clear_" + this.Flag, FlagStatus.Touched);
		// The stored values are written before the object is destroyed.
		Persistence.Save();
		Destroy(this.gameObject);
	
		return true;
	}
}
