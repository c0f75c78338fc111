/*
 * Lazily built singleton around the HSPMessage plugin. Init resets the notice count, asks the
 * plugin for the new notice count and, if push is enabled, turns push on. Only a successful
 * switch-on registers the listeners that forward incoming messages and push payloads to
 * _MessageHandler and _PushHandler.
 */
using UnityEngine;
using System.Collections.Generic;

public class PushNotification 
{
	public PushNotificationEventHandler _PushHandler;
	public ReceiveMessageEventHandler _MessageHandler;
	public delegate void PushNotificationEventHandler (Dictionary<string, string> pushData);
	public delegate void ReceiveMessageEventHandler (long senderId, string message);


	int mNewNoticeCount;

	private PushNotification()
	{
	}

	#region single
	private static PushNotification _Instance = null;
	public static PushNotification Instance
	{
		get 
		{
			if(_Instance == null){
				_Instance = new PushNotification();
			}
			return _Instance;
		}
		// The public setter discards any value, so Instance always stays the lazily created
		// object.
		set {}
	}
	#endregion

	public void SetNoticeCount(int i) {
		mNewNoticeCount = i;
	}

	public void Init() 
	{
		mNewNoticeCount = 0;
		HSPMessage.QueryNewNoticeCount(new NewNoticeCountCB());
		
		if(HSPMessage.IsEnablePushNotification()) 
		{
			HSPMessage.SetPushNotification(true, new HSPSetPushNotificationCB());
		}
	}

	#region Callback
	public class HSPSetPushNotificationCB : HSPMessage.HSPSetPushNotificationCB 
	{
		public void OnPushNotificationSet(HSPResult result)
		{
			if(result.IsSuccess()) 
			{
				// Listeners are added only here, so a failed switch-on leaves messages and pushes
				// unhandled.
				HSPMessage.AddMessageReceiveListener(new ReceiveMessageListener());
				HSPMessage.AddPushNotificationReceiveListener(new ReceivePushNotificationListener());
			}
		}
	}

	// Listener
	public class ReceiveMessageListener : HSPMessage.HSPReceiveMessageListener 
	{
		public void OnMessageReceive(HSPMessage message) 
		{			
			// With no handler set, the message is dropped.
			if(PushNotification.Instance._MessageHandler != null)
			{
				PushNotification.Instance._MessageHandler(message.GetSenderMemberNo(), message.GetContent());
			}
		}
	}

	public class ReceivePushNotificationListener : HSPMessage.HSPReceivePushNotificationListener 
	{
		public void OnPushNotificationReceive(Dictionary<string, string> pushData)
		{
			if(PushNotification.Instance._PushHandler != null)
			{
				PushNotification.Instance._PushHandler(pushData);
			}
		}
	}
	public class NewNoticeCountCB : HSPMessage.HSPQueryNewNoticeCountCB 
	{
		public void OnNewNoticeCountReceive(int noticeCount, HSPResult result) 
		{
			// On failure the count stays at the zero that Init set.
			if(result.IsSuccess()) 
			{
				PushNotification.Instance.SetNoticeCount(noticeCount);
			}
		}
	}
	#endregion
}
