using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named notifications between objects. One process-wide centre, never cleared: listeners remove
/// themselves. A name may hold the same callback more than once; each remove takes one away.
/// </summary>
public class NotificationCenter {
	public delegate void Callback(UnityEngine.Object sender);

	private static NotificationCenter m_instance;
	private Dictionary<string, Callback> callbacks = new Dictionary<string, Callback>();

	public static NotificationCenter getI {
		get {
			if (m_instance == null) {
				m_instance = new NotificationCenter();
			}
			return m_instance;
		}
	}

	public void addCallback(string name, Callback callback) {
		Callback listeners;
		callbacks.TryGetValue(name, out listeners);
		callbacks[name] = listeners + callback;
	}

	/// <summary>
	/// Removes the last added occurrence; an absent callback or unknown name changes nothing.
	/// </summary>
	public void removeCallback(string name, Callback callback) {
		Callback listeners;
		if (!callbacks.TryGetValue(name, out listeners)) {
			return;
		}
		listeners -= callback;
		if (listeners == null) {
			callbacks.Remove(name);
		} else {
			callbacks[name] = listeners;
		}
	}

	/// <summary>
	/// Calls the callbacks held when the post starts; those added or removed by a callback during
	/// the post take effect from the next post.
	/// </summary>
	public void postNotification(string name, UnityEngine.Object sender, object data = null) {
		Callback listeners;
		if (callbacks.TryGetValue(name, out listeners)) {
			listeners(sender);
		}
	}
}
