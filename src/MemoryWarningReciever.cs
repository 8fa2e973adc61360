/*
 * Frees memory on request. Both methods force a .NET garbage collection and then ask Unity to
 * unload assets that are no longer referenced; DidReceiveMemoryWarning also logs the message it
 * receives.
 */
using UnityEngine;
using System;

public class MemoryWarningReciever : Singleton<MemoryWarningReciever>
{
		public void DidReceiveMemoryWarning (string message)
		{
				Debug.Log ("メモリやばいってよ:" + message);
				Debug.Log ("GCするよ");
				GC.Collect ();
				Debug.Log ("使ってなさそうなアセットを開放するよ");
				Resources.UnloadUnusedAssets ();
		}

		public void Collect ()
		{
				GC.Collect ();
				Resources.UnloadUnusedAssets ();
		}
}
