/*
 * Loads two remote text lists, the map directories and the featured maps, into two-column string
 * tables and keeps them in shared fields of the class. Each download tries URL_ovh first and
 * URL_cloudfront only if that fails. It also handles the cross-promotion and adblock dialog
 * buttons, and counts locally saved game directories to set isGameDirectoryAlone.
 * fetchGlobalDirectories and adblockControl are coroutines, so they must be run with
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine.UI;
using GoogleMobileAds.Api;

using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public partial class menu : MonoBehaviour, IStoreListener
{	

	public static string kProductIDConsumable   = "consumable";
	public static string kProductIDNonConsumable = "net.example.mcbuilder.unlocklocation";
	public static string kProductIDSubscription = "subscription";
	private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";
	private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original";

	private static string URL_ovh_test = "http://maps-host.example/schematics/";
	private static string URL_cloudfront_test = "http://cdn-host.example/schematics/";
	private static string URL_ovh_prod = "http://maps-host.example/schematics/";
	private static string URL_cloudfront_prod = "http://cdn-host.example/schematics/";

	public static int mapsNumber = 100;

	IEnumerator fetchGlobalDirectories(){
		
		// The download only runs while the table is still null, so later calls skip it. If both
		// hosts fail, the field stays null and the next call tries again.
		if (directoriesListSearchable == null) {
			
			string URL = "globals/directories_and.txt";
			string tempURL_ovh = URL_ovh + URL;
			
			WWW directoriesListFetchRequest = new WWW (tempURL_ovh);
			yield return directoriesListFetchRequest;
			if (!string.IsNullOrEmpty (directoriesListFetchRequest.error)) {
				
				// The fallback host asks for "directories.txt", not the "directories_and.txt" used
				// on the first host.
				string tempURL_cloudfront = URL_cloudfront + "globals/directories.txt";
				directoriesListFetchRequest = new WWW (tempURL_cloudfront);
				yield return directoriesListFetchRequest;
			}
				
			if (string.IsNullOrEmpty(directoriesListFetchRequest.error)) {
				// "\n"[0] is the newline char, so the text is split into one entry per line.
				directoriesListIlkAyrim = directoriesListFetchRequest.text.Split ("\n" [0]);
				directoriesListSearchable = globalsListSearchable (directoriesListIlkAyrim);
			}
		}
		
		
		// Same fetch-once and fallback pattern as the directories list, with the same file name on
		// both hosts.
		if (mapsFeaturedTwoDimensional == null) {		
			
			string URL_feautered = "globals/featured.txt";
			string tempURL_ovh_featured = URL_ovh + URL_feautered;
			WWW mapsFeaturedRequest = new WWW (tempURL_ovh_featured);
			yield return mapsFeaturedRequest;
			
			if (!string.IsNullOrEmpty (mapsFeaturedRequest.error)) {
				string tempURL_cloudfront_featured = URL_cloudfront + "globals/featured.txt";
				mapsFeaturedRequest = new WWW (tempURL_cloudfront_featured);
				yield return mapsFeaturedRequest;
			}

			if (string.IsNullOrEmpty(mapsFeaturedRequest.error)) {
				mapsFeaturedListIlkAyrim = mapsFeaturedRequest.text.Split ("\n" [0]);
				mapsFeaturedTwoDimensional = globalsListSearchable (mapsFeaturedListIlkAyrim);
			}
		}

		// This runs after both fetches, whether or not they succeeded.
		menu.mapsNumber = 100;

	}

	/// <summary>
	/// The table has one row per input line. Lines that do not split into at least two parts are
	/// skipped and leave null rows at the end. For example, three lines where the last has no
	/// separator fill rows 0 and 1, and row 2 stays null. Any parts after the second are dropped.
	/// </summary>
	string[,] globalsListSearchable(string[] listLines){
		string[,] listSearchable = new string[listLines.Length, 2];
		
		int i = 0;
		
		foreach (string eachMapDataLine in listLines) {
	
			// tempExplodeDirectoryPlusMapTitle is a class field, so each call overwrites it.
			tempExplodeDirectoryPlusMapTitle = eachMapDataLine.Split (stringSeparator, System.StringSplitOptions.RemoveEmptyEntries);
		
			if (tempExplodeDirectoryPlusMapTitle.Length > 1) {
				listSearchable [i, 0] = tempExplodeDirectoryPlusMapTitle [0];
				listSearchable [i, 1] = tempExplodeDirectoryPlusMapTitle [1];
				i++;
			}
		}
		return listSearchable;
	}

	public void buttonCpOpenAppUrl(){
		UnityEngine.Debug.LogWarning("==>inside public void buttonCpOpenAppUrl(){, cp.appUrl==>" + cp.appUrl + ", cp.appUrl.Length==>" + cp.appUrl.Length);

		// truncate last char
		if(cp.appUrl.Length > 1){ 
			// A one-character URL is left as it is. For example, "ab" becomes "a". The event below
			// records the shortened URL.
			cp.appUrl = cp.appUrl.Substring (0, cp.appUrl.Length - 1);
		}
		UnityEngine.Debug.LogWarning("==>inside public void buttonCpOpenAppUrl(){, cp.appUrl==>" + cp.appUrl + ", cp.appUrl.Length==>" + cp.appUrl.Length);
		
		Application.OpenURL (cp.appUrl);
		this.menuShow ("backToScreen");
		ce.eventRecord ("cpOpenUrlClicked", "v2_group", cp.appUrl, 0, 0);
	}
	
	public void buttonCpCancel(){
		this.menuShow ("backToScreen");
		ce.eventRecord ("cpCancelClicked", "v2_group", cp.appUrl, 0, 0);
	}

	IEnumerator adblockControl(){
		UnityEngine.Debug.LogWarning("==>inside IEnumerator adblockControl(){ ...");
		isAdblock = true;
		
		// isAdblock is set before the 2.5 second wait. The interstitial is checked only after the
		// wait, which gives the ad time to load.
		yield return new WaitForSeconds (2.5f);
		
		isAdblock = true;
		
		if (this.interstitial != null && this.interstitial.IsLoaded ()) {
			this.menuShow ("mapSubmit");
		} else {
			this.menuShow ("adblock");
		}
	}

	public void buttonAdblockRetry(){
		// A new interstitial is requested, but the map submit screen opens right away without
		// waiting for it to load.
		this.requestAdmobInter ();
		this.menuShow ("mapSubmit");
	}
	public void buttonAdBlockCancel(){
		this.requestAdmobInter ();
		this.menuShow ("backToScreen");
	}

	/// <summary>
	/// Counts the subdirectories of globalPathDirAlone that hold both levelname.txt and db/CURRENT.
	/// If the path does not exist, it returns 0 and leaves isGameDirectoryAlone unchanged.
	/// </summary>
	private int directoryReadNumberAlone(){
		string path = this.globalPathDirAlone;
		if (!Directory.Exists (path)) {		
			return 0;
		}

		DirectoryInfo tempMapSubmitDirInfo = new DirectoryInfo (path);
		DirectoryInfo[] tempDirectories = tempMapSubmitDirInfo.GetDirectories ("*");
		int tempDirectoryAloneCounter = 0;
		int counter = 0;
		int tempDirectoryAloneLength = tempDirectories.Length;
		string eachDirTempDirAloneLevelNameTxt = string.Empty;
		string eachDirTempDirAloneDbCurrentFile = string.Empty;
		for (counter = 0; counter < tempDirectoryAloneLength; counter++) {
			eachDirTempDirAloneLevelNameTxt = tempDirectories [counter] + "/levelname.txt";
			Debug.LogError("==>inside private int DirectoryReadAlone(){, fileLevelnameTxt==>" + eachDirTempDirAloneLevelNameTxt);
			
			if (System.IO.File.Exists (eachDirTempDirAloneLevelNameTxt)) {
				eachDirTempDirAloneDbCurrentFile = tempDirectories [counter] + "/db/CURRENT";
				Debug.LogError("==>inside private int DirectoryReadAlone(){, fileDbCurrent==>" + eachDirTempDirAloneDbCurrentFile);
				
				if (System.IO.File.Exists (eachDirTempDirAloneDbCurrentFile)) {
					tempDirectoryAloneCounter++;
				}
			}
		}
		// The flag is true only when at least one subdirectory has both files.
		if (tempDirectoryAloneCounter > 0) {
			isGameDirectoryAlone = true;
		} else {
			isGameDirectoryAlone = false;
		}
		
		Debug.LogError ("==>inside private int DirectoryReadAlone(){, path==>" + path + ", tempDirectoryAloneCounter==>" + tempDirectoryAloneCounter + ", tempMapSubmitDirInfo.Length==>" + tempDirectoryAloneLength);	
		return tempDirectoryAloneCounter;
	}
}
