// Stand-in for UTNotifications (Manager, ReceivedNotification) as the game calls it. Nothing
// reaches the system: scheduled notifications are kept in memory (Scheduled), a posted local
// notification is handed back as received, and push registration gives a local id. The events
// come in a later frame (through UnityEngine.EngineLoop.Post). Each notification posted,
// scheduled or cancelled writes a line through Debug.Log, as the device would show it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
	public class ReceivedNotification
	{
		public readonly string title;
		public readonly string text;
		public readonly int id;
		public readonly IDictionary<string, string> userData;

		internal ReceivedNotification(string title, string text, int id, IDictionary<string, string> userData)
		{
			this.title = title;
			this.text = text;
			this.id = id;
			this.userData = userData;
		}
	}

	public class Manager
	{
		static readonly Manager instance = new Manager();

		readonly Dictionary<int, ReceivedNotification> scheduled = new Dictionary<int, ReceivedNotification>();
		readonly string registrationid = Guid.NewGuid().ToString("N");
		bool willhandle;
		bool enabled = true;

		public event Action<string, string> OnSendRegistrationId;
		public event Action<ReceivedNotification> OnNotificationClicked;
		public event Action<IList<ReceivedNotification>> OnNotificationsReceived;

		Manager()
		{
		}

		public static Manager Instance
		{
			get { return instance; }
		}

		// For tests: the notifications scheduled and not cancelled, by id.
		public IReadOnlyDictionary<int, ReceivedNotification> Scheduled
		{
			get { return scheduled; }
		}

		public bool Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
		{
			willhandle = willHandleReceivedNotifications;
			EngineLoop.Post(() => {
				if (OnSendRegistrationId != null)
				{
					OnSendRegistrationId("Local", registrationid);
				}
			});
			return true;
		}

		public void SetNotificationsEnabled(bool enabled)
		{
			this.enabled = enabled;
		}

		public bool NotificationsEnabled()
		{
			return enabled;
		}

		public void PostLocalNotification(string title, string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber)
		{
			if (!enabled || !willhandle)
			{
				return;
			}
			Debug.Log("Notification: " + title + ": " + text);
			var notification = new ReceivedNotification(title, text, id, userData);
			EngineLoop.Post(() => {
				if (OnNotificationsReceived != null)
				{
					OnNotificationsReceived(new List<ReceivedNotification> { notification });
				}
			});
		}

		public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber)
		{
			if (!enabled)
			{
				return;
			}
			scheduled[id] = new ReceivedNotification(title, text, id, userData);
			Debug.Log("Notification " + id + " scheduled in " + triggerInSeconds + " s: " + title + ": " + text);
		}

		public void CancelNotification(int id)
		{
			scheduled.Remove(id);
			Debug.Log("Notification " + id + " cancelled");
		}
	}
}
