// Stand-in for the HSP SDK's HSPMessage (not in the tree): a message from another member, the
// notice count and the push setting. Replies come to the message handlers of
// HSPUnityPluginController.Sdk.cs; the listeners registered for incoming messages and pushes are
// kept here (the platform stand-in sends neither).
using System.Collections.Generic;

using NE.Hsp;

public class HSPMessage
{
	public static HashSet<HSPReceiveMessageListener> sReceiveMessageListenerSet = new HashSet<HSPReceiveMessageListener>();
	public static HashSet<HSPReceivePushNotificationListener> sReceivePushNotificationListenerSet = new HashSet<HSPReceivePushNotificationListener>();

	private long senderMemberNo;
	private string content;

	public HSPMessage(long senderMemberNo, string content)
	{
		this.senderMemberNo = senderMemberNo;
		this.content = content;
	}

	public long GetSenderMemberNo()
	{
		return senderMemberNo;
	}

	public string GetContent()
	{
		return content;
	}

	public interface HSPQueryNewNoticeCountCB
	{
		void OnNewNoticeCountReceive(int noticeCount, HSPResult result);
	}

	public interface HSPSetPushNotificationCB
	{
		void OnPushNotificationSet(HSPResult result);
	}

	public interface HSPReceiveMessageListener
	{
		void OnMessageReceive(HSPMessage message);
	}

	public interface HSPReceivePushNotificationListener
	{
		void OnPushNotificationReceive(Dictionary<string, string> pushData);
	}

	public static void QueryNewNoticeCount(HSPQueryNewNoticeCountCB callback)
	{
		HSPLog.Debug("Query new notice count");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_message_queryNewNoticeCount(key);
	}

	public static bool IsEnablePushNotification()
	{
		return HSPUnityPluginController.hsp_message_isEnablePushNotification();
	}

	public static void SetPushNotification(bool enable, HSPSetPushNotificationCB callback)
	{
		HSPLog.Debug("Set push notification : " + enable);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_message_setPushNotification(enable, key);
	}

	public static void AddMessageReceiveListener(HSPReceiveMessageListener listener)
	{
		sReceiveMessageListenerSet.Add(listener);
	}

	public static void AddPushNotificationReceiveListener(HSPReceivePushNotificationListener listener)
	{
		sReceivePushNotificationListenerSet.Add(listener);
	}
}
