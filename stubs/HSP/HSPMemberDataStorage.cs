// Stand-in for the HSP SDK's HSPMemberDataStorage (not in the tree): key/value data the platform
// keeps for the logged-in member. Replies come to the member data handlers of
// HSPUnityPluginController.Sdk.cs.
using System.Collections.Generic;

using NE.Hsp;

public class HSPMemberDataStorage
{
	public interface HSPLoadMemberDataCB
	{
		void OnMemberDataLoad(Dictionary<string, string> dataDic, HSPResult result);
	}

	public interface HSPSaveMemberDataCB
	{
		void OnMemberDataSave(HSPResult result);
	}

	public interface HSPRemoveMemberDataCB
	{
		void OnMemberDataRemove(HSPResult result);
	}

	public static void LoadMemberData(List<string> keys, HSPLoadMemberDataCB callback)
	{
		HSPLog.Debug("Load member data. Key count : " + keys.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_memberDataStorage_loadMemberData(keys.ToArray(), key);
	}

	/// <summary>
	/// Keys and values go to the platform as two arrays in the same order.
	/// </summary>
	public static void SaveMemberData(Dictionary<string, string> dataDic, HSPSaveMemberDataCB callback)
	{
		HSPLog.Debug("Save member data. Data count : " + dataDic.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		List<string> keys = new List<string>(dataDic.Keys);
		List<string> values = new List<string>(dataDic.Values);
		HSPUnityPluginController.hsp_memberDataStorage_saveMemberData(keys.ToArray(), values.ToArray(), key);
	}

	public static void RemoveMemberData(List<string> keys, HSPRemoveMemberDataCB callback)
	{
		HSPLog.Debug("Remove member data. Key count : " + keys.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_memberDataStorage_removeMemberData(keys.ToArray(), key);
	}
}
