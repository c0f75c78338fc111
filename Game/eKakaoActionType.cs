/*
 * Serializable action list; None is minus one, and Max counts ten actions.
 */
using UnityEngine;


[System.Serializable]
public enum eKakaoActionType
	{
		None = -1
		, Initialize = 0
		, Login
		, Logout
		, Unregister
		, LocalUser
		, Friends
		, SendMessage
		, SendInviteMessage
		, PostStory
		, SendPaymentInfo

		, Max
	}
