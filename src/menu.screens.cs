/*
 * Switches between the app's menu panels. menuShow first hides every panel and puts both list
 * canvases in WorldSpace, then a string key picks what to show; several keys call menuShow again
 * to move on to another screen. Shared fields carry state between calls: backToScreen,
 * IAPReturnMenu, menuLevel, the page counters and the help-dialog flags. Because of this, where a
 * "backToScreen" request lands depends on which case last wrote backToScreen. The rest of the file
 * covers the zip upload coroutine, the screenshot list, a random arithmetic check, the
 * limits-panel buttons, a message panel that can reopen a screen afterwards, and list paging.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System;
using System.Collections;
using System.IO;

public partial class menu : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Shows the screen named by menuItem. It first resets all panels, so each call starts from a
	/// blank state. A key that no case matches leaves every panel hidden. Cases that call menuShow
	/// again go through this reset a second time, so whatever the nested call shows is what stays
	/// visible.
	/// </summary>
	public void menuShow(string menuItem)
	{
		Debug.LogError("==>inside public void menuShow( string menuItem ){ ..., menuItem==>" + menuItem + ", backToScreen==>" + backToScreen);

		if (imageMapSubmitResultMessage)
		{
			imageMapSubmitResultMessage.SetActive(false);
		}

		buttonClickSound.volume = buttonClickSoundLevel;
		mapSearchDialogImage.SetActive(false);

		// Both canvases go back to WorldSpace on every call. Only the mapList case moves the map
		// list canvas, and only the mapSubmitCounterAdblock case moves the details canvas, to
		// ScreenSpaceCamera.
		Canvas mapListCanvas = GameObject.Find("mapList").GetComponent<Canvas>();
		mapListCanvas.renderMode = RenderMode.WorldSpace;

		Canvas detailsCanvas = GameObject.Find("canvasDetailsSchematic").GetComponent<Canvas>();
		detailsCanvas.renderMode = RenderMode.WorldSpace;

		mapDetail.SetActive(false);
		mapInstall.SetActive(false);
		panelLimits.SetActive(false);
		panelMessages.SetActive(false);
		panelCp.SetActive(false);
		panelInAppContact.SetActive(false);
		panelInAppFeedback.SetActive(false);
		panelDialogYesNo.SetActive(false);
		panelDialogHelpVideo.SetActive(false);
		panelDialogLocationIAP.SetActive(false);

		mapInstallOld.SetActive(false);
		if (panelDialogAdblock) panelDialogAdblock.SetActive(false);

		if (mapListPreFab != null)
		{
			mapListPreFab.SetActive(false);
		}

		if (menuMain != null)
		{
			menuMain.SetActive(false);
		}

		imageMapSubmitErrorDialog.SetActive(false);

		switch (menuItem)
		{
			case "menuMain":
				menuMain.SetActive(true);
				pagesPageNumberToContinue = 1;
				submitMapScreenshotScreen = false;
				menuLevel = 0;
				tests.testsUpdateFromServer();
				break;
			case "mapList":
				backToScreen = "mapList";
				// This flag is only cleared here; the mapsFeatured case reads it to decide whether
				// to keep the current page number.
				if (buttonBackMapDetailDenGeliyor)
				{
					buttonBackMapDetailDenGeliyor = false;
				}
				mapListCanvas.renderMode = RenderMode.ScreenSpaceCamera;
				// save memory - delete screenshot asset data for mapdetails to read it again, if clicked details button
				GameObject[] psv_imgs = GameObject.FindGameObjectsWithTag("schematicScreenshot");
				if (psv_imgs.Length > 0)
				{
					foreach (GameObject gameObject in psv_imgs)
					{
						Image[] images = gameObject.GetComponentsInChildren<Image>();
						if (images.Length > 0) images[0].sprite = null;
					}
				}
				System.GC.Collect();

				// The list pages and button listeners are built only on the first visit. Later
				// visits reuse the existing list without rebuilding it.
				if (isMapListFirst)
				{
					pagesPageNumberToContinue = 1;
					isMapListFirst = false;
					mapListPagesPreparing("mapsAll");
					buttonsLambdaActions("mapList");
				}

				if (isLocationIAPurchased)
				{
					GameObject tempImageUpgrade = GameObject.Find("imageUpgrade");
					if (tempImageUpgrade)
					{
						tempImageUpgrade.SetActive(false);
					}
				}

				// The help dialog opens at most once from here. noMapHelpVideo sets
				// isNoMapHelpVideoShowed on its first run, so later visits with no maps skip this
				// branch.
				if ((directoryReadNumber() < 1) && !isNoMapHelpVideoShowed)
				{
					Debug.LogError("===========================================================================================>attention attention==>no map!!! show popup dialog!!!");
					Debug.LogError("======================================================================================================================================================================================>" + Application.persistentDataPath);
					menuShow("noMapHelpVideo");
				}
				break;
			case "mapDetail":
				mapDetail.SetActive(true);
				IAPReturnMenu = "menuMain";
				break;
			case "mapInstall":
				schematicInstalling();
				mapInstall.SetActive(true);
				IAPReturnMenu = "mapList";
				break;
			case "mapSearch":
				pagesPageNumberToContinue = 1;
				mapListClonesDestroy();
				menuLevel = 4;
				mapSearchDialogImage.SetActive(true);
				mapSearchMessages.SetActive(false);
				if (mapListSearch != null)
				{
					mapListCurrent = mapListSearch;
					mapListCurrent.SetActive(false);
				}
				break;
			case "mapSubmit":
				detailsCanvas.renderMode = RenderMode.WorldSpace;
				// Chooses one of four routes. After a purchase (isLocationIAPurchased or
				// appPurchased > 0), it goes straight to the details screen. With maps present and
				// an interstitial loaded, it shows the ad, requests the next one, then opens
				// details. With maps present but no loaded ad, it goes to the adblock screen. With
				// no maps, it opens details, which can then raise the no-map dialog.
				if ((isLocationIAPurchased) || (appPurchased > 0))//IAP limits admob+timelimit+withoutLocation objects
				{
					menuShow("mapSubmitCounterAdblock");
				}
				else if (directoryReadNumber() > 0)//if map is selected
				{
					if (interstitial != null && interstitial.IsLoaded())
					{
						Debug.LogWarning("==>admob show, inside menuShow( \"mapSubmit\" ), f( interstitial.IsLoaded() ){ ... ");
						showAdmobInter();
						requestAdmobInter();
						menuShow("mapSubmitCounterAdblock");
						ce.eventRecord("admobSchematicDetailsAdShowed", "v2_group", schematicsSelected, 0, 0);
					}
					else
					{
						Debug.LogWarning("==>admob, inside menuShow( \"mapSubmit\" ), f( interstitial.IsLoaded() ){ de, }else{ ... ");
						menuShow("adblock");
						Debug.LogWarning("==>admob, inside case \"mapSubmit\":, adblock ad not loaded returning to mapList!!!");
						ce.eventRecord("adblockCounterRequestingAd", "v2_group", schematicsSelected, 0, 0);
					}
				}
				else
				{
					menuShow("mapSubmitCounterAdblock");
				}
				break;
			case "adblock":
				backToScreen = "mapList";
				requestAdmobInter();

				//show popup dialog for dialog
				if (panelDialogAdblock) panelDialogAdblock.SetActive(true);

				// Any adblockControl coroutine still running from an earlier visit is stopped
				// before a new one starts, so only one runs at a time. Both the enumerator and the
				// Coroutine handle are kept so either form can be stopped later.
				if (adBlockCoroutineReferenceReturn != null) StopCoroutine(adBlockCoroutineReferenceReturn);
				if (adBlockCoroutineReference != null) StopCoroutine(adBlockCoroutineReference);

				adBlockCoroutineReference = adblockControl();
				adBlockCoroutineReferenceReturn = StartCoroutine(adBlockCoroutineReference);

				break;
			case "mapSubmitCounterAdblock":
				Debug.LogWarning("==>inside public void menuShow( string menuItem ){ , case: \"mapSubmitCounterAdblock\": ...");
				backToScreen = "mapSubmit";//not mapInstall as it reloads map images again
				Debug.Log("==>2017-02-16_01_BUG_yen_eklenen_en_son_map-world_dropdown_da_gozukmuyor");
				// directoryRead runs on the menu component of the object tagged gameObjMenuCs when
				// one exists. Without it, the call falls back to this instance.
				gameObjMenuCs = GameObject.FindGameObjectWithTag("gameObjMenuCs");
				if (gameObjMenuCs)
				{
					gameObjMenuCs.GetComponent<menu>().directoryRead();
				}
				else
				{
					directoryRead();
				}
				Debug.LogWarning("==>inside public void menuShow( string menuItem ){ , case: \"mapSubmit\": ...-2");

				detailsCanvas.renderMode = RenderMode.ScreenSpaceCamera;
				Text textDetailsPanelSchematicName = GameObject.Find("textSchematicName").GetComponent<Text>();
				if (textDetailsPanelSchematicName)
				{
					textDetailsPanelSchematicName.text = schematicTitle;
				}
				Image imageDetailsPanelSchematicName = GameObject.Find("schematicScreenshotDetail").GetComponent<Image>();
				if (imageDetailsPanelSchematicName)
				{
					imageDetailsPanelSchematicName.sprite = schematicScreenshot;
				}

				Debug.LogWarning("==>isLocationIAPurchased==>" + isLocationIAPurchased);
				// Once the location purchase is owned, the unlock button is disabled and its label
				// reused as a prompt, so it cannot be bought again from this screen.
				if (isLocationIAPurchased)
				{
					Button iapUnlockLocationButton = GameObject.Find("buttonUnlockLocation").GetComponent<Button>();
					if (iapUnlockLocationButton)
					{
						iapUnlockLocationButton.interactable = false;
						Text iapUnlockLocationButtonText = iapUnlockLocationButton.GetComponentInChildren<Text>();
						if (iapUnlockLocationButtonText)
						{
							iapUnlockLocationButtonText.text = "Select install position:";
						}
					}
				}

				StartCoroutine(shematicsDimensions());

				// This uses a separate flag from the mapList check. The no-map dialog can
				// therefore be raised a second time from the details screen.
				if ((directoryReadNumber() < 1) && !isNoMapHelpVideoShowedAraMessage)
				{
					Debug.LogError("==>attention attention==>no map!!! show popup dialog!!!");
					Debug.LogError("======================================================================================================================================================================================" + Application.persistentDataPath);
					menuShow("noMapHelpVideo");
				}

				menuLevel = 5;
				ce.eventRecord("schematicsDetailClicked", "v2_group", schematicsSelected, 0, 0);

				break;
			case "mapsFeatured":
				mapListClonesDestroy();

				// Any earlier featured clone is destroyed first, so at most one tagged
				// mapListFeatured object is left from this path.
				if (mapListFeatured != null)
				{
					mapListFeatured.SetActive(true);
					Destroy(mapListFeatured);
				}

				mapListFeatured = Instantiate(mapListPreFab);
				mapListFeatured.transform.tag = "mapListFeatured"; //give the cloned gameobject this tag for later removal with the tag
				mapListCurrent = mapListFeatured;
				mapListCurrent.SetActive(true);
				menuLevel = 6;

				buttonsLambdaActions("mapsFeatured");//add listener scripts to the buttons - needs to be called once after instantiate
				// Coming back from a map detail keeps pagesPageNumberToContinue, so the list
				// reopens on the same page. Any other entry starts again at page 1.
				if (buttonBackMapDetailDenGeliyor)
				{
					buttonBackMapDetailDenGeliyor = false;
				}
				else
				{
					pagesPageNumberToContinue = 1;
				}
				mapListPopulateReference = mapListPopulate(mapListFeatured, "mapsFeatured", " of Featured Maps: ", false, false);
				mapListPagesPreparing("mapsFeatured");
				break;
			case "panelLimits":
				panelLimits.SetActive(true);

				GameObject tempPanelLimitsVideoReward = GameObject.Find("buttonPanelLimitsRewardVideo");
				Text panelLimitsButtonVideoRewardtText = tempPanelLimitsVideoReward.GetComponentInChildren<Text>();
				panelLimitsButtonVideoRewardtText.text = "Watch a video to download this map.";

				//reset buttonPanelLimitsIAP back to its initial state
				if (panelLimitsButtonIAPObject)
				{
					panelLimitsButtonIAPText = panelLimitsButtonIAPObject.GetComponentInChildren<Text>();
					panelLimitsButtonIAPText.text = "Remove ads & all limits with this in-app purchase";

					panelLimitsButtonIAPButton = panelLimitsButtonIAPObject.GetComponentInChildren<Button>();
					panelLimitsButtonIAPButton.interactable = true;
				}
				break;
			case "mainMenuIAP":
				menuMain.SetActive(true);
				// The nested menuShow call resets all panels and shows the main menu. The button
				// label is changed only after that, so the reset does not overwrite it.
				menuShow("menuMain");

				Text textMainMenuIAP = GameObject.Find("mainMenuButtonIAP").GetComponentInChildren<Text>();
				if (textMainMenuIAP)
				{
					textMainMenuIAP.text = "Please wait, connecting for IAP ...";
				}

				IAPReturnMenu = "menuMain";
				iapBuyNonConsumable();
				break;
			case "rateApp":
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.mapstudio.mccapes");//dont use target blank this blocks the usual ux
				menuShow("menuMain");
				break;
			case "shareApp":
				Application.OpenURL("https://twitter.com/intent/tweet/?text=Cap%20Skins%20for%20Minecraft%20PE&url=https://play.google.com/store/apps/details?id=com.mapstudio.mccapes&hastags=minecraft,minecraft%20skins&lang=en");
				menuShow("menuMain");
				break;
			case "moreApp":
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Map+Studio");//dont use target blank this blocks the usual ux
				menuShow("menuMain");
				break;
			case "restorePurchase":
				menuMain.SetActive(true);
				menuShow("menuMain");

				Text textMainMenuRestore = GameObject.Find("mainMenuButtonRestore").GetComponentInChildren<Text>();
				if (textMainMenuRestore)
				{
					textMainMenuRestore.text = "Restoring your purchase, please wait ...";
				}
				// Uses the Apple extension of Unity IAP. A successful restore goes on to
				// onTransactionsRestored. On failure, the label goes back to buttonRestoreText so
				// the button no longer shows the waiting text.
				m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions((restored) => {
					if (restored) onTransactionsRestored(restored);
					else if (textMainMenuRestore) textMainMenuRestore.text = buttonRestoreText;
				});
				break;
			case "helpVideo":
				Application.OpenURL("https://www.youtube.com/watch?v=QnKM4t8paWU&feature=youtu.be&rel=0");
				menuShow("menuMain");
				break;
			case "contactForm":
				panelInAppContact.SetActive(true);

				Text textContactForm = GameObject.Find("textContactForm").GetComponentInChildren<Text>();
				if (textContactForm != null)
				{
					// The local Text variable shadows the field of the same name, so
					// this.textContactForm is needed to read the field's string.
					textContactForm.text = this.textContactForm;
				}
				//record ab variation as a counter
				ce.eventRecord("button_contactForm_clicked", tests.inAppContactFormGroup, tests.inAppContactFormValue, 0, 0);
				break;
			case "feedbackForm":
				panelInAppFeedback.SetActive(true);
				ce.eventRecord("button_feedbackForm_clicked", tests.inAppFeedbackFormGroup, tests.inAppFeedbackFormValue, 0, 0);
				break;
			case "dialog":
				panelDialogYesNo.SetActive(true);
				break;
			case "noMapHelpVideo":
				backToScreen = "mapList";
				// The first call sets isNoMapHelpVideoShowed and returns to mapList. The second
				// call sets isNoMapHelpVideoShowedAraMessage and returns to mapSubmit. The first
				// check comes before the flag is set, so a single call never takes both branches.
				// Trace: both false → only the second if runs. Next call: showed is true and
				// AraMessage is false → only the first if runs.
				if (isNoMapHelpVideoShowed && !isNoMapHelpVideoShowedAraMessage)
				{
					isNoMapHelpVideoShowedAraMessage = true;
					backToScreen = "mapSubmit";
				}
				if (!isNoMapHelpVideoShowed)
				{
					isNoMapHelpVideoShowed = true;
					backToScreen = "mapList";
				}

				//dialog actually
				panelDialogHelpVideo.SetActive(true);
				GameObject tempImageText = GameObject.Find("imageDialogYesNoTextContainer");
				Text textHelpVideo;
				if (tempImageText)
				{
					textHelpVideo = tempImageText.GetComponentInChildren<Text>();
					if (textHelpVideo)
					{
						textHelpVideo.text = "Please be sure that you have Minecraft PE installed and you have at least one world (map)!";
					}
				}

				// The shared yes/no dialog loses its NO button for good here. Later lookups of
				// that name find nothing, which is why every lookup of it is null-checked.
				GameObject buttonDialogHelpVideo_NO = GameObject.Find("buttonDialogYesNo_NO");
				if (buttonDialogHelpVideo_NO)
				{
					Destroy(buttonDialogHelpVideo_NO);
				}

				Text buttonYesText = GameObject.Find("buttonDialogYesNo_YES").GetComponentInChildren<Text>();
				if (buttonYesText)
				{
					buttonYesText.text = "Okay";
				}

				Text panelDialogYesNoText = GameObject.Find("textimageDialogYesNoHeader").GetComponentInChildren<Text>();
				if (panelDialogYesNoText)
				{
					panelDialogYesNoText.text = "No MCPE world (map) found!";
				}

				// On the second no-map visit, if there are still no maps, the bundled folder under
				// streamingAssets/gamesCopy is copied into persistentDataPath.
				if ((directoryReadNumber() < 1) && isNoMapHelpVideoShowedAraMessage)
				{
					string tempPath = Application.streamingAssetsPath + "/gamesCopy/";

					Debug.LogError("==========================================>inside case noMapHelpVideo:, tempPath==>" + tempPath + ", Application.persistentDataPath==>" + Application.persistentDataPath + "/");
					DirectoryCopy(tempPath, Application.persistentDataPath + "/", true, true);
				}
				break;
			case "locationIAP":
				panelDialogLocationIAP.SetActive(true);
				//record ab variation as a counter
				if ((backToScreen == "mapSubmit"))
				{
					ce.eventRecord("iapShowInSchematicDetailsClicked", "v2_group", "v2_val", 0, 0);
				}
				else
				{
					ce.eventRecord("iapShowInSchematicsListClicked", "v2_group", "v2_val", 0, 0);
				}
				break;
			case "cpShow":
				panelCp.SetActive(true);
				break;
			case "cpFirstTime":
				if (cp.noCp_02 == false)
				{
					backToScreen = "mapList";
					if (cp.cpIsShowed == false)
					{
						cp.cpLoad(true,
							"http://www.mapstudio.example/app_system/cp/001/001.jpg",
							"http://www.mapstudio.example/app_system/cp/001/001.txt"
							);
					}
				}

				break;
			case "messages":
				panelMessages.SetActive(true);
				break;
			case "backToScreen":
				Debug.LogError("==> case \"backToScreen\": , backToScreen==>" + backToScreen);
				// While isAdblock is set, the return target is forced to mapList. Both adblock
				// coroutine references are stopped before leaving, so the wait does not continue
				// off-screen.
				if (isAdblock) backToScreen = "mapList";
				if (adBlockCoroutineReferenceReturn != null) StopCoroutine(adBlockCoroutineReferenceReturn);
				if (adBlockCoroutineReference != null) StopCoroutine(adBlockCoroutineReference);
				switch (backToScreen)
				{
					case "mapSubmit":
						menuShow("mapSubmit");
						//record ab variation as a counter
						ce.eventRecord("iapDialogCancelFromSchematicDetailsClicked", "v2_group", "v2_val", 0, 0);
						break;
					default:
						menuShow("mapList");
						//record ab variation as a counter
						ce.eventRecord("iapDialogCancelFromSchematicsListClicked", "v2_group", "v2_val", 0, 0);
						break;
				}

				break;
		}
	}

	/// <summary>
	/// Builds the featured-list enumerator and wires the given button to advance the featured list
	/// by one page. It expects mapListFeatured to have been created first by the mapsFeatured case.
	/// </summary>
	public void addListenerPagedViewButtonNextMapFeatured(Button tempButton)
	{
		//needs to set up mapListFeatured for this method
		mapListPopulateReference = mapListPopulate(mapListFeatured, "mapsFeatured", " of Featured Maps: ", false, false);
		tempButton.onClick.AddListener(() => mapListButtonNextPage("mapsFeatured"));

	}

	/// <summary>
	/// Uploads the map zip and screenshot to mapSubmitURL after a 2-second wait. Reading map.zip
	/// from persistentDataPath can fail, and if it does the coroutine ends silently and leaves the
	/// uploading panel as it is.
	/// </summary>
	private System.Collections.IEnumerator mapSubmitUploadMapZip()
	{
		yield return new WaitForSeconds(2);

		string localFileName = Application.persistentDataPath + "/map.zip";
		WWW localFile = new WWW("file:///" + localFileName);
		Text textButtonMapSubmitUploadingMessage = GameObject.Find("textButtonMapSubmitUploadingMessage").GetComponentInChildren<Text>();

		// Wait until the file is loaded

		yield return localFile;

		// Print errors if there are any
		if (localFile.error == null)
		{
			Debug.Log("Loaded file successfully");
		}
		else
		{
			Debug.Log("Open file error: " + localFile.error);
			yield break; // stop the coroutine here
		}

		//ready to upload! POST form and show results/percentage!!!
		WWWForm postForm = new WWWForm();

		// The form fields are the title typed in the input, a fixed description, the device
		// identifier, the current screenshot texture encoded as PNG, and the raw zip bytes.
		Text textMapSubmitMapNameInput = GameObject.Find("textMapSubmitMapNameInputText").GetComponentInParent<Text>();
		postForm.AddField("map_title", textMapSubmitMapNameInput.text);
		postForm.AddField("map_description", "this is the sparta-map descripiton from POST data!!!");
		postForm.AddField("map_deviceID", SystemInfo.deviceUniqueIdentifier);
		byte[] bytesScreenshot = panelDetailsSchematicScreenshot.texture.EncodeToPNG();
		postForm.AddBinaryData("map_screenshot", bytesScreenshot, "screenshot.png", "image/png");
		postForm.AddBinaryData("theFile", localFile.bytes, localFileName, "text/plain");
		// The zip bytes have already been copied into the form, so the file request can be
		// disposed before the upload starts.
		localFile.Dispose();

		//send to the specified server
		WWW upload = new WWW(this.mapSubmitURL, postForm);
		// Polled once per frame until the request finishes. The label is rewritten each frame with
		// the same text; no percentage is shown.
		while (!upload.isDone)
		{
			string progress = "   Your map is being uploading, please wait! (Upload process started)";
			textButtonMapSubmitUploadingMessage.text = progress;
			yield return null;
		}
		imageMapSubmitUploading.SetActive(false);
		imageMapSubmitResultMessage.SetActive(true);

		Text textImageMapSubmitResultMessage = GameObject.Find("textImageMapSubmitResultMessage").GetComponentInChildren<Text>();
		// Success or failure is judged only by whether the WWW request reports an error; the
		// server's response body is not read.
		if (upload.error == null)
		{
			textImageMapSubmitResultMessage.text = "Your map has been uploaded succesfully. It will be published after reviewing. Thank you :)";
		}
		else
		{
			textImageMapSubmitResultMessage.text = "Sorry there was an error when uploading your map! Error code: 0157";
		}
		upload.Dispose();
	}
	/// <summary>
	/// Opens the screenshot picker. The PNG list is read into screenshotsResults before a new list
	/// clone is created and paged from page 1.
	/// </summary>
	public void mapSubmitScreenshotsBrowse()
	{
		screenshotsRead();
		mapListScreenshot = Instantiate(mapListPreFab);
		mapListScreenshot.transform.tag = "mapListScreenshot"; //give the cloned gameobject this tag for later removal with the tag
		mapListCurrent = mapListScreenshot;
		mapListCurrent.SetActive(true);
		pagesPageNumberToContinue = 1;
		mapListPagesPreparing("mapListScreenshot");
	}
	void screenshotsRead()
	{
		string folderPath = Application.persistentDataPath + "/screenshots/";

		// If the screenshots folder does not exist, GetFiles throws DirectoryNotFoundException and
		// screenshotsResults keeps its previous contents.
		DirectoryInfo d = new DirectoryInfo(folderPath);
		FileInfo[] Files = d.GetFiles("*.png");
		// Sized to the exact file count, one row per PNG: column 0 holds the file's string form,
		// and column 1 holds its full path. With no files, the table is 0 by 2.
		screenshotsResults = new string[Files.Length, 2];
		int i = 0;
		foreach (FileInfo file in Files)
		{
			screenshotsResults[i, 0] = file.ToString();
			screenshotsResults[i, 1] = file.FullName;
			i++;
		}
	}
	/// <summary>
	/// Sets up a random sum or difference for the user to solve and stores the expected answer in
	/// isHumanCheckResult. The first number falls in 1..30 and the second in 1..10.
	/// </summary>
	void mapSubmitIsHuman()
	{
		isHumanCheck_01 = 0;
		isHumanCheck_02 = 0;
		isHumanCheckOperand = 0;
		isHumanCheckResult = 0;
		isHumanCheck_01 = (int)(UnityEngine.Random.value * 29f) + 1;
		isHumanCheck_02 = (int)(UnityEngine.Random.value * 9f) + 1;
		//make sure 01 > 02, otherwise a subtraction could give a negative result
		if (isHumanCheck_01 < isHumanCheck_02)
		{
			// When the first number is smaller, the method calls itself to draw both numbers again
			// until the first is at least the second. Example: 3 and 7 → draw again; 12 and 7 →
			// continue.
			mapSubmitIsHuman();
		}
		else
		{
			// Random.value times 2, truncated, minus 1 gives -1 for values below 0.5, otherwise 0
			// (or 1 at exactly 1.0). Only a negative value selects subtraction. Example: 0.3 → -1
			// → 12 - 7, answer 5. 0.8 → 0 → 12 + 7, answer 19.
			isHumanCheckOperand = (int)(UnityEngine.Random.value * 2f) - 1;
			Text t = GameObject.Find("textMapSubmitVerify").GetComponentInChildren<Text>();
			if (isHumanCheckOperand < 0)
			{
				t.text = "Please verify: " + isHumanCheck_01 + " - " + isHumanCheck_02 + " = ?";
				isHumanCheckResult = (isHumanCheck_01 - isHumanCheck_02);
			}
			else
			{
				t.text = "Please verify: " + isHumanCheck_01 + " + " + isHumanCheck_02 + " = ?";
				isHumanCheckResult = (isHumanCheck_01 + isHumanCheck_02);
			}
		}
	}

	public void panelLimitsButtonCancel()
	{
		//reset text for iap buttonPanelLimitsIAP
		panelLimitsButtonIAPObject = GameObject.Find("buttonPanelLimitsIAP");
		if (panelLimitsButtonIAPObject)
		{
			panelLimitsButtonIAPText = panelLimitsButtonIAPObject.GetComponentInChildren<Text>();
			panelLimitsButtonIAPText.text = "Remove ads & all limits with this in-app purchase";
			panelLimitsButtonIAPButton = panelLimitsButtonIAPObject.GetComponentInChildren<Button>();
			panelLimitsButtonIAPButton.interactable = true;
		}
		menuShow("mapDetail");
	}
	/// <summary>
	/// Starts the non-consumable purchase with IAPReturnMenu set to "mapInstall". The button stays
	/// disabled with a waiting label until the panelLimits case or panelLimitsButtonCancel resets
	/// it.
	/// </summary>
	public void panelLimitsButtonIAP()
	{
		panelLimitsButtonIAPObject = GameObject.Find("buttonPanelLimitsIAP");
		panelLimitsButtonIAPText = panelLimitsButtonIAPObject.GetComponentInChildren<Text>();
		panelLimitsButtonIAPText.text = "Processing IAP, please wait!";
		panelLimitsButtonIAPButton = panelLimitsButtonIAPObject.GetComponentInChildren<Button>();
		panelLimitsButtonIAPButton.interactable = false;
		IAPReturnMenu = "mapInstall";
		iapBuyNonConsumable();
	}
	public void panelLimitsVideoReward()
	{
		// The map chosen now is installed once the video has been watched to the end.
		rewardVideoWatched = false;
		// The selection is copied into separate fields before the ad opens. A later change to
		// schematicsSelected or schematicTitle does not change these copies.
		rewardVideoWatchedMapName = schematicsSelected;
		rewardVideoWatchedMapTitle = schematicTitle;
		rewardVideoWatchedScreenshot = schematicScreenshot;
		GameObject.Find("buttonPanelLimitsRewardVideo").GetComponentInChildren<Text>().text = "Loading the video, please wait ...";
		showAdmobRewarded();
	}

	//message handling system - to inform users about any new happenings
	void messages(string msg, string panelMessagesHideOtherPan = "")
	{
		if (panelMessages == null)
		{
			panelMessages = GameObject.Find("panelMessages");
		}
		if (panelMessagesHideOtherPan == string.Empty)
		{
			panelMessagesHideOtherPan = panelMessagesHideOtherPanel;
		}
		else
		{
			panelMessagesHideOtherPanel = panelMessagesHideOtherPan;
		}
		panelMessages.SetActive(true);
		// menuShow hides every other panel and then shows panelMessages again. This is why the
		// panel's visibility does not depend on the SetActive call just above.
		menuShow("messages");
		GameObject go = GameObject.Find("canvasMessages");
		if (go)
		{
			// Raising the sibling index moves the messages canvas later in its parent's order, so
			// it renders after its earlier siblings.
			int tempCanvasNewRenderOrder = go.transform.GetSiblingIndex();
			go.transform.SetSiblingIndex(tempCanvasNewRenderOrder + 10);
		}
		GameObject panelMessagesText = GameObject.Find("buttonMessagesMessage");
		Text tempText = panelMessagesText.GetComponentInChildren<Text>();
		tempText.text = msg;
	}
	public void messagesButtonContinue()
	{
		if (panelMessages == null)
		{
			panelMessages = GameObject.Find("panelMessages");
		}
		panelMessages.SetActive(false);
		// With no stored screen, closing the message only hides the panel and leaves every other
		// panel hidden.
		if (panelMessagesHideOtherPanel != string.Empty)
		{
			menuShow(panelMessagesHideOtherPanel);
		}
	}

	/// <summary>
	/// Advances the list by one page. It first stops every coroutine on this component and on the
	/// gameObjMenuCs object, including any running population or adblock wait. Both page counters
	/// rise by one before the pages are rebuilt. The recorded value is the page that was left:
	/// moving from page 3 to 4 records "3".
	/// </summary>
	public void mapListButtonNextPage(string mapListType = "mapsAll")
	{
		if (mapListPopulateReferenceReturn != null) StopCoroutine(mapListPopulateReferenceReturn);
		StopAllCoroutines();
		gameObjMenuCs = GameObject.FindGameObjectWithTag("gameObjMenuCs");
		if (gameObjMenuCs)
		{
			gameObjMenuCs.GetComponent<menu>().StopAllCoroutines();
		}

		pagesPageNumberToContinue = pagesPageNumberToContinue + 1;
		pagesCurrentPage = pagesCurrentPage + 1;

		mapListPagesPreparing(mapListType);

		int tempPageIntValue = pagesCurrentPage - 1;
		ce.eventRecord("buttonNextPage", "v2_group", tempPageIntValue.ToString(), 0, 0);
	}
	/// <summary>
	/// The mirror of mapListButtonNextPage: both counters drop by one and the recorded value is
	/// again the page that was left. Moving from page 4 to 3 records "4". No lower bound is checked
	/// here.
	/// </summary>
	public void mapListButtonPrevPage(string mapListType = "mapsAll")
	{
		if (mapListPopulateReferenceReturn != null) StopCoroutine(mapListPopulateReferenceReturn);
		StopAllCoroutines();
		gameObjMenuCs = GameObject.FindGameObjectWithTag("gameObjMenuCs");
		if (gameObjMenuCs)
		{
			gameObjMenuCs.GetComponent<menu>().StopAllCoroutines();
		}

		pagesPageNumberToContinue = pagesPageNumberToContinue - 1;
		pagesCurrentPage = pagesCurrentPage - 1;

		mapListPagesPreparing(mapListType);
		int tempPageIntValue = pagesCurrentPage + 1;
		ce.eventRecord("buttonPrevPage", "v2_group", tempPageIntValue.ToString(), 0, 0);
	}
}
