/*
 * Builds a paged list of map entries, downloads a chosen map, and draws a success window.
 * mapListPopulate reads rows of a name/title table from the current page offset. For each row it
 * fetches a screenshot from URL_ovh, falling back once to URL_cloudfront, then clones
 * mapButtonSample and wires its second button through AddListener to showSchematicDetails; local
 * mode instead wires screenshot selection for map submission. State carries between calls in
 * fields such as pagesCurrentMapLoading, jGlobal, coroutineWorking and www_textu. mapInstallShow
 * starts mapInstallIsDownloading, which uses the same primary-then-fallback order, saves map.zip
 * and calls mapUnzipNativeAnd, while isMapDownloading blocks a second start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Purchasing;

public partial class menu : MonoBehaviour, IStoreListener {

    /// <summary>
    /// The defaults mean a call with no arguments reads the "mapList" table remotely; panelName
    /// defaults to null but is dereferenced unless deleteScreenshots is true. With
    /// deleteScreenshots true the method only schedules the cached screenshot textures for
    /// destruction and returns on its first step.
    /// </summary>
    private System.Collections.IEnumerator mapListPopulate (GameObject panelName = null, string mapListPopulateReferenceName = "mapList", string panelTitle = " ", bool localURL = false, bool deleteScreenshots = false)
    {
        if (deleteScreenshots == true)
        {
            // Each slot of www_textu is destroyed one second later, freeing the textures that
            // earlier populate passes loaded into it.
            for (int tempI = 0; tempI < www_textu.Length; tempI++)
            {
                Destroy (www_textu [tempI], 1f);
            }
        }
        else
        {
            // Starts at -1 and is incremented at the top of each row, so the first row of a pass
            // writes slot 0. Skipped and failed rows still consume a slot, so www_textu needs at
            // least as many slots as rows handled in one pass.
            int counterWww_textu = -1;

            Debug.LogError("==>inside IEnumerator mapListPopulate ..., pagesCurrentMapLoading==>" + pagesCurrentMapLoading);

            // The half-second wait runs before the first pass.
            yield return new WaitForSeconds(0.5f);

            // Within this method only the non-empty branch below clears coroutineWorking. An empty
            // table therefore retries every two seconds after starting globalsUpdate and
            // fetchGlobalDirectories.
            while (coroutineWorking == true)
            {

                // Deactivating then reactivating the panel re-runs the disable and enable
                // callbacks of its components on every pass.
                System.GC.Collect();
                panelName.SetActive (false);
                panelName.SetActive (true);

                pagedViewMapLoading = true;
                // Rows are read as [name, title] remotely or [name, file path] locally. The loop
                // bound Length / 2 treats the table as two columns, so 30 entries give 15 rows.
                string[,] mapListSearchable = mapListPopulateReferenceReturnFunction (mapListPopulateReferenceName);
                // These fields keep the panel, table and title of the view being shown, and the
                // paging buttons below read currentMapListSearchable.
                panelCurrent = panelName;
                currentMapListSearchable = mapListSearchable;
                currentPanelTitle = panelTitle;

                // paging
                Button tempButtonPrev = GameObject.Find ("buttonMapListPrevPage").GetComponent<Button> ();
                if (tempButtonPrev)
                {
                    // Previous is disabled on page 1 or below, so page 1 cannot step back to page
                    // 0.
                    if (pagesPageNumberToContinue <= 1) { tempButtonPrev.enabled = false; }
                    else { tempButtonPrev.enabled = true; }
                }

                Button tempButtonNext = GameObject.Find ("buttonMapListNextPage").GetComponent<Button> ();
                if (tempButtonNext && currentMapListSearchable != null)
                {
                    // Next is disabled once the page number reaches the count from
                    // mapListPagesCount. For example, page 3 of 3 has no Next.
                    if (pagesPageNumberToContinue >= mapListPagesCount (currentMapListSearchable)) { tempButtonNext.enabled = false; }
                    else { tempButtonNext.enabled = true; }
                }
                // paging

                RectTransform[] newLoadingButtons = Resources.FindObjectsOfTypeAll<RectTransform> ();
                // Resources.FindObjectsOfTypeAll also returns inactive objects, which
                // GameObject.Find would miss, so hidden loading indicators can be switched on
                // here.
                foreach (RectTransform loadingButton in newLoadingButtons) { if (loadingButton.tag == "loadingButton") { loadingButton.gameObject.SetActive (true); } }

                // A null or empty table triggers a refresh of global data and a wait instead of
                // building buttons.
                if (mapListSearchable == null || mapListSearchable.Length < 1)
                {
                    StartCoroutine(globalsUpdate());
                    StartCoroutine(fetchGlobalDirectories());
                    yield return new WaitForSeconds(2f);
                }
                else
                {
                    Transform[] mapListSearchHeaders = panelName.GetComponentsInChildren<Transform> ();
                    Text mapListSearchHeaderText = null;
                    // The header shows "Page: current/total" plus panelTitle, with "/1" when the
                    // count is zero. Page 2 of 5 with the default title gives "Page: 2/5 ".
                    foreach (Transform header in mapListSearchHeaders) { if (header.tag == "textMapListHeader") { mapListSearchHeaderText = header.GetComponentInChildren<Text>(); mapsNumber = mapListPagesCount (mapListSearchable); if (mapListPagesCount (mapListSearchable) > 0) { mapListSearchHeaderText.text = "Page: " + pagesPageNumberToContinue + "/" + (mapListPagesCount (mapListSearchable)) + panelTitle; } else { mapListSearchHeaderText.text = "Page: " + pagesPageNumberToContinue + "/1" + panelTitle; } } }

                    if (scrollBarWidth == 0) { scrollBarAdjustWidth (); }
                    Transform[] loadingBtnsTrans = panelName.GetComponentsInChildren<Transform> ();
                    Transform loadingBtnTran = null;
                    // Each matching child overwrites the variable, so the last "loadingButton"
                    // found under the panel is kept.
                    if (loadingBtnsTrans [0]) { foreach (Transform tempTran in loadingBtnsTrans) { if (tempTran.tag == "loadingButton") { loadingBtnTran = tempTran; } } }

                    if (mapListSearchable == null) { mapListPopulateLegacy (); }
                    else
                    {
                        Transform[] panelContentChangeables = panelName.GetComponentsInChildren<Transform> ();
                        Transform panelContentChangeable = null;
                        // Like the loading button above, the last child tagged "panelContent"
                        // becomes the parent of the new map buttons.
                        foreach (Transform panelContent_dynamic_temp in panelContentChangeables) { if (panelContent_dynamic_temp.tag == "panelContent") { panelContentChangeable = panelContent_dynamic_temp; } }

                        // jGlobal is a field and starts at pagesCurrentMapLoading, stopping at
                        // jGlobalMax or the row count, whichever is smaller. With offset 0,
                        // jGlobalMax 10 and 25 rows, rows 0 to 9 are built and
                        // pagesCurrentMapLoading ends at 10.
                        for (jGlobal = pagesCurrentMapLoading; jGlobal < jGlobalMax && jGlobal < mapListSearchable.Length / 2; jGlobal++)
                        {
                            counterWww_textu++;

                            string mapName = mapListSearchable [jGlobal, 0];

                            // Buttons are renamed to their map name further down, so a row whose
                            // button is already active in the scene is skipped without a download.
                            if (!GameObject.Find (mapName))
                            {

                                string url_image;
                                if (localURL == true) { url_image = "file://" + mapListSearchable [jGlobal, 1]; } else { url_image = URL_ovh + mapListSearchable [jGlobal, 0] + ".jpg"; }

                                var www = new WWW (url_image);
                                yield return www;

                                // After a failed first request, internetCheck runs and the same
                                // image is requested once from URL_cloudfront.
                                if (string.IsNullOrEmpty (www.error) == false)
                                {
                                    internetCheck ();
                                    url_image = URL_cloudfront + mapListSearchable [jGlobal, 0] + ".jpg";
                                    www.Dispose ();
                                    www = new WWW (url_image);
                                    yield return www;
                                }

                                // If the fallback also fails, no button is made, but the slot
                                // counter and page offset still advance.
                                if (string.IsNullOrEmpty (www.error) == false) { internetCheck (); www.Dispose (); }
                                else
                                {
                                    // newMapButton and newMap are fields, so they point at the
                                    // most recently built entry after the loop.
                                    newMapButton = Instantiate (mapButtonSample);
                                    newMap = newMapButton.GetComponent<mapButtonSample> ();

                                    newMapButton.tag = "mapLoading";

                                    Text newName = newMap.GetComponentInChildren<Text> ();
                                    mapName = mapListSearchable [jGlobal, 0];
                                    // The label shows the file name locally, the index, name and
                                    // title in debug mode, or else the padded title.
                                    if (localURL == true) { newName.text = mapListSearchable [jGlobal, 0]; } else if (mapDebuggingAyiklama == true) { newName.text = string.Empty + jGlobal + " " + mapName + "==>" + mapListSearchable [jGlobal, 1]; } else { newName.text = " " + mapListSearchable [jGlobal, 1] + " "; }
                                    newName.CalculateLayoutInputHorizontal ();
                                    // Labels wider than the screen are clamped to the screen width
                                    // and left-aligned.
                                    if (newName.preferredWidth > Screen.width) { newName.rectTransform.offsetMax = new Vector3 (Screen.width, 0, 0); newName.alignment = TextAnchor.MiddleLeft; }
                                    mapScreenshotDynamicGlobal = newMap.GetComponentsInChildren<Image> ();
                                    Debug.LogError ("====================>mapScreenshotDynamicGlobal.Lenght==>" + mapScreenshotDynamicGlobal.Length);
                                    // The 1x1 texture is a placeholder that LoadImageIntoTexture
                                    // resizes to the image. Keeping it in www_textu lets a later
                                    // deleteScreenshots call destroy it.
                                    www_textu[counterWww_textu] = new Texture2D(1, 1);
                                    www.LoadImageIntoTexture (www_textu [counterWww_textu]);
                                    www.Dispose ();

                                    if (www_textu [counterWww_textu] != null)
                                    {
                                        // Image index 3 relies on the prefab's child order placing
                                        // the screenshot image fourth. The sprite spans the whole
                                        // texture with a centred pivot.
                                        mapScreenshotDynamicGlobal [3].sprite = Sprite.Create (www_textu [counterWww_textu], new Rect (0, 0, www_textu [counterWww_textu].width, www_textu [counterWww_textu].height), new Vector2 (0.5F, 0.5F));
                                        // The counter gives each screenshot image a distinct name;
                                        // showSchematicDetails also advances it.
                                        mapScreenshotDynamicGlobal [3].name = "mlimg_" + counterMemoryLeakName;
                                        counterMemoryLeakName++;
                                        System.GC.Collect ();
                                    }

                                    // The entry is placed under the panelContent child found
                                    // above; if none was tagged, it gets no parent.
                                    newMap.transform.SetParent (panelContentChangeable);
                                    Button[] newButtons = newMap.GetComponentsInChildren<Button> ();
                                    if (newButtons.Length > 0)
                                    {
                                        // The first Button takes the map name, which is what the
                                        // GameObject.Find check above matches on later passes.
                                        Button newButton = newButtons [0];
                                        newButton.name = mapName;
                                        newButton.tag = "map";
                                        mapListAdjustWidth (newMapButton);
                                        // Locally, a click selects this screenshot for submission.
                                        // Remotely, the details button opens the schematic
                                        // details.
                                        if (localURL == true) { AddListenerScrenshotSelect (newButton, mapListSearchable [jGlobal, 1], mapScreenshotDynamicGlobal [3].sprite); }
                                        else
                                        {
                                            AddListener (newButton, mapName, mapScreenshotDynamicGlobal [3].sprite, mapListSearchable [jGlobal, 1]);
                                            // Remote map names must be integer strings, because
                                            // int.Parse throws on anything else. "0042" stores 42,
                                            // the point mapListPopulateLegacy continues from.
                                            mapListPopulateStart = int.Parse (mapName);
                                        }

                                        // Moving the loading indicator to the last sibling keeps
                                        // it below the newest entry.
                                        if (loadingBtnTran != null) { loadingBtnTran.SetAsLastSibling (); }
                                    }
                                }
                            }

                            // mapsNumber is set to the page count here, and mapListPopulateLegacy
                            // reads it as its highest map index.
                            mapsNumber = mapListPagesCount (mapListSearchable);
                            if (mapListPagesCount (mapListSearchable) > 0)
                            { mapListSearchHeaderText.text = "Page: " + pagesPageNumberToContinue + "/" + (mapListPagesCount (mapListSearchable)) + panelTitle; }
                            else { mapListSearchHeaderText.text = "Page: " + pagesPageNumberToContinue + "/1" + panelTitle; }

                            // Advancing in step with jGlobal makes the next call resume at the
                            // first row not yet handled.
                            pagesCurrentMapLoading++;
                        ;}
                    }

                    // Inactive objects are included again so every loading indicator is hidden.
                    RectTransform[] newLoadingButtons_02 = Resources.FindObjectsOfTypeAll<RectTransform> ();
                    foreach (RectTransform loadingButton_02 in newLoadingButtons_02) { if (loadingButton_02.tag == "loadingButton") { loadingButton_02.gameObject.SetActive (false); } }

                    // Clearing coroutineWorking ends the outer while loop after this pass.
                    pagedViewMapLoading = false;
                    coroutineWorking = false;

                }
            }
        }
    }

    /// <summary>
    /// Builds map buttons by probing numbered files on a fixed host, from mapListPopulateStart + 1
    /// up to mapsNumber. The isMapListPopulateFinished flag lets this run once.
    /// </summary>
    private IEnumerator mapListPopulateLegacy ()
    {
        // Yields one frame before touching the layout.
        yield return 0 ;
        if (scrollBarWidth == 0) { scrollBarAdjustWidth (); }

        // FindGameObjectsWithTag returns only active objects. The code indexes [0] after the loop
        // and on each built entry, so it expects at least one active loading button at this
        // moment.
        GameObject[] loadingBtns = GameObject.FindGameObjectsWithTag ("loadingButton");

        if (!isMapListPopulateFinished)
        {
            // Leftover "mapLoading" entries from earlier passes are destroyed before the new list
            // is built.
            foreach (GameObject mapLoadingTemp in GameObject.FindGameObjectsWithTag("mapLoading")) { Destroy (mapLoadingTemp); }

            mapListPopulateStart++;
            for (int i = mapListPopulateStart; i <= mapsNumber; i++)
            {
                string mapName;
                // Names are zero-padded to four digits: 7 gives "0007", 42 gives "0042", 1234
                // stays "1234".
                if (i < 10) { mapName = "000" + i; } else if (i < 100) { mapName = "00" + i; } else if (i < 1000) { mapName = "0" + i; } else { mapName = string.Empty + i; }

                string url_text = "http://talnelor.com/schematics/" + mapName + "_name.txt";
                WWW www_text = new WWW (url_text);
                yield return www_text;
                // A number without a title file is skipped before its image is requested.
                if (string.IsNullOrEmpty (www_text.error) == false) { www_text.Dispose (); continue; }
                string url_image = "http://talnelor.com/schematics/" + mapName + ".jpg";
                var www = new WWW (url_image);
                yield return www;
                // A missing screenshot also skips the number, after internetCheck.
                if (string.IsNullOrEmpty(www.error) == false) { Debug.Log("==>directory yok www.Dispose() & contiune, www.error==>" + www.error); internetCheck (); www.Dispose (); continue; }
                GameObject newMapButton = Instantiate (mapButtonSample);
                mapButtonSample newMap = newMapButton.GetComponent<mapButtonSample>();

                newMapButton.tag = "mapLoading";

                Text newName = newMap.GetComponentInChildren<Text> ();
                // The title text downloaded for this number becomes the label, padded with spaces
                // unless debug mode shows the name too.
                if (mapDebuggingAyiklama==true) { newName.text = "" + mapName + "==>" + www_text.text;  } else { newName.text = " " + www_text.text + " "; }
                newName.CalculateLayoutInputHorizontal ();
                if (newName.preferredWidth > Screen.width) { newName.rectTransform.offsetMax = new Vector3 (Screen.width, 0, 0); newName.alignment = TextAnchor.MiddleLeft; }
                Image[] mapScreenshotDynamicGlobalTemp = newMap.GetComponentsInChildren<Image>();
                Sprite mapScreenshotSpriteTemporary = new Sprite ();
                Texture2D mapScreenshotImageTemporary = new Texture2D(1, 1);
                www.LoadImageIntoTexture (mapScreenshotImageTemporary);
                // The screenshot sprite covers the full loaded texture and goes into the fourth
                // Image of the entry, as in mapListPopulate.
                if (mapScreenshotImageTemporary != null) { mapScreenshotSpriteTemporary = Sprite.Create (mapScreenshotImageTemporary, new Rect (0, 0, mapScreenshotImageTemporary.width, mapScreenshotImageTemporary.height), new Vector2 (0.5F, 0.5F));
                    mapScreenshotDynamicGlobalTemp [3].sprite = mapScreenshotSpriteTemporary; }
                newMap.transform.SetParent (panelContent.transform);
                Button[] newButtons = newMap.GetComponentsInChildren<Button> ();
                if (newButtons.Length > 0)
                {
                    Button newButton = newButtons [0];
                    newButton.name = mapName;
                    newButton.tag = "map";
                    mapListAdjustWidth (newMapButton);
                    AddListener (newButton, mapName, mapScreenshotSpriteTemporary, www_text.text);
                    // Recording the parsed number means a later call starts after the last map
                    // built.
                    mapListPopulateStart = int.Parse (mapName);
                    loadingBtns [0].SetActive (true);
                    loadingBtns [0].transform.SetAsLastSibling ();
                }
            }
            // Marked finished even when every number was skipped, so later calls do nothing.
            isMapListPopulateFinished = true;
            if (loadingBtns [0]) { loadingBtns [0].SetActive (false); }
        }
    }

    /// <summary>
    /// Only the second Button under mapButton is wired; with fewer than two, no listener is added.
    /// The lambda captures the arguments, so each entry opens its own details.
    /// </summary>
    public void AddListener (Button mapButton, string mapName, Sprite screenshot, string mapTitle)
    {

        Button[] buttonInstaller = mapButton.GetComponentsInChildren<Button> ();
        if (buttonInstaller.Length > 1) { buttonInstaller [1].onClick.AddListener (() => { showSchematicDetails (buttonInstaller [1], mapName, screenshot, mapTitle); }); }

    }

    public void showSchematicDetails (Button detailsButton, string mapName, Sprite screenshot, string mapTitle)
    {
        // The selection is recorded before the screenshot check, so a missing sprite still selects
        // the map.
        schematicsSelected = mapName;
        // The detail image is updated only when both the sprite and the
        // "schematicScreenshotDetail" object exist.
        if (screenshot) { GameObject selectedSchematicScreenshotDetail = GameObject.Find ("schematicScreenshotDetail"); if (selectedSchematicScreenshotDetail) {
                Image selectedSchematicScreenshotDetail2 = selectedSchematicScreenshotDetail.GetComponent<Image>();
                if (selectedSchematicScreenshotDetail2) {
                        selectedSchematicScreenshotDetail2.sprite = screenshot;
                }
            }
            schematicScreenshot = screenshot;
            counterMemoryLeakName++;
        }
        // The title is stored in every case, before the "mapSubmit" menu is shown.
        schematicTitle = mapTitle;
        menuShow ("mapSubmit");
    }

    public void AddListenerScrenshotSelect (Button screenshotButton, string pathScreenshot, Sprite screenshotTexture)
    {
        // The path and sprite are captured per button, so each local screenshot submits itself.
        screenshotButton.onClick.AddListener (() => { mapSubmitScreenshotSelect (pathScreenshot, screenshotTexture); });
    }

    public void mapSubmitScreenshotSelect (string pathScreenshot, Sprite screenshotTextu)
    {
        // Activating the dialog first matters if the preview object sits under it, because
        // GameObject.Find returns only active objects.
        mapSubmitDialog.SetActive (true);
        panelDetailsSchematicScreenshotPath = pathScreenshot;
        GameObject imageMapSubmitScreenshotPreview = GameObject.Find ("imageMapSubmitScreenshotPreview");
        Image imageMapSubmitScreenshotPreview2 = imageMapSubmitScreenshotPreview.GetComponentInChildren<Image> ();

        imageMapSubmitScreenshotPreview2.sprite = screenshotTextu;
        panelDetailsSchematicScreenshot = screenshotTextu;
        // The path and sprite are stored before directoryRead and mapSubmitIsHuman run.
        directoryRead();
        mapSubmitIsHuman();
    }

    private void mapDetailShow (string mapNameMapDetail, Sprite screenshotDetail, string mapTitleDetail)
    {
        Debug.Log ("================================================>in mapDetailShow, mapName==>" + mapNameMapDetail + ", this.name==>" + this.name);
        mapListCurrent.SetActive (false);
        mapDetail.SetActive (true);
        // Level 2 marks the detail view; mapInstallShow uses 3 for the install view.
        menuLevel = 2;

        // The interstitial counter grows once per detail view. With interstititalAdsPer at 3, the
        // ad can show on the fourth view if it has loaded, and the counter then resets to 0.
        interstitialAdsFrequency++;
        if (interstitial != null && interstitialAdsFrequency > interstititalAdsPer && interstitial.IsLoaded() == true)
        {
            Debug.Log("======================>SHOWING INTERSTITIAL AD==>if (interstitialAdsFrequency > interstititalAdsPer && interstitial.IsLoaded() ), interstitialAdsFrequency==>" + interstitialAdsFrequency + ", interstitial.IsLoaded()==>" + interstitial.IsLoaded());
            showAdmobInter();  interstitialAdsFrequency = 0;  interstitalAdIsRequested = false;
        }
        // A new interstitial is requested whenever none is marked as requested, including right
        // after one was shown.
        if (interstitalAdIsRequested == false) { Debug.Log ("==>in mapDetailShow, interstitialAdsFrequency > 3, interstitialAdsFrequency==>" + interstitialAdsFrequency); requestAdmobInter(); }

        // Leaving for the detail view clears the download flag and releases any earlier download
        // request.
        isMapDownloading = false;
        if (www_map != null) { www_map.Dispose (); }
        Debug.Log ("==>menuLevel==>" + menuLevel);
        Text panelDetailText = panelDetailContent.GetComponentInChildren<Text> ();
        if (mapDebuggingAyiklama == true) { panelDetailText.text = string.Empty + mapNameMapDetail + "==>" + mapTitleDetail; } else { panelDetailText.text = string.Empty + mapTitleDetail; }
        Image[] panelDetailScreenshot = panelDetailContent.GetComponentsInChildren<Image> ();
        if (screenshotDetail) {
            // As in the list entries, the fourth Image holds the screenshot.
            panelDetailScreenshot [3].sprite = screenshotDetail;
        }
        else {
            Debug.LogError ("newImage not found==>screenshots/" + mapNameMapDetail, this);
        }
        Button[] panelDetailButtons = panelDetailContent.GetComponentsInChildren<Button> ();
        // The second Button is the detail action. Its old listeners are removed so repeated views
        // do not stack handlers.
        Button detailButton = panelDetailButtons [1];
        detailButton.onClick.RemoveAllListeners ();
        AddListener2 (detailButton, mapNameMapDetail, screenshotDetail, mapTitleDetail);
    }

    private void AddListener2 (Button detailButton, string mapName, Sprite screenshot, string mapTitle)
    {
        // Only records mapName as the selected schematic.
        schematicsSelected = mapName;
    }

    private void mapInstallShow (string mapName, Sprite screenshot, string mapTitle)
    {
        showAdmobBanner ();

        // While a download is marked running, a second request returns after showing the banner,
        // so two downloads never start from here.
        if (isMapDownloading == true ) { Debug.Log( "===========================>inside mapInstallShow, isMapDownloading==>" + isMapDownloading + ", return ediyoruz!!!"); return; }
        Debug.Log ("==>in mapInstallShow, mapName==>" + mapName);
        mapInstall.SetActive (true);
        mapListCurrent.SetActive (false);
        mapDetail.SetActive (false);
        btnPlayOnMC = GameObject.Find ("Button mapInstallPlayMap");
        btnShareWithFriends = GameObject.Find ("Button mapInstallShare");
        // The Play and Share buttons stay hidden until the download finishes.
        if (btnPlayOnMC) { btnPlayOnMC.SetActive (false); }
        if (btnShareWithFriends) { btnShareWithFriends.SetActive (false); }
        menuLevel = 3;
        Debug.Log ("==>menuLevel==>" + menuLevel);
        Text mapInstallName = mapInstall.GetComponentInChildren<Text> ();
        if (mapDebuggingAyiklama == true) { mapInstallName.text = string.Empty + mapName + "==>" + mapTitle; } else { mapInstallName.text = string.Empty + mapTitle; }
        isMapDownloading = true;
        Debug.Log ("===========================>inside mapInstallIsDownloading, isMapDownloading==>" + isMapDownloading);
        // The map name, title and label are kept in fields alongside the coroutine handle.
        mapNameGlobal = mapName;
        mapTitleGlobal = mapTitle;
        mapInstallNameGlobal = mapInstallName;
        mapInstallingContinues = true;
        // mapInstallingContinues must be true before the coroutine starts, or its loop body never
        // runs.
        mapInstallCoroutine = StartCoroutine (mapInstallIsDownloading (mapName, mapTitle, mapInstallName));
    }

    private IEnumerator mapInstallIsDownloading (string mapName, string mapTitle, Text mapInstallNameDynamic)
    {
        Debug.Log ("======================================>inside mapInstallIsDownloading, mapName==>" + mapName);
        // Every message below uses the word "Schematics" in place of the passed title.
        mapTitle = "Schematics";
        // The body clears mapInstallingContinues at its end or on failure, so it runs once per
        // start.
        while (mapInstallingContinues == true)
        {
            var url_www_map = URL_ovh + mapName + ".schematic";
            www_map = new WWW (url_www_map);
            // Unity's object-to-bool check treats a null or destroyed button as false, so the
            // button is looked up again.
            if (btnPlayOnMC == false) { btnPlayOnMC = GameObject.Find ("Button mapInstallPlayMap"); }
            Text textBtnPlayOnMC = null;
            if (btnPlayOnMC) { btnPlayOnMC.SetActive (true); textBtnPlayOnMC = btnPlayOnMC.GetComponentInChildren<Text> (); }
            while (!www_map.isDone)
            {
                // Progress is shown as a whole percent each frame; a progress of 0.456 displays
                // 45%.
                mapInstallNameDynamic.text = mapTitle + " is being downloading (" + ((int) (www_map.progress * 100)).ToString () + "%)";
                if (textBtnPlayOnMC != null) { textBtnPlayOnMC.text = mapTitle + " is being downloading (" + ((int) (www_map.progress * 100)).ToString () + "%)"; }
                yield return null;
            }

            if (string.IsNullOrEmpty (www_map.error) == false) {

                // The fallback asks URL_cloudfront for "<name>/map.zip" rather than the .schematic
                // file.
                url_www_map = URL_cloudfront + mapName + "/map.zip";
                www_map.Dispose ();
                www_map = new WWW (url_www_map);

                if (btnPlayOnMC == false) { btnPlayOnMC = GameObject.Find ("Button mapInstallPlayMap"); }
                textBtnPlayOnMC = null;
                if (btnPlayOnMC) { btnPlayOnMC.SetActive (true); textBtnPlayOnMC = btnPlayOnMC.GetComponentInChildren<Text> (); }

                while (!www_map.isDone)
                {
                    mapInstallNameDynamic.text = mapTitle + " is being downloading ( " + ((int) (www_map.progress * 100)).ToString () + "% )";
                    if (textBtnPlayOnMC != null) { textBtnPlayOnMC.text = mapTitle + " is being downloading (" + ((int) (www_map.progress * 100)).ToString () + "%)"; }
                    yield return null;
                }

                // A second failure reports the error and clears both flags, so a new install can
                // be started.
                if (string.IsNullOrEmpty (www_map.error) == false) {
                    mapInstallNameDynamic.text = mapTitle + " could not be downloaded, please try again.";
                    isMapDownloading = false;
                    mapInstallingContinues = false;
                    yield break;
                }
            }

            mapInstallNameDynamic.text = mapTitle + " is being installed, please wait!";
            // The download flag is cleared once bytes are available, before they are written.
            isMapDownloading = false;
            Debug.Log ("===========================>inside mapInstallIsDownloading, isMapDownloading==>" + isMapDownloading);

            string directoryMaps = Application.persistentDataPath + "/maps/";
            Directory.CreateDirectory (directoryMaps);
            string fullPath = directoryMaps + "map.zip";
            // Any earlier map.zip is deleted and replaced, so only the latest download is kept.
            if (File.Exists(fullPath) == true) { File.Delete (fullPath); }
            File.WriteAllBytes (fullPath, www_map.bytes);

            string tempMessageInstalled = " has been installed, happy crafting.";
            if (mapDebuggingAyiklama == true) { mapInstallNameDynamic.text = " " + mapName + "==>" + mapTitle + tempMessageInstalled; } else { mapInstallNameDynamic.text = " " + mapTitle + tempMessageInstalled; }

            // Both buttons are shown only when both are found; otherwise they are looked up again
            // once.
            if (btnPlayOnMC && btnShareWithFriends)
            {
                btnPlayOnMC.SetActive (true);
                btnShareWithFriends.SetActive (true);
            }
            else
            {
                btnPlayOnMC = GameObject.Find ("Button mapInstallPlayMap");
                btnShareWithFriends = GameObject.Find ("Button mapInstallShare");
                if (btnPlayOnMC && btnShareWithFriends)
                {
                    btnPlayOnMC.SetActive (true);
                    btnShareWithFriends.SetActive (true);
                }
            }

            if (btnShareWithFriends)
            {
                Button shareBtn = btnShareWithFriends.GetComponentInChildren<Button> ();
                // Old listeners are removed so one click shares only once.
                shareBtn.onClick.RemoveAllListeners ();
                shareBtn.onClick.AddListener (() => { shareMapFromUnity (mapTitle); });
                Text shareBtnText = btnShareWithFriends.GetComponentInChildren<Text> ();
                shareBtnText.text = "Share " + mapTitle + " with your friends.";
            }

            string tempMessagePlayOnMC = "Play " + mapTitle + " on Minecraft."; if (btnPlayOnMC) { textBtnPlayOnMC = btnPlayOnMC.GetComponentInChildren<Text> (); textBtnPlayOnMC.text = tempMessagePlayOnMC; }

            // The unzip step runs after the file is written and the buttons are updated.
            mapUnzipNativeAnd (mapName);
            mapInstallingContinues = false;
        }
    }

    /// <summary>
    /// Draws a window with a confirmation label button and a Continue button. Either click calls
    /// messageSuccessResetFromUnity and clears messageSuccess and isMessageCameFromAndroid.
    /// </summary>
    private void messageSuccessModal (int windowID) {
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal("");
        // GetStyle returns the skin's own Label style, so these settings change every label drawn
        // with that skin.
        GUIStyle temporaryStyle = GUI.skin.GetStyle("Label");
        temporaryStyle.fontSize = 18;
        temporaryStyle.alignment = TextAnchor.UpperCenter;
        temporaryStyle.wordWrap = true;
        GUILayout.BeginHorizontal("");
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal("Box");
        // Integer division shrinks the shared labelStyle for the first button, and the later line
        // scales it back up: 18 becomes 12, then 18 again.
        labelStyle.fontSize = (labelStyle.fontSize / 3) * 2;
        if (GUILayout.Button("Map saved successfully.", labelStyle)) { messageSuccessResetFromUnity(); Debug.Log ("Skin saved to camera roll. button clicked!"); messageSuccess = false; isMessageCameFromAndroid = false; }
        GUILayout.EndHorizontal();
          GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal("");
          GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal("Box");
// Word wrap is turned off again on the shared Label style before Continue is drawn.
temporaryStyle.wordWrap =  false;
labelStyle.fontSize = (labelStyle.fontSize  / 2) * 3;
        // The Continue button has the same effect as the confirmation label button above.
        if(GUILayout.Button("   Continue   ", labelStyle)) { messageSuccessResetFromUnity(); Debug.Log ("Okay button clicked!"); messageSuccess = false; isMessageCameFromAndroid = false; }
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
    }
}
