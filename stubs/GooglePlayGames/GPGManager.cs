// Stand-in for the Google Play Games plugin's GPGManager (native plugin not present): the static
// events the game listens to, raised by PlayGameServices' stand-in one frame after each call
// (through a coroutine on a GameObject "GPGManager" kept across scenes), as the device plugin
// answers later through the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GPGManager : MonoBehaviour
{
	public static event Action<string> authenticationSucceededEvent;
	/// <summary>
	/// No method of this stub raises authenticationFailedEvent or finishedSharingEvent, nor the
	/// cloud-data, reload-data, increment-achievement or load-scores events, so their handlers
	/// never run here. The device plugin, by contrast, raises them when its native calls answer.
	/// </summary>
	public static event Action<string> authenticationFailedEvent;
	public static event Action licenseCheckFailedEvent;
	public static event Action<string> profileImageLoadedAtPathEvent;
	public static event Action<string> finishedSharingEvent;
	public static event Action userSignedOutEvent;
	public static event Action<string> reloadDataForKeySucceededEvent;
	public static event Action<string> reloadDataForKeyFailedEvent;
	public static event Action<int, string> loadCloudDataForKeySucceededEvent;
	public static event Action<string> loadCloudDataForKeyFailedEvent;
	public static event Action<int, string> updateCloudDataForKeySucceededEvent;
	public static event Action<string> updateCloudDataForKeyFailedEvent;
	public static event Action<string> clearCloudDataForKeySucceededEvent;
	public static event Action<string> clearCloudDataForKeyFailedEvent;
	public static event Action<string> deleteCloudDataForKeySucceededEvent;
	public static event Action<string> deleteCloudDataForKeyFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;
	public static event Action<string, bool> incrementAchievementSucceededEvent;
	public static event Action<string, string> incrementAchievementFailedEvent;
	public static event Action<string> revealAchievementSucceededEvent;
	public static event Action<string, string> revealAchievementFailedEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<string> AcceptGameRequestSuccessedEvent;
	public static event Action<string> GameRequestEvent;

	private static GPGManager instance;

	// Runs the action on the next frame.
	internal static void Post(Action action)
	{
		if (!instance)
		{
			GameObject go = new GameObject("GPGManager");
			instance = go.AddComponent<GPGManager>();
			DontDestroyOnLoad(go);
		}
		instance.StartCoroutine(Later(action));
	}

	// Back in the foreground, the plugin loads the player's waiting game requests.
	private void OnApplicationPause(bool paused)
	{
		if (!paused)
			Post(PlayGameServices.LoadStoredRequests);
	}

	private static IEnumerator Later(Action action)
	{
		yield return null;
		action();
	}

	internal static void RaiseAuthenticationSucceeded(string playerId)
	{
		if (authenticationSucceededEvent != null)
			authenticationSucceededEvent(playerId);
	}

	internal static void RaiseLicenseCheckFailed()
	{
		if (licenseCheckFailedEvent != null)
			licenseCheckFailedEvent();
	}

	internal static void RaiseProfileImageLoadedAtPath(string path)
	{
		if (profileImageLoadedAtPathEvent != null)
			profileImageLoadedAtPathEvent(path);
	}

	internal static void RaiseUserSignedOut()
	{
		if (userSignedOutEvent != null)
			userSignedOutEvent();
	}

	internal static void RaiseUnlockAchievement(string achievementId, bool newlyUnlocked, string error)
	{
		if (error == null)
		{
			if (unlockAchievementSucceededEvent != null)
				unlockAchievementSucceededEvent(achievementId, newlyUnlocked);
		}
		else if (unlockAchievementFailedEvent != null)
			unlockAchievementFailedEvent(achievementId, error);
	}

	internal static void RaiseRevealAchievement(string achievementId, string error)
	{
		if (error == null)
		{
			if (revealAchievementSucceededEvent != null)
				revealAchievementSucceededEvent(achievementId);
		}
		else if (revealAchievementFailedEvent != null)
			revealAchievementFailedEvent(achievementId, error);
	}

	internal static void RaiseSubmitScore(string leaderboardId, Dictionary<string, object> report, string error)
	{
		if (error == null)
		{
			if (submitScoreSucceededEvent != null)
				submitScoreSucceededEvent(leaderboardId, report);
		}
		else if (submitScoreFailedEvent != null)
			submitScoreFailedEvent(leaderboardId, error);
	}

	internal static void RaiseAcceptGameRequestSuccessed(string requestId)
	{
		if (AcceptGameRequestSuccessedEvent != null)
			AcceptGameRequestSuccessedEvent(requestId);
	}

	internal static void RaiseGameRequest(string json)
	{
		if (GameRequestEvent != null)
			GameRequestEvent(json);
	}
}
