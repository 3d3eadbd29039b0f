using UnityEngine;

/// <summary>
/// Counted events: each event is counted per name, group and value in PlayerPrefs, and logged.
/// </summary>
public class ce {

	public static void eventRecord(string eventName, string eventGroup, string eventValue, int eventNumber, int eventNumberExtra) {
		string eventKey = "ce_" + eventName + "_" + eventGroup + "_" + eventValue;
		int eventCount = PlayerPrefs.GetInt(eventKey, 0) + 1;
		PlayerPrefs.SetInt(eventKey, eventCount);
		Debug.Log("==>ce.eventRecord, " + eventKey + "==>" + eventCount + " (" + eventNumber + ", " + eventNumberExtra + ")");
	}
}
