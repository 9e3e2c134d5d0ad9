// Stand-in for the Google Analytics v4 Unity plug-in: a component (the game's "GAv4" object) that the game
// fills in and activates; from its Awake on, getInstance() returns it. Each hit is printed,
// and nothing is sent anywhere.
using System;
using System.Globalization;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string androidTrackingCode;
	public string bundleIdentifier;
	public string bundleVersion;
	public string productName;
	public bool enableAdId;

	private static GoogleAnalyticsV4 instance;

	public static GoogleAnalyticsV4 getInstance()
	{
		return instance;
	}

	private void Awake()
	{
		instance = this;
		Print("started: androidTrackingCode = {0}, bundleIdentifier = {1}, bundleVersion = {2}, productName = {3}, enableAdId = {4}",
			Quote(androidTrackingCode), Quote(bundleIdentifier), Quote(bundleVersion), Quote(productName), enableAdId);
	}

	public void LogScreen(string title)
	{
		Print("LogScreen({0})", Quote(title));
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Print("LogEvent({0}, {1}, {2}, {3})", Quote(eventCategory), Quote(eventAction), Quote(eventLabel), value);
	}

	public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
	{
		Print("LogTransaction({0}, {1}, {2}, {3}, {4}, {5})", Quote(transID), Quote(affiliation), revenue, tax, shipping, Quote(currencyCode));
	}

	public void LogItem(string transID, string itemName, string sku, string category, double price, long quantity, string currencyCode)
	{
		Print("LogItem({0}, {1}, {2}, {3}, {4}, {5}, {6})", Quote(transID), Quote(itemName), Quote(sku), Quote(category), price, quantity, Quote(currencyCode));
	}

	private static void Print(string format, params object[] args)
	{
		string line = string.Format(CultureInfo.InvariantCulture, format, args);
		Console.WriteLine("[GoogleAnalytics] " + line);
	}

	private static string Quote(string s)
	{
		return s == null ? "null" : "\"" + s + "\"";
	}
}
