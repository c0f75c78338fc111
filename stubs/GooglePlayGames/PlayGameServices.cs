// Stand-in for the Google Play Games plugin's PlayGameServices (native plugin not present). Each
// call is answered one frame later through GPGManager's events:
// - init: the licence check always fails (licenseCheckFailedEvent).
// - authenticate / attemptSilentAuthentication: sign-in succeeds as the one local player.
// - signOut, unlock/reveal achievement, submitScore: done in memory (failing when not signed in).
// - Game requests: incoming requests from other players are those a person wrote in playgames.json
//   in the data folder ({"IncomingRequests":[{"RequestId":"gift-1","RequestType":1}]}), taken when
//   the signed-in app comes back to the foreground and kept there until accepted, and those a test
//   queues with QueueIncomingGameRequest; all waiting ones are reported in one GameRequestEvent as
//   {"Result":"Succeed","RequestType":"3","Data":[{"RequestId":"..","RequestType":"1"},..]}
//   (outer RequestType 3 = all kinds, inner = the request's kind, 1 gift / 2 wish), and
//   AcceptGameRequests(id) answers AcceptGameRequestSuccessedEvent(id) for a reported request.
// - GameRequestGift: there are no friends to send to; the request is only logged.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class PlayGameServices
{
	private const string LocalPlayerId = "LocalPlayer";

	private static bool debugLog;
	private static bool signedIn;
	private static readonly GPGPlayerInfo localPlayer = new GPGPlayerInfo(string.Empty);
	private static readonly HashSet<string> unlockedAchievements = new HashSet<string>();
	private static readonly List<KeyValuePair<string, int>> incomingRequests = new List<KeyValuePair<string, int>>();
	private static readonly HashSet<string> reportedRequests = new HashSet<string>();

	public static void enableDebugLog(bool enable)
	{
		debugLog = enable;
	}

	public static void init(string clientId, bool option1, bool option2, bool option3)
	{
		Log("init " + clientId);
		GPGManager.Post(GPGManager.RaiseLicenseCheckFailed);
	}

	public static void authenticate()
	{
		Log("authenticate");
		GPGManager.Post(SignIn);
	}

	public static void attemptSilentAuthentication()
	{
		Log("attemptSilentAuthentication");
		GPGManager.Post(SignIn);
	}

	private static void SignIn()
	{
		signedIn = true;
		GPGManager.RaiseAuthenticationSucceeded(LocalPlayerId);
		if (incomingRequests.Count > 0)
			GPGManager.Post(ReportGameRequests);
	}

	// The signed-in player's waiting requests written in the data folder, loaded when the app comes
	// back to the foreground (as when the player opens a request's notification).
	internal static void LoadStoredRequests()
	{
		if (!signedIn)
			return;
		foreach (StoredRequest r in ReadStored().IncomingRequests) {
			if (!reportedRequests.Contains(r.RequestId) && !incomingRequests.Any(x => x.Key == r.RequestId))
				incomingRequests.Add(new KeyValuePair<string, int>(r.RequestId, r.RequestType));
		}
		if (incomingRequests.Count > 0)
			GPGManager.Post(ReportGameRequests);
	}

	public static void signOut()
	{
		Log("signOut");
		GPGManager.Post(() => {
			signedIn = false;
			GPGManager.RaiseUserSignedOut();
		});
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		return signedIn ? localPlayer : null;
	}

	public static void loadProfileImageForUri(string uri)
	{
		Log("loadProfileImageForUri " + uri);
		GPGManager.Post(() => {
			// no image to fetch: a blank file stands for it
			string path = Path.Combine(Application.persistentDataPath, "gpg_profile_image.png");
			File.WriteAllBytes(path, new byte[0]);
			GPGManager.RaiseProfileImageLoadedAtPath(path);
		});
	}

	public static List<GPGLeaderboardMetadata> getAllLeaderboardMetadata()
	{
		return new List<GPGLeaderboardMetadata>();
	}

	public static List<GPGAchievementMetadata> getAllAchievementMetadata()
	{
		return new List<GPGAchievementMetadata>();
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		Log("unlockAchievement " + achievementId);
		GPGManager.Post(() => {
			if (signedIn)
				GPGManager.RaiseUnlockAchievement(achievementId, unlockedAchievements.Add(achievementId), null);
			else
				GPGManager.RaiseUnlockAchievement(achievementId, false, "not signed in");
		});
	}

	public static void revealAchievement(string achievementId)
	{
		Log("revealAchievement " + achievementId);
		GPGManager.Post(() => GPGManager.RaiseRevealAchievement(achievementId, signedIn ? null : "not signed in"));
	}

	public static void submitScore(string leaderboardId, long score)
	{
		Log("submitScore " + leaderboardId + " " + score);
		GPGManager.Post(() => {
			Dictionary<string, object> report = new Dictionary<string, object>();
			report["leaderboardId"] = leaderboardId;
			report["score"] = score;
			GPGManager.RaiseSubmitScore(leaderboardId, report, signedIn ? null : "not signed in");
		});
	}

	public static void GameRequestGift(int requestType, string description, string image, string payload)
	{
		Debug.Log("GPG game request (no friends to send to): type=" + requestType + " desc=" + description + " payload=" + payload);
	}

	// For a test: an incoming game request from another player (requestType 1 gift, 2 wish).
	public static void QueueIncomingGameRequest(string requestId, int requestType)
	{
		incomingRequests.Add(new KeyValuePair<string, int>(requestId, requestType));
		GPGManager.Post(ReportGameRequests);
	}

	private static void ReportGameRequests()
	{
		if (!signedIn || incomingRequests.Count == 0)
			return;
		var reply = new {
			Result = "Succeed",
			RequestType = "3",
			Data = incomingRequests.Select(r => new { RequestId = r.Key, RequestType = r.Value.ToString() }).ToList()
		};
		foreach (KeyValuePair<string, int> r in incomingRequests)
			reportedRequests.Add(r.Key);
		incomingRequests.Clear();
		GPGManager.RaiseGameRequest(JsonSerializer.Serialize(reply));
	}

	public static void AcceptGameRequests(string requestId)
	{
		Log("AcceptGameRequests " + requestId);
		GPGManager.Post(() => {
			if (reportedRequests.Remove(requestId)) {
				Stored stored = ReadStored();
				if (stored.IncomingRequests.RemoveAll(r => r.RequestId == requestId) > 0)
					File.WriteAllText(StoredPath, JsonSerializer.Serialize(stored, new JsonSerializerOptions { WriteIndented = true }));
				GPGManager.RaiseAcceptGameRequestSuccessed(requestId);
			}
			else
				Debug.Log("GPG: no pending game request " + requestId);
		});
	}

	// The requests waiting for this player, in the data folder (none when the file is missing or empty).
	private class StoredRequest { public string RequestId { get; set; } public int RequestType { get; set; } }
	private class Stored { public List<StoredRequest> IncomingRequests { get; set; } = new List<StoredRequest>(); }

	private static string StoredPath { get { return Path.Combine(Application.persistentDataPath, "playgames.json"); } }

	private static Stored ReadStored()
	{
		string text = File.Exists(StoredPath) ? File.ReadAllText(StoredPath) : string.Empty;
		return text.Trim() == string.Empty ? new Stored() : JsonSerializer.Deserialize<Stored>(text);
	}

	private static void Log(string text)
	{
		if (debugLog)
			Debug.Log("GPG: " + text);
	}
}
