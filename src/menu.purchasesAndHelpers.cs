/*
 * Helpers of the menu class. They buy one non-consumable product through Unity IAP and keep its
 * flag in PlayerPrefs, and they handle rewarded-video callbacks that install the map chosen before
 * the video. They also page and search map lists, read world folders for the submit dropdown, read
 * a schematic's size from its gzip download, step the install coroutine, check the submit form,
 * and draw two IMGUI windows. The methods share state through menu's fields: the chosen schematic,
 * page numbers, coroutine handles and flags.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public partial class menu : MonoBehaviour, IStoreListener
{
	// ------------------======**** IN APP PURCHASE

	public void InitializePurchasing() {
		// Registers the one non-consumable product; Initialize then answers through OnInitialized
		// or OnInitializeFailed on this object.
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		Debug.Log("==>OnInitialized: PASS");
		// Until this runs, m_StoreController stays null, and iapBuyNonConsumable logs and returns
		// without buying.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("==>OnInitializeFailed InitializationFailureReason:" + error);
	}

	// The purchase is kept in PlayerPrefs by Update, then the app goes back to where it was bought.
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		// An ordinal match against the single product ID; any other ID is only logged.
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal)) {
			Debug.Log("==>ProcessPurchase: PASS. Product: " + args.purchasedProduct.definition.id);
			// Sets both flags, then returns to the screen saved in IAPReturnMenu before the
			// purchase.
			purchasedd = true;
			isLocationIAPurchased = true;
			menuShow(IAPReturnMenu);
		} else {
			Debug.Log("==>ProcessPurchase: FAIL. Unrecognized product: " + args.purchasedProduct.definition.id);
		}
		// Complete is returned for recognized and unrecognized products alike, so the store treats
		// every delivered purchase as handled.
		return PurchaseProcessingResult.Complete;
	}

	// Puts the buy buttons' texts and states back.
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log("==>OnPurchaseFailed, product==>" + product.definition.id + ", failureReason==>" + failureReason);
		GameObject mainMenuButtonIAP = GameObject.Find("mainMenuButtonIAP");
		if (mainMenuButtonIAP) {
			mainMenuButtonIAP.GetComponentInChildren<Text>().text = buttonPurchaseText;
		}
		if (panelLimitsButtonIAPObject) {
			panelLimitsButtonIAPObject.GetComponentInChildren<Text>().text = "Remove ads & all limits with this in-app purchase";
			panelLimitsButtonIAPObject.GetComponentInChildren<Button>().interactable = true;
		}
	}

	void iapBuyNonConsumable() {
		if (m_StoreController == null) {
			Debug.Log("==>iapBuyNonConsumable FAIL. Not initialized.");
			return;
		}
		m_StoreController.InitiatePurchase(kProductIDNonConsumable);
	}

	// 1 stores the purchase in PlayerPrefs, 2 reads it back; both return the stored value.
	int playerPrefKafaYedirtenAyniYerdenCagiran(int operation) {
		// Operation 1 writes 1 and saves at once; any other value only reads. A product never
		// stored reads as the default 0.
		if (operation == 1) {
			PlayerPrefs.SetInt(kProductIDNonConsumable, 1);
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetInt(kProductIDNonConsumable, 0);
	}

	void iapCheckPlayerPrefs() {
		// Any stored value above 0 counts as bought; a missing key gives 0 and leaves the flag as
		// it was.
		if (playerPrefKafaYedirtenAyniYerdenCagiran(2) > 0) {
			isLocationIAPurchased = true;
		}
	}

	void menuMainPurchasedRemoveButtons() {
		// GameObject.Find skips inactive objects, so buttons already hidden are passed over on a
		// second call.
		foreach (string buttonName in new string[] { "mainMenuButtonIAP", "mainMenuButtonRestore" }) {
			GameObject purchaseButton = GameObject.Find(buttonName);
			if (purchaseButton) {
				purchaseButton.SetActive(false);
			}
		}
	}

	// ------------------======**** REWARDED VIDEO

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {
		Debug.Log("==>HandleRewardBasedVideoLoaded, rewardedAdIsRequested==>" + rewardedAdIsRequested);
		// The video is shown only when a request is pending. The flag is cleared first, so a later
		// load on its own does not show the video again.
		if (rewardedAdIsRequested) {
			rewardedAdIsRequested = false;
			showAdmobRewarded();
		}
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log("==>HandleRewardBasedVideoFailedToLoad, message==>" + args.Message);
		// With the flag cleared, a video that loads later is not shown unasked; the button's child
		// Text tells the user to try again.
		rewardedAdIsRequested = false;
		GameObject buttonRewardVideo = GameObject.Find("buttonPanelLimitsRewardVideo");
		if (buttonRewardVideo) {
			buttonRewardVideo.GetComponentInChildren<Text>().text = "No video now, please try again later.";
		}
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args) {
		Debug.Log("==>HandleRewardBasedVideoOpened");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args) {
		Debug.Log("==>HandleRewardBasedVideoStarted");
	}

	// Watched to the end: the chosen map is installed.
	public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
		Debug.Log("==>HandleRewardBasedVideoRewarded, type==>" + args.Type + ", amount==>" + args.Amount);
		// The map saved in the rewardVideoWatched fields before the ad becomes the chosen
		// schematic, and then the install screen opens.
		rewardVideoWatched = true;
		schematicsSelected = rewardVideoWatchedMapName;
		schematicTitle = rewardVideoWatchedMapTitle;
		schematicScreenshot = rewardVideoWatchedScreenshot;
		menuShow("mapInstall");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
		Debug.Log("==>HandleRewardBasedVideoClosed, rewardVideoWatched==>" + rewardVideoWatched);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
		Debug.Log("==>HandleRewardBasedVideoLeftApplication");
	}

	// ------------------======**** MAP LIST

	public void menuMainButtonMapListAll() {
		// Clears every earlier list copy and map button, then marks this as the first showing,
		// with panelContent as the current list.
		mapListClonesDestroy();
		isMapListFirst = true;
		mapListCurrent = panelContent;
		menuShow("mapList");
	}

	// The pages that the list's filled rows (packed from row 0) take, the last one part-filled.
	int mapListPagesCount(string[,] mapList) {
		int filledRows = 0;
		while (filledRows < mapList.GetLength(0) && mapList[filledRows, 0] != null) filledRows++;
		// Counts rows up to the first null name. For example, 23 filled rows at 10 per page give
		// (23 + 9) / 10 = 3 pages; an empty list gives 0.
		return (filledRows + pagesMapsPerPage - 1) / pagesMapsPerPage;
	}

	// Removes the previous page's map buttons and fills the page of the list on its panel.
	void mapListPagesPreparing(string mapListType) {
		// The running fill is stopped before its map buttons are destroyed, so it cannot go on
		// adding buttons to the page being replaced.
		if (mapListPopulateReferenceReturn != null) StopCoroutine(mapListPopulateReferenceReturn);
		foreach (GameObject map in GameObject.FindGameObjectsWithTag("map")) {
			Destroy(map);
		}
		// Page N covers indexes from (N - 1) times the page size up to N times it; for example,
		// page 2 at 10 per page runs from 10 to 20.
		pagesCurrentMapLoading = (pagesPageNumberToContinue - 1) * pagesMapsPerPage;
		jGlobalMax = pagesPageNumberToContinue * pagesMapsPerPage;
		coroutineWorking = true;

		GameObject mapListPanel = panelContent;
		string mapListTitle = string.Empty;
		bool mapListLocal = false;
		// Any other type keeps panelContent with an empty title, and only the screenshot list
		// passes true for mapListLocal.
		if (mapListType == "mapListScreenshot") {
			mapListPanel = mapListScreenshot;
			mapListTitle = " Select Screenshot:";
			mapListLocal = true;
		}
		if (mapListType == "mapsFeatured") {
			mapListPanel = mapListFeatured;
			mapListTitle = " of Featured Maps: ";
		}
		if (mapListType == "searchResults") {
			mapListPanel = mapListSearch;
			mapListTitle = " of Search Results: " + keywordGlobal;
		}
		mapListPopulateReference = mapListPopulate(mapListPanel, mapListType, mapListTitle, mapListLocal, false);
		mapListPopulateReferenceReturn = StartCoroutine(mapListPopulateReference);
	}

	// The list's own next and prev page buttons; listeners are set once a list.
	void buttonsLambdaActions(string mapListName) {
		GameObject mapListObject = panelContent;
		string mapListType = "mapsAll";
		if (mapListName == "mapsFeatured") {
			mapListObject = mapListFeatured;
			mapListType = "mapsFeatured";
		}
		foreach (Button pageButton in mapListObject.GetComponentsInChildren<Button>()) {
			if (pageButton.name == "buttonMapListNextPage") {
				// Listeners are removed first, so calling this again for the same list leaves one
				// listener per button rather than a growing stack.
				pageButton.onClick.RemoveAllListeners();
				if (mapListType == "mapsFeatured") {
					addListenerPagedViewButtonNextMapFeatured(pageButton);
				} else {
					// mapListType is captured, so the button pages the list it was set up for; any
					// name other than mapsFeatured means panelContent and mapsAll.
					pageButton.onClick.AddListener(() => mapListButtonNextPage(mapListType));
				}
			}
			if (pageButton.name == "buttonMapListPrevPage") {
				pageButton.onClick.RemoveAllListeners();
				pageButton.onClick.AddListener(() => mapListButtonPrevPage(mapListType));
			}
		}
	}

	// The search dialog's button: the maps whose title holds the typed word, ignoring case.
	public void mapSearchButtonSearch() {
		keywordGlobal = GameObject.Find("inputFieldMapSearch").GetComponent<InputField>().text.Trim();
		List<int> foundRows = new List<int>();
		// An empty keyword or a null searchable list skips the loop, and both cases end in the
		// not-found message.
		for (int row = 0; keywordGlobal != string.Empty && directoriesListSearchable != null && row < directoriesListSearchable.GetLength(0); row++) {
			// Column 1 holds the title that is searched, and column 0 the name copied alongside
			// it. For example, castle matches Big Castle. Rows with no title are skipped.
			if (directoriesListSearchable[row, 1] != null && directoriesListSearchable[row, 1].IndexOf(keywordGlobal, StringComparison.OrdinalIgnoreCase) >= 0) {
				foundRows.Add(row);
			}
		}
		if (foundRows.Count == 0) {
			mapSearchMessages.SetActive(true);
			mapSearchMessages.GetComponent<Text>().text = "No map found for \"" + keywordGlobal + "\", please try another word.";
			return;
		}
		searchResults = new string[foundRows.Count, 2];
		for (int i = 0; i < foundRows.Count; i++) {
			searchResults[i, 0] = directoriesListSearchable[foundRows[i], 0];
			searchResults[i, 1] = directoriesListSearchable[foundRows[i], 1];
		}
		mapSearchDialogImage.SetActive(false);
		// A fresh copy of the list prefab, tagged so that mapListClonesDestroy can find and remove
		// it; results always start at page 1.
		mapListSearch = Instantiate(mapListPreFab);
		mapListSearch.transform.tag = "mapListSearch";
		mapListCurrent = mapListSearch;
		mapListCurrent.SetActive(true);
		pagesPageNumberToContinue = 1;
		mapListPagesPreparing("searchResults");
	}

	void mapListClonesDestroy() {
		// Map buttons and every list copy are found by tag; Destroy removes them at the end of the
		// frame, not at once.
		foreach (string cloneTag in new string[] { "map", "mapListFeatured", "mapListScreenshot", "mapListSearch" }) {
			foreach (GameObject clone in GameObject.FindGameObjectsWithTag(cloneTag)) {
				Destroy(clone);
			}
		}
	}

	void scrollBarAdjustWidth() {
		// Screen width times the ratio, truncated to an int; at a 1080-pixel width and a ratio of
		// 0.05 this gives 54. mapListAdjustWidth uses this value, so this method must run first.
		scrollBarWidth = (int)(Screen.width * scrollBarWidthRatio);
		scrollBarObj = GameObject.Find("Scrollbar Vertical");
		scrollBarRectTransform = scrollBarObj.GetComponent<RectTransform>();
		scrollBarRectTransform.sizeDelta = new Vector2(scrollBarWidth, scrollBarRectTransform.sizeDelta.y);
	}

	void mapListAdjustWidth(GameObject map) {
		RectTransform mapRectTransform = map.GetComponent<RectTransform>();
		// Each map button takes the width left beside the scroll bar, scaled by widthScrollUI.
		mapRectTransform.sizeDelta = new Vector2((Screen.width - scrollBarWidth) * widthScrollUI, mapRectTransform.sizeDelta.y);
	}

	// ------------------======**** WORLDS

	// Worlds are the folders under globalPath with levelname.txt and db/CURRENT.
	DirectoryInfo[] directoryWorlds() {
		if (!Directory.Exists(globalPath)) {
			return new DirectoryInfo[0];
		}
		// A folder counts as a world only when both files are present; ordinal ordering by folder
		// name keeps the dropdown in one fixed order.
		return new DirectoryInfo(globalPath).GetDirectories("*").Where(d => File.Exists(d.FullName + "/levelname.txt") && File.Exists(d.FullName + "/db/CURRENT")).OrderBy(d => d.Name, StringComparer.Ordinal).ToArray();
	}

	int directoryReadNumber() {
		int worldsNumber = directoryWorlds().Length;
		isGameDirectory = worldsNumber > 0;
		return worldsNumber;
	}

	// The world dropdown: index 0 is empty, then each world by its level name.
	public void directoryRead() {
		mapSubmitDirInfo = directoryWorlds();
		// Both lists start with an empty entry, so dropdown value i maps to
		// mapDirectoriesDropDown[i]. Value 0 means no world, and mapSubmitButtonSubmit rejects it.
		mapDirectoriesDropDown = new string[] { string.Empty }.Concat(mapSubmitDirInfo.Select(d => d.FullName)).ToArray();
		Dropdown worldsDropdown = mapSubmitDialog.GetComponentInChildren<Dropdown>();
		worldsDropdown.ClearOptions();
		// The shown names come from each world's levelname.txt, in the same order as the folder
		// paths above.
		worldsDropdown.AddOptions(new List<string> { string.Empty }.Concat(mapSubmitDirInfo.Select(d => File.ReadAllText(d.FullName + "/levelname.txt"))).ToList());
	}

	void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool overwrite) {
		DirectoryInfo sourceDir = new DirectoryInfo(sourceDirName);
		// CreateDirectory does nothing if the target exists; with overwrite false, a file already
		// present makes CopyTo throw.
		Directory.CreateDirectory(destDirName);
		foreach (FileInfo file in sourceDir.GetFiles()) {
			file.CopyTo(Path.Combine(destDirName, file.Name), overwrite);
		}
		if (copySubDirs) {
			foreach (DirectoryInfo subDir in sourceDir.GetDirectories()) {
				DirectoryCopy(subDir.FullName, Path.Combine(destDirName, subDir.Name), copySubDirs, overwrite);
			}
		}
	}

	// Persistent storage folders: Configs and Schematics.
	void testsFirstTimeOperations() {
		Directory.CreateDirectory(Application.persistentDataPath + "/Configs");
		Directory.CreateDirectory(Application.persistentDataPath + "/Schematics");
	}

	// The world's player position, shown in the position fields of the details screen.
	void worldLocationSetValues() {
		// The returned array is read as X, Z, Y, in that order; backupSourceDirPath must already
		// point at the world.
		int[] playerPos = CRBinding.leveldbReturnLocalPlayerPos(backupSourceDirPath + "/db");
		inputPosX = playerPos[0];
		inputPosZ = playerPos[1];
		inputPosY = playerPos[2];
		GameObject.Find("inputFieldPosX").GetComponentInChildren<InputField>().text = inputPosX.ToString();
		GameObject.Find("inputFieldPosZ").GetComponentInChildren<InputField>().text = inputPosZ.ToString();
		GameObject.Find("inputFieldPosY").GetComponentInChildren<InputField>().text = inputPosY.ToString();
	}

	// ------------------======**** SCHEMATIC

	// gzip keeps the inflated size (modulo 2^32) in its last four bytes, little-endian.
	int gzipUncompressedSize(byte[] gzipBytes) {
		int n = gzipBytes.Length;
		if (n < 4) {
			return 0;
		}
		// For example, trailing bytes 10 27 00 00 (hex) give 0x2710 = 10000. A buffer of fewer
		// than 4 bytes gives 0.
		return gzipBytes[n - 4] | gzipBytes[n - 3] << 8 | gzipBytes[n - 2] << 16 | gzipBytes[n - 1] << 24;
	}

	int findBytes(byte[] pattern, byte[] data) {
		return data.AsSpan().IndexOf(pattern);
	}

	// The schematic's size, shown on the details screen.
	IEnumerator shematicsDimensions() {
		WWW www = new WWW("http://www.schematics-host.example/schematics/" + schematicsSelected + ".schematic");
		yield return www;
		if (www.error != null) {
			Debug.Log(www.error);
			yield break;
		}
		// The buffer is sized from the gzip trailer before inflating, so it can hold the whole
		// schematic.
		byte[] schematicBytes = new byte[gzipUncompressedSize(www.bytes)];
		lzip.unGzip(www.bytes, schematicBytes, true, true);
		widthLocation = shematicsDimension(schematicBytes, "Width");
		lengthLocation = shematicsDimension(schematicBytes, "Length");
		heightLocation = shematicsDimension(schematicBytes, "Height");
		GameObject.Find("textSchematicDimensions").GetComponent<Text>().text = "Width: " + widthLocation + ", Length: " + lengthLocation + ", Height: " + heightLocation;
	}

	// A short tag's value: big-endian, right after its name.
	int shematicsDimension(byte[] schematicBytes, string tagName) {
		byte[] tagNameBytes = System.Text.Encoding.ASCII.GetBytes(tagName);
		int pos = findBytes(tagNameBytes, schematicBytes);
		// Reads the first match only. For example, bytes 01 2C after the name give 256 * 1 + 44 =
		// 300; a missing name gives 0.
		return pos == -1 ? 0 : 256 * schematicBytes[pos + tagNameBytes.Length] + schematicBytes[pos + tagNameBytes.Length + 1];
	}

	// Readies the install panel and starts the install, in place of any earlier run (one that a page
	// turn stopped included), unless shematicsLoad itself calls this when it finds the panel's objects missing.
	void schematicInstalling() {
		// The panel is activated before the lookups, because GameObject.Find only finds active
		// objects.
		mapInstall.SetActive(true);
		FillingObject_1 = GameObject.Find("FillingObject_1");
		FillingObject_1_text = GameObject.Find("FillingObject_1_text");
		FillingObject_1.GetComponent<Image>().fillAmount = 0f;
		FillingObject_1_text.GetComponent<Text>().text = "0%";
		schematicNameResult = GameObject.Find("textSchematicNameResult").GetComponent<Text>();
		schematicNameResult.text = schematicTitle + " is being installed, please wait!";
		schematicInstallResultImage = GameObject.Find("imageSchematicInstallResult").GetComponent<Image>();
		schematicInstallResultImage.sprite = schematicScreenshot;

		// The panel refresh above always runs; only the restart below is skipped when this is
		// called from inside an install step.
		if (!shematicsLoadStepping) {
			if (shematicsLoadReferenceReturn != null) StopCoroutine(shematicsLoadReferenceReturn);
			isSchematicInstallationCanceled = false;
			// An empty path is how schematicInstallFinished later tells that no world was chosen.
			backupDirectoryPath = string.Empty;
			shematicsLoadReference = shematicsLoad();
			shematicsLoadReferenceReturn = StartCoroutine(shematicsLoadStepped(shematicsLoadReference));
		}
	}

	bool shematicsLoadStepping;

	// Runs the install one step at a time, noting while a step runs.
	IEnumerator shematicsLoadStepped(IEnumerator install) {
		while (true) {
			shematicsLoadStepping = true;
			// The finally block clears the flag even when a step throws or the install ends.
			try { if (!install.MoveNext()) yield break; }
			finally { shematicsLoadStepping = false; }
			// Passes on whatever the install yields, so Unity waits on it just as if the install
			// ran directly.
			yield return install.Current;
		}
	}

	void schematicInstallFinished(bool isCanceled) {
		// Cancel takes priority; otherwise an empty backupDirectoryPath means no world, and any
		// other path fills the bar. This relies on the objects that schematicInstalling found.
		if (isCanceled) {
			schematicNameResult.text = schematicTitle + " installation canceled.";
		} else if (backupDirectoryPath == string.Empty) {
			schematicNameResult.text = schematicTitle + " could not be installed, please select a world (map) and try again.";
		} else {
			FillingObject_1.GetComponent<Image>().fillAmount = 1f;
			FillingObject_1_text.GetComponent<Text>().text = "100%";
			schematicNameResult.text = schematicTitle + " has been installed into " + newLevelName + ", happy crafting.";
		}
	}

	// ------------------======**** MAP SUBMIT

	public void mapSubmitButtonSubmit() {
		InputField answerInput = GameObject.Find("inputFieldMapSubmitVerify").GetComponent<InputField>();
		int answer;
		int worldSelected = mapSubmitDialog.GetComponentInChildren<Dropdown>().value;
		// Rejected when the answer is not a number, differs from isHumanCheckResult, or the
		// dropdown is still at index 0; a new question is then asked.
		if (!int.TryParse(answerInput.text, out answer) || answer != isHumanCheckResult || worldSelected < 1) {
			imageMapSubmitErrorDialog.SetActive(true);
			answerInput.text = string.Empty;
			mapSubmitIsHuman();
			return;
		}
		imageMapSubmitErrorDialog.SetActive(false);
		// The dropdown index picks the world folder; for example, value 2 gives
		// mapDirectoriesDropDown[2], the second world. The folder is zipped before the upload
		// starts.
		mapSubmitZipDirectory(mapDirectoriesDropDown[worldSelected]);
		imageMapSubmitUploading.SetActive(true);
		StartCoroutine(mapSubmitUploadMapZip());
	}

	// ------------------======**** SHARE

	public void shareMapFromUnity(string mapTitle) {
		// Passes a store link, an image link, the map title and a sentence naming the map to
		// socialFb.shareLink.
		socialFb.shareLink("https://play.google.com/store/apps/details?id=net.zaldetor.mcmaps",
			"https://lh3.googleusercontent.com/YU9zPmtNLOufFMFkxnzFTcToiG7QQXPjEeVzpgrJ_4GVTerTVESurahZpGujps86FHE",
			mapTitle,
			"I installed " + mapTitle + " into my Minecraft PE world.");
	}

	// ------------------======**** MODALS

	private void messageNoInternet(int windowID) {
		GUILayout.BeginVertical();
		GUILayout.Label("No internet connection, please check your connection.", labelStyle);
		if (GUILayout.Button("   Retry   ", labelStyle)) { internetCheck(); }
		GUILayout.EndVertical();
	}

	private void messageErrorModal(int windowID) {
		GUILayout.BeginVertical();
		GUILayout.Label("Map could not be saved.", labelStyle);
		if (GUILayout.Button("   Continue   ", labelStyle)) { messageSuccessResetFromUnity(); messageError = false; isMessageCameFromAndroid = false; }
		GUILayout.EndVertical();
	}
}
