/*
 * Graffiti that fades as the player touches it with the needed item. Startup restores the saved
 * alpha and applies it to every child sprite. Each touch with the matching item subtracts Decay,
 * saves the new alpha, repaints the sprites and clears the flag once alpha reaches zero.
 * Initialize installs a touch effect that is shown only while the needed item is selected.
 */
using UnityEngine;

public class ECGraffitiEvent : ECTouchEvent
{
    public float Alpha;
    public float Decay;
	public string Text;
    
    protected override void Startup()
    {
        base.Startup();
        
        // The value is stored under the flag name plus "_Alpha" and defaults to 1, which is fully
        // opaque.
        Alpha = Persistence.GetValue<float>(Persistence.ConvertKey(Flag + "_Alpha"), 1.0f);

        foreach(SpriteRenderer spr in this.GetComponentsInChildren<SpriteRenderer>())
        {
            // Only alpha changes, and each sprite keeps its own RGB.
            spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, Alpha);
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        ShowCustomizeTouchEffect = (pos) =>
        {
            if (Singleton<ItemManager>.Instance.CurrentItem == NeedItem)
            {
                // Sound's name must match a member of the Sounds enum, or Enum.Parse throws.
                Singleton<EffectController>.Instance.ShowTouchEffect(pos, (Sounds)System.Enum.Parse(typeof(Sounds), Sound.name));
                return true;
            }
            return false;
		};
	}
	
	public override bool OnTouch()
	{
		// A touch without the item shows only the optional text and still reports the touch as
		// handled.
		if (Singleton<ItemManager>.Instance.CurrentItem != NeedItem)
		{
			if(!string.IsNullOrEmpty(this.Text))
			{
				NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", this.Text);
			}
			return true;
		}
		
		touchCount++;
		
		// For example, with a Decay of 0.25 starting from 1.0, the flag clears on the fourth
		// matching touch.
		Alpha -= Decay;
		Persistence.SetValue(Persistence.ConvertKey(Flag + "_Alpha"), Alpha);
		Persistence.Save();

        foreach(SpriteRenderer spr in this.GetComponentsInChildren<SpriteRenderer>())
        {
            spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, Alpha);
        }

        if (Alpha <= 0)
        {
            FlagManager.Instance.SetFlagStatus(Flag, FlagStatus.Cleared, true, true);
        }
		
		return true;
	}
}
