// Stand-in for the AdX ad-tracking plugin's AdXTracking (native plugin not present): nothing is
// sent anywhere; each report is kept in Reports (in order, for a test to read) and logged.
using System.Collections.Generic;
using UnityEngine;

public static class AdXTracking
{
	public class Report
	{
		public string AppId;
		public string Name;      // "appOpen" for reportAppOpen, else the event name
		public string Data;      // the value, or the iTunes id for appOpen
		public string Currency;  // the currency or country code ("" for appOpen)

		public override string ToString()
		{
			return "AdX " + Name + " app=" + AppId + " data=" + Data + " currency=" + Currency;
		}
	}

	public static readonly List<Report> Reports = new List<Report>();

	public static void reportAppOpen(string appId, string iTunesId)
	{
		Add(appId, "appOpen", iTunesId, string.Empty);
	}

	public static void SendAdXEvent(string appId, string eventName, string data, string currency)
	{
		Add(appId, eventName, data, currency);
	}

	private static void Add(string appId, string name, string data, string currency)
	{
		Report report = new Report { AppId = appId, Name = name, Data = data, Currency = currency };
		Reports.Add(report);
		Debug.Log(report.ToString());
	}
}
