using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A/B tests of the contact form and the feedback form. A user is put in a group of each test once,
/// kept in PlayerPrefs; the content server gives the value of each group, in the same plain form as
/// the directory list: "test,,,,,group,,,,,value" a line.
/// </summary>
public class tests : MonoBehaviour {

	public static bool testsLoaded = false;
	public static string inAppContactFormGroup = string.Empty;
	public static string inAppContactFormValue = string.Empty;
	public static string inAppFeedbackFormGroup = string.Empty;
	public static string inAppFeedbackFormValue = string.Empty;

	static tests testsInstance;
	static string testsURL = "http://maps-host.example/schematics/globals/tests.txt";
	static string[] testsGroups = new string[] { "group_a", "group_b" };

	void Awake() {
		testsInstance = this;
	}

	// Puts the user in a group of each test the first time, and reads the kept groups and values.
	public static void tddTests() {
		inAppContactFormGroup = testsGroup("inAppContactForm");
		inAppFeedbackFormGroup = testsGroup("inAppFeedbackForm");
		inAppContactFormValue = PlayerPrefs.GetString("tests_inAppContactForm_value", string.Empty);
		inAppFeedbackFormValue = PlayerPrefs.GetString("tests_inAppFeedbackForm_value", string.Empty);
		testsLoaded = true;
		Debug.Log("==>tests.tddTests, contact==>" + inAppContactFormGroup + "/" + inAppContactFormValue + ", feedback==>" + inAppFeedbackFormGroup + "/" + inAppFeedbackFormValue);
	}

	static string testsGroup(string testName) {
		string groupKey = "tests_" + testName + "_group";
		if (!PlayerPrefs.HasKey(groupKey)) {
			PlayerPrefs.SetString(groupKey, testsGroups[UnityEngine.Random.Range(0, testsGroups.Length)]);
		}
		return PlayerPrefs.GetString(groupKey);
	}

	public static void testsUpdateFromServer() {
		testsInstance.StartCoroutine(testsUpdate());
	}

	// On a failed request the last values stay.
	static IEnumerator testsUpdate() {
		WWW testsRequest = new WWW(testsURL);
		yield return testsRequest;
		if (!string.IsNullOrEmpty(testsRequest.error)) {
			Debug.Log("==>tests.testsUpdate, error==>" + testsRequest.error);
			yield break;
		}
		foreach (string testLine in testsRequest.text.Split('\n')) {
			string[] testParts = testLine.Trim().Split(new string[] { ",,,,," }, StringSplitOptions.RemoveEmptyEntries);
			if (testParts.Length < 3) {
				continue;
			}
			if (testParts[0] == "inAppContactForm" && testParts[1] == inAppContactFormGroup) {
				inAppContactFormValue = testParts[2];
			}
			if (testParts[0] == "inAppFeedbackForm" && testParts[1] == inAppFeedbackFormGroup) {
				inAppFeedbackFormValue = testParts[2];
			}
		}
		PlayerPrefs.SetString("tests_inAppContactForm_value", inAppContactFormValue);
		PlayerPrefs.SetString("tests_inAppFeedbackForm_value", inAppFeedbackFormValue);
	}
}
