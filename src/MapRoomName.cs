/*
 * Marks the current room on a map. When shown, it hides its first child, then shows it again if
 * the current scene name or the navigation source starts with this object's name; an object with
 * no children does nothing.
 */
using UnityEngine;

public class MapRoomName : MonoBehaviour
{
		public void OnShowed ()
		{
				if (transform.childCount > 0) {
						transform.GetChild (0).gameObject.SetActive (false);
				} else {
						return;
				}

				if (GameController.Instance != null && GameController.Instance.CurrentScene != null) {
						if (GameController.Instance.CurrentScene.name.StartsWith (name)) {
								transform.GetChild (0).gameObject.SetActive (true);
						} else if (Navigation.Instance.CurrentSource.StartsWith (name)) {
								transform.GetChild (0).gameObject.SetActive (true);
						}
				}
		}
}
