/*
 * A publish-subscribe hub. Observers register a callback under a name and a target object,
 * PostNotification calls each matching callback in list order with the given parameter, and
 * RemoveObserver drops entries by target and name. The single instance is created lazily on first
 * access, without locking. The public Observers list may change while a post is running, which the
 * loop in PostNotification allows for.
 */
using System;
using System.Collections.Generic;

public class NotificationCenter
{
		static NotificationCenter instance;
		public List<NotificationObserver> Observers;

		NotificationCenter ()
		{
				Observers = new List<NotificationObserver> ();
		}

		public static NotificationCenter Instance {
				get {
						if (instance == null)
								instance = new NotificationCenter ();
						return instance;
				}   
		}

		public void PostNotification (string name, object param)
		{
				for (int index = 0; index < Observers.Count; index++) {
						NotificationObserver obs;
						obs = Observers [index];
						if (obs.Name == name) {
								obs.Selector (param);
								// An observer removed in its callback leaves the next one at this index.
								if (index < Observers.Count && Observers [index] != obs)
										index--;
						}
				}
		}

		public void RemoveObserver (object target, string name)
		{
				for (int i = 0; i < Observers.Count; i++) {
						if (Observers [i].Target == target && Observers [i].Name == name) {
								// The i-- keeps the loop on the same index after RemoveAt shifts
								// later entries down, so matches that sit next to each other are
								// all removed.
								Observers.RemoveAt (i--);
						}
				}
		}
	


		public void AddObserver (object target, Action<object> selector, string name)
		{
				// Only one entry per target and name is kept: a second registration for the same
				// pair is ignored, even with a different selector, so the first callback stays.
				if (ObserverExisted (target, name)) {
						return;
				}
				NotificationObserver obs;
				obs = new NotificationObserver (name, target, selector);
				Observers.Add (obs);
		}

		bool ObserverExisted (object target, string name)
		{
				for (int index = 0; index < Observers.Count; index++) {
						// Target is compared by reference, since both sides are typed object.
						if (Observers [index].Target == target && Observers [index].Name == name) {
								return true;
						}
				}
				return false;
		}
}

public class NotificationObserver 
{
		public string Name;
		public object Target;
		public Action<object> Selector;

		public NotificationObserver (string name, object target, Action<object> selector)
		{
				Name = name;
				Target = target;
				Selector = selector;
		}

		void performSelector (object obj)
		{
				Selector (obj);
		}
}
