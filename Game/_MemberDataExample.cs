/*
 * Provides the member data screen. Its text fields collect up to two keys to load, one key and
 * value to save, and one key to remove. Each button builds a list or dictionary from the fields
 * that are not empty and sends it to HSPMemberDataStorage with a new nested callback; it sends
 * nothing if the collection ends up empty. The callbacks overwrite the static text that OnGUI
 * draws on the right.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemberDataExample : MonoBehaviour
{
	/// <summary>
	/// Static so the nested callbacks can write it; each response replaces the one before.
	/// </summary>
	static string textString = "";

	private Vector2 scrollPosition = Vector2.zero;

	/// <summary>
	/// These persist across frames because the IMGUI text fields write their edits back into them.
	/// </summary>
	private string dataKey1ForLoad = string.Empty;
	private string dataKey2ForLoad = string.Empty;
	private string dataKeyForSave = string.Empty;
	private string dataValueForSave = string.Empty;
	private string dataKeyForRemove = string.Empty;

	void Awake ()
	{
		// Hidden until the main menu enables it.
		enabled = false;
	}

	void OnGUI ()
	{
		HSPGUI.PresetGUI();

		GUILayout.Space(10);

		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();

		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved)
				scrollPosition.y += touch.deltaPosition.y;
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition,  GUILayout.MinWidth(HSPGUI.MenuWidth));

		if (HSPGUI.Button("Back to main"))
		{
			GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}

		GUILayout.Space(10);

		HSPGUI.LabelAndTextField("Key[1]", ref dataKey1ForLoad);
		HSPGUI.LabelAndTextField("Key[2]", ref dataKey2ForLoad);

		if (HSPGUI.Button("Load member data"))
		{
			// Empty fields are skipped; if both fields hold the same key, it is added twice.
			List<string> keyList = new List<string> ();

			if (!string.IsNullOrEmpty(dataKey1ForLoad)) {
				keyList.Add (dataKey1ForLoad);
			}
			if (!string.IsNullOrEmpty(dataKey2ForLoad)) {
				keyList.Add (dataKey2ForLoad);
			}

			// With both fields empty no request is made, and the text keeps its last value.
			if (keyList.Count > 0) {
				HSPMemberDataStorage.LoadMemberData(keyList, new CallbackLoadMemberData());
			}
		}

		HSPGUI.LabelAndTextField("Key", ref dataKeyForSave);
		HSPGUI.LabelAndTextField("Value", ref dataValueForSave);

		if (HSPGUI.Button("Save member data"))
		{
			Dictionary<string, string> dataDic = new Dictionary<string, string> ();

			// Only the key must be non-empty, so an empty value is saved as given. The new
			// dictionary holds at most this one entry, so Add cannot meet a duplicate key.
			if (!string.IsNullOrEmpty(dataKeyForSave)) {
				dataDic.Add (dataKeyForSave, dataValueForSave);
			}

			if (dataDic.Count > 0) {
				HSPMemberDataStorage.SaveMemberData(dataDic, new CallbackSaveMemberData());
			}
		}

		HSPGUI.LabelAndTextField("Key", ref dataKeyForRemove);

		if (HSPGUI.Button("Remove member data"))
		{
			List<string> keyList = new List<string> ();

			if (!string.IsNullOrEmpty(dataKeyForRemove)) {
				keyList.Add (dataKeyForRemove);
			}

			if (keyList.Count > 0) {
				HSPMemberDataStorage.RemoveMemberData(keyList, new CallbackRemoveMemberData());
			}
		}

		GUILayout.EndScrollView();
		GUILayout.EndVertical();

		GUILayout.BeginVertical();

		var stringRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);

		GUI.TextArea(stringRect, textString);

		GUILayout.EndVertical();

		GUILayout.EndHorizontal();

		HSPGUI.RestoreGUI();
	}

	public class CallbackLoadMemberData : HSPMemberDataStorage.HSPLoadMemberDataCB
	{
		public void OnMemberDataLoad(Dictionary<string, string> dataDic, HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);

				// On failure only the result header is shown; the count and the pairs are listed
				// only on success.
				if(result.IsSuccess())
				{
					textString += HSPExampleUtil.GetDisplayCallbackResult("Total count", dataDic.Count);

					// Each pair becomes a key line and a value line followed by a blank line, so
					// two entries give a total count of 2 and two such blocks.
					foreach(KeyValuePair<string, string> item in dataDic)
					{
						textString += HSPExampleUtil.GetDisplayCallbackResult("Data key", item.Key);
						textString += HSPExampleUtil.GetDisplayCallbackResult("Data value", item.Value);
						textString += "\n";
					}
				}
			}
		}
	}

	public class CallbackSaveMemberData : HSPMemberDataStorage.HSPSaveMemberDataCB
	{
		public void OnMemberDataSave(HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}
	}

	public class CallbackRemoveMemberData : HSPMemberDataStorage.HSPRemoveMemberDataCB
	{
		public void OnMemberDataRemove(HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}
	}
}
