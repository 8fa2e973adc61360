/// <summary>
/// 拥有铃声的电话
/// </summary>
public class ECPhoneEvent : ECEvent
{
	/// <summary>
	/// Seconds counted since the last check; it resets to zero each time CallTime is passed.
	/// </summary>
	public float CurrentTime = 0.0f;
	/// <summary>
	/// Seconds to wait before the next call; it starts at 600 and is redrawn only after a panel is
	/// shown.
	/// </summary>
	public float CallTime = 600;
    protected override void Startup()
    {
        Initialize();
    }

	protected override void FrameUpdate (){
		CurrentTime += UnityEngine.Time.deltaTime;
		if (CurrentTime > CallTime) {
			CurrentTime = 0;
			// The timer is reset even when a lock, an open dialog or a hidden HUD blocks the call,
			// so the same wait starts over.
			if (GameController.Instance.IsLock || GameController.Instance.IsLockEvent || GameController.Instance.IsLockUI || Singleton<GUIGroup>.Instance.DialogParent.childCount > 0 || !Singleton<GUIGroup>.Instance.HUD.gameObject.activeInHierarchy) {
				return;
			}
			// The int overload excludes its upper bound, so the next wait is 600 to 1199 seconds.
			CallTime = UnityEngine.Random.Range(600, 1200);
			Singleton<GUIGroup>.Instance.ShowPhonePanel (this);


		}
	}
}
