using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using GoogleMobileAds.Api;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Facebook.Unity;

public partial class menu : MonoBehaviour, IStoreListener {
	// <KATMAN>
	// tests.cs
	bool isGameDirectory = false;
	bool isGameDirectoryAlone = false;
	private string[] mapDirectoriesDropDown = new string[] { string.Empty };
	public string globalPath = string.Empty;
	public string globalPathDirAlone = string.Empty;
	private string levelName30Char = string.Empty; // android bad spot

	// KATMAN
	// adblock.cs
	private bool isAdblock = false;
	private IEnumerator adBlockCoroutineReference; // IEnumerator
	private Coroutine adBlockCoroutineReferenceReturn; // IEnumerator
	private GameObject panelDialogAdblock;
	private bool cpMenuIsShowed = false;
	private GameObject newMapButton;
	private mapButtonSample newMap;

	// map backup
	private string backupSourceDirPath = string.Empty;

	// admob
	string admobIosInterID			= "ADMOB_IOS_INTERSTITIAL_ID";
    string admobAndInterID			= "ADMOB_ANDROID_INTERSTITIAL_ID";
    string admobIosBannerID			= "ADMOB_IOS_BANNER_ID";
    string admobAndBannerID			= "ADMOB_ANDROID_BANNER_ID";
    string admobIosRewardID			= "ADMOB_IOS_REWARDED_ID";
    string admobAndRewardID			= "ADMOB_ANDROID_REWARDED_ID";

    // boolean
	bool isMapListFirst = true;

    // case
    string backToScreen = string.Empty;
    string panelMessagesHideOtherPanel = string.Empty;
    string IAPReturnMenu = "menuMain";

    // cp
    private bool coroutineWorking = true;

    // dd
    float buttonClickSoundLevel = 0.1f;

    // help video
    bool isNoMapHelpVideoShowed = false;
    bool isNoMapHelpVideoShowedAraMessage = false;

    // level
	public int menuLevel = 0;

    // limits
    int pagesMapsPerPage		= 10;
    int pagesCurrentPage		= 1;
    int pagesPageNumberToContinue = 1; // paged view with continue loading

    // map
    string currentLevelName = string.Empty; // for adding unity dropdown
    string newLevelName = string.Empty;

    // map backup
    public string backupDirectoryName = string.Empty;
	public string backupDirectoryPath = string.Empty;

	// map schematic
	string schematicsSelected = string.Empty;
	string schematicTitle = string.Empty;

    // mapCanvas
	public static Texture2D image;

    // mapMoreInstall
    string textContactForm = "Contact Form";
    private MobileNativeDialog dialogSchematicInstallCancelation;
		MobileNativeDialog dialogSchematicMapNotSelected;
    private bool isSchematicInstallationCanceled = false;
    private IEnumerator shematicsLoadReference; // IEnumerator
	private Coroutine shematicsLoadReferenceReturn; // IEnumerator
    private int widthLocation = 0;
    private int lengthLocation = 0;
    private int heightLocation = 0;

    // mapMoreInstaller
    public static GameObject gameObjMenuCs;
    int inputPosX = 0;
    int inputPosZ = 0;
    int inputPosY = 0;

    // mapShareWithFriends
    public int counterMemoryLeakName = 0;

    // mapSubmit
    string mapSubmitURL = "http://maps-upload.example/autoposts.php";
    string[] stringSeparator = new string[] {",,,,,"};

    private static IStoreController m_StoreController;      // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing
                                                                // subsystems.

    // Purchase case
    public bool isLocationIAPurchased = false;

    // panelMapInstallResult
    Text schematicNameResult;
    Image schematicInstallResultImage;

    public float percentage2 = 0;
    GameObject imageMapSubmitHeader;
    GameObject imageMapSubmitRow_01;
    GameObject imageMapSubmitRow_02;
    GameObject imageMapSubmitRow_03;
    public GameObject FillingObject_1;
    public GameObject FillingObject_1_text;
    GameObject imageMapSubmitRow_04;
    GameObject imageMapSubmitRow_05;
    GameObject imageMapSubmitRow_06;

    public Image[] mapScreenshotDynamicGlobal;

    byte[] schematicNbt;
    Sprite schematicScreenshot;
    Sprite imageSchematicResultScreenshot;

    public GameObject canvasLogScrollView; // modal new
    public GameObject canvasLogText; // modal new
    public GameObject panelLogAlpha; // modal new
    public bool canvasLogScrollViewIsActive = false; // not needed, simplifies for now

    GameObject panelDialogYesNo;
	GameObject panelDialogHelpVideo;
	GameObject panelDialogLocationIAP;
	GameObject panelInAppContact;
	GameObject panelInAppFeedback;
	public static GameObject panelCp;

    // previous singleton
    public static menu menuInstance; // singleton reference to this class

    // current in app purchase system
	bool purchasedd = false;

    // response case
    Coroutine mapInstallCoroutine = null;
    private bool mapInstallingContinues = false;


    // Schematic click case: set this to false in backtomapdetail
    // if it's true then back button on ios is clicked, we're not checking
    // internet connectivity
    bool buttonBackMapDetailDenGeliyor = false;

	GameObject panelLimitsButtonIAPObject;
    Text panelLimitsButtonIAPText;
    Button panelLimitsButtonIAPButton;

    // search keyword
    string keywordGlobal;

    // start from main menu
    GameObject menuMain;

    // stateless body parts!
    public GameObject mapListPreFab; // above
    public GameObject mapList; // above
    public GameObject mapDetail; // above
    public GameObject mapInstall; // above
    public GameObject mapInstallOld; // above
    public GameObject mapButtonSample; // above
    public static AudioSource buttonClickSound;
    public Transform panelDetailContent; // belongs panelDetail

// stateless footer
    GameObject mapListScreenshot;
    GameObject mapListSearch;

    int jGlobal = 0;
    int jGlobalMax;
    bool pagedViewMapLoading = false;

    // The application is designed in such a way that all openings are in
    // one canvas form. Another canvas can come up if current one is closed
    GameObject panelCurrent;

    string[,] currentMapListSearchable;
    string currentPanelTitle;

    // current map directory number
    int pagesCurrentMapLoading = 0;

    // messages
    GameObject panelMessages;

    // REWARD //
    // set it to false when initializing: if it's false, on1remotecommand don't process
    // if it's ios then, we don't wait for reward just call unityall
    bool rewardVideoWatched = false;
    string rewardVideoWatchedMapName;
    Sprite rewardVideoWatchedScreenshot;
    string rewardVideoWatchedMapTitle;
    public string zoneId;
    //REWARD ENDS //

    // Limits
    GameObject panelLimits; // ana bölüm
	int mapInstallDate = 0;

    // featured maps
    Button buttonIAP;
	GameObject mapListFeatured;
    string[] mapsFeaturedListIlkAyrim;
	string[,] mapsFeaturedTwoDimensional;

    // screenshot results
	string[,] screenshotsResults;

    // submit screenshot
    GameObject imageMapSubmitResultMessage;
    GameObject imageMapSubmitUploading;

    int isHumanCheck_01 = 0;
    int isHumanCheck_02 = 0;
    int isHumanCheckOperand = 0;
    int isHumanCheckResult = 0;

    GameObject imageMapSubmitErrorDialog;

    // map submit screenshots
    bool submitMapScreenshotScreen = false;
    string panelDetailsSchematicScreenshotPath;
    Sprite panelDetailsSchematicScreenshot;
	public GameObject mapSubmitDialog; // open method after in submitmapscr
    System.IO.DirectoryInfo[] mapSubmitDirInfo;

    // current menu: create mapListHeader and footer
    public GameObject mapListCurrent;

    // search
    GameObject mapSearchDialogImage;
    GameObject mapSearchMessages;
    GameObject panelContent;
	string[,] searchResults;

	// search servers
	string URL_ovh; // it is config directory
	string URL_cloudfront;

    // folders
	string[] directoriesListIlkAyrim;
	string[,] directoriesListSearchable;
	string[] tempExplodeDirectoryPlusMapTitle;

	// scroll bar
    GameObject[] loadingBtns;
    GameObject scrollBarObj;
    RectTransform scrollBarRectTransform;
    float scrollBarWidthRatio = 0.05f;
    int scrollBarWidth = 0;
	int screenWidthOld;

    bool interstitalAdIsRequested = false;
    bool rewardedAdIsRequested = false;

    // season mods
    private IEnumerator mapListPopulateReference; // IEnumerator
    private Coroutine mapListPopulateReferenceReturn; // IEnumerator

    // ----====---- others

    // * this is used to write to MAP-INFO.txt of IOS only
    public string mapNameGlobal;

    public string mapTitleGlobal;
    public Text mapInstallNameGlobal;

    bool mapDebuggingAyiklama = false;

    // game window buttons
    GameObject btnPlayOnMC;
    GameObject btnShareWithFriends;

    // check for erh... internet connectivity
    int widthLast;

    DeviceOrientation orientLast;
    float timerInternetConnectionCheck;
    bool internetIsOkay = false;

    // maps and images download
    public WWW www_map;
    public Texture2D[] www_textu;
    public bool isMapDownloading = false;
    public BannerView bannerView;

    public int mapListPopulateStart = 0; // to start map load from given number on mapListPopulate;

    // abVpn message control
    bool messageSuccess = false;
    bool messageError = false;
	public bool isMessageCameFromAndroid = false;

    // hasMapListPopulateFinished
    private bool isMapListPopulateFinished = false;

    float timer;
   
    // interstitial controls
    int appPurchased = 0;
    InterstitialAd interstitial; // admob interstitial object to make reference
    RewardBasedVideoAd rewardBasedVideo; // static admob
    int interstitialAdsFrequency = 0; // admob ads frequency
    int interstititalAdsPer = 0; // admob interAds counter, reset it to 0 when showad

    // old-constants
    public static bool mapsShowAll = false; // global variable to control showing submitted maps only
    public Vector2 scrollPosition;
	private static float labelWidth;

    static int width75;
    static int height90;

    Texture2D buttonTextu;
    double rowSpace; // Rect system works with floats only!
	
	public int width, height, fontHeight, fontWidth;
    private Matrix4x4 guiMatrix;
    private Vector3 scale3;


	public GUIStyle labelStyle;    
	public Rect labelPosition;
	public Rect buttonMapsFeaturedPosition;
    public Rect buttonStartPosition;
    public Rect buttonSearchMapsPosition;
	public Rect buttonUnlockPosition;
	public Rect buttonRatePosition;
	public Rect buttonSharePosition;
	public Rect buttonMorePosition;
    public Rect buttonRestorePosition;
    public Rect buttonHelpVideoPosition;

    // static gui
    public bool GUIFirst = true;
    float nativeWidth = 480.0f;
    float nativeHeight = 960.0f;
    int rowNumber = 6;
    double rowStart = 0.125;
    double buttonPercent = 0.65;
    int buttonsSpace = 15;

    string labelText = "  Maps for Minecraft PE  ";
    string buttonMapsFeatured = "Featured Maps";
    string buttonPurchaseText = "Remove Ads & Limits";
    public string buttonStartText = "Browse All Maps";
    string buttonSearchMaps = "Search Maps";
    string buttonSubmitMap = "Submit Map";
    string buttonRateText = "Rate App";
    string buttonShareText = "Share App";
    string buttonMoreText = "More App";
    string buttonRestoreText = "Restore Purchase";
    string buttonHelpVideoText = "Help Video";
    string textToDisplay = "Great app!";
    Color textCol = new Color32(135, 171, 228, 255);
    Color textColHover = new Color32(98, 124, 165, 255);

    string firstMapText = "This is the first map. Here is another map, maps are better than skins in app world, Lorem ipsum dolor sit amet, ei usu agam aliquip, ut antiopam forensibus vim. Nam ut postea option, nam no adhuc omnes. Sea ad meis disputando dissentiet, pri ornatus graecis salutandi eu, sed ad soluta alterum recusabo. Ad cetero dolores volutpat quo, ex eam odio debitis reformidans, duo no falli postulant mediocritatem. Eam ea liber vivendo adipisci, ea exerci numquam pro.";

	string longString = "This is a long-ish string";

    const string TWEET_LANGUAGE = "en"; // tetten share

    float mapListHeaderTextSpace = 1.25f; // top white space before letters
    int mapListHeaderTextHeight = 48; // letters size: 36 was working fine too!
    float mapListHeaderTextHeightRatio = 0.05f; // letters size: 48 not bad!
    float widthScreenShots = 0.9f; // width of screenshot current width 0.9 width of the screen
    float widthScrollUI = 0.95f;
    float heightScrollUI = 0.9f;

    // menu update: previously at the top of the screen, moved to the bottom
    float marginButtonScreenShotsHeight = 1.02f; // margin compared to screenshots height

    void Awake() {
        // The static reference is set in Awake so other scripts can reach this menu from their own
        // Start, which Unity runs after every Awake.
        menuInstance = this;
    }
    void Start () {
		if (Application.isEditor) {
            globalPath = Application.persistentDataPath + "/games/com.mojang/minecraftWorlds/";
			globalPathDirAlone = Application.persistentDataPath + "/";
		} else{
            globalPath = "/mnt/sdcard/games/com.mojang/minecraftWorlds/";
			globalPathDirAlone = "THERE iS NO NEED iN ANDROiD!!!";
		}

        // One texture slot per map on a page; the array length is tied to pagesMapsPerPage at
        // start, so changing the page size later needs this array to be reallocated.
        www_textu = new Texture2D[pagesMapsPerPage];

		// REWARD
		rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // init and check
        iapCheckPlayerPrefs();

        // The store controller is static, so a second menu instance or a scene reload reuses the
        // existing purchasing setup instead of initializing Unity IAP again.
        if (m_StoreController == null) {
            InitializePurchasing();
        }

        // look for "gameObjMenuCs" if founded then assign the object to itself (singleton thing!)
        gameObjMenuCs = GameObject.FindGameObjectWithTag("gameObjMenuCs"); // tag availability check

        // get audio source component of the button click sound and set its volume
        buttonClickSound = GameObject.Find("soundButton").GetComponent<AudioSource>();
        buttonClickSound.volume = buttonClickSoundLevel;

		// GameObject.Find only returns active objects, so each panel is looked up before it is
		// deactivated; searching for it again afterwards returns null.
		GameObject.Find ("buttonCanvasLogOnOff").SetActive(false);
		GameObject.Find ("canvasLogScrollView").SetActive(false);

        // these screens should be closed at the beginning and open based on demand
        panelDialogYesNo = GameObject.Find("panelDialogYesNo");
		panelDialogHelpVideo = GameObject.Find("panelDialogHelpVideo");
		panelDialogLocationIAP = GameObject.Find ("panelDialogLocationIAP");
		panelInAppContact = GameObject.Find ("panelInAppContact");
		panelInAppFeedback = GameObject.Find ("panelInAppFeedback");
		panelInAppContact.SetActive(false);
		panelInAppFeedback.SetActive(false);
		panelDialogYesNo.SetActive(false);
		panelDialogHelpVideo.SetActive(false);
		panelDialogLocationIAP.SetActive(false);

        // production versions: find these objects become important on unityall
        mapList = GameObject.Find("mapListPanel");
        mapDetail = GameObject.Find("mapDetailPanel");
        mapInstallOld = GameObject.Find("mapInstallPanel"); //old method
        mapInstall = GameObject.Find("panelInstallResultsSchematic");
        panelDetailContent = GameObject.Find("mapDetailPanel").transform;
        panelCp = GameObject.Find("panelCp");
		// panelCp is static and is kept only through this reference once hidden, because Find can
		// no longer locate it.
		panelCp.SetActive(false);

		panelDialogAdblock = GameObject.Find("panelDialogAdblock");
		// The adblock dialog is optional in the scene; without this guard a missing object would
		// throw here and stop the rest of Start.
		if(panelDialogAdblock)
			panelDialogAdblock.SetActive(false);

        // test parts
		gameObject.AddComponent<tests>();
        tests.tddTests(); // test driven development, tests.cs
		gameObject.AddComponent<cp>();
		cp.tddCp(); // test driven development, cp.cs
        gameObject.AddComponent<socialFb>();

        testsFirstTimeOperations(); // persistent storage folders: Configs and Schematics

        menuMain = GameObject.Find("menuMain");
        // menuMain may be absent from the scene, so it is hidden only when found.
        if (menuMain != null) {
            menuMain.SetActive(false);
        }

        // limit case
        jGlobalMax = pagesMapsPerPage;

        // message below is important, do not delete
        panelMessages = GameObject.Find("panelMessages");
        // Like the other panels, panelMessages must be active in the scene when Start runs,
        // otherwise Find returns null and SetActive throws.
        panelMessages.SetActive(false);

        // days count calculation for game purchase limit
        int yearTemp = System.DateTime.Now.Year;
        int monthTemp = System.DateTime.Now.Month;
        int dayTemp = System.DateTime.Now.Day;
        // Packs the local date into one integer as yyyymmdd, e.g. 2024, month 3, day 7 gives
        // 20240000 + 300 + 7 = 20240307. Two such values compare in date order, but subtracting
        // them does not give a day count across a month or year boundary.
        mapInstallDate = (yearTemp * 10000) + (monthTemp * 100) + dayTemp;

        // get limit panel for later usage
        panelLimits = GameObject.Find("panelLimits");
        panelLimits.SetActive(false);

        // imageMapSubmitResultMessage
        imageMapSubmitResultMessage = GameObject.Find("imageMapSubmitResultMessage");
        imageMapSubmitResultMessage.SetActive(false);

        imageMapSubmitUploading = GameObject.Find("imageMapSubmitUploading");
        imageMapSubmitUploading.SetActive(false);

        imageMapSubmitErrorDialog = GameObject.Find("imageMapSubmitError");
        imageMapSubmitErrorDialog.SetActive(false);

        // to open details schematic page with screenshots
        mapSubmitDialog = GameObject.Find("panelDetailsSchematic");

        // mapCanvas search related
        mapSearchDialogImage = GameObject.Find("mapSearchDialogImage");
        mapSearchMessages = GameObject.Find("mapSearchMessages");

        mapSearchDialogImage.SetActive(false);
        mapSearchMessages.SetActive(false);

        // current one
        panelContent = GameObject.Find("mapList");

        // get detail menu variable and set as mapListCurrent as default
		// be sure to get them after related panel activation
        mapDetail = GameObject.Find("mapDetailPanel");

        // current menu assistance objects: these values are
		// changed in ontransitionstarted function
		mapListCurrent = panelContent;

        // server related url
        URL_ovh = URL_ovh_prod;
        URL_cloudfront = URL_cloudfront_prod;

		// The header text height scales with the screen, for example 0.05 of a 1920 pixel screen
		// gives 96 pixels.
		mapListHeaderTextHeight = (int)(Screen.height * mapListHeaderTextHeightRatio);

        screenWidthOld = Screen.width;
        // Falls back to an object named "panelContent" when no object named "mapList" is active.
        if (panelContent == null) { // NOW main list
            panelContent = GameObject.Find("panelContent");
            mapListCurrent = panelContent;
        }

        // Internet connection check for first game window(main menu window)
        timerInternetConnectionCheck = Time.time;

        StartCoroutine(globalsUpdate());

		// The detail and install panels are hidden only after every Find above has run, because
		// once hidden they can no longer be located by name.
		mapDetail.SetActive(false); // switch to this after all panels are done

        mapInstall.SetActive(false);

        // stack list view
        if (mapSearchDialogImage == null) { // NOW hide: included in mapSearchDialogImage
            mapSearchDialogImage = GameObject.Find("mapSearchDialogImage");
        }
        mapSearchDialogImage.SetActive(false);

		// iap features check
		appPurchased = playerPrefKafaYedirtenAyniYerdenCagiran(2);
		// This assignment overwrites the value just read from PlayerPrefs, so the purchased check
		// below never runs its branch and the main menu buttons stay as they are.
		appPurchased = 0;
		if (appPurchased > 0){
			menuMainPurchasedRemoveButtons ();
		}

		if(tests.testsLoaded){
		}

		internetCheck();
        // The full map list is shown first, and the interstitial request is made after it, so the
        // ad loads in the background while the list builds.
        menuMainButtonMapListAll(); // show all maps and size items accordingly
        requestAdmobInter ();
    }

    void internetCheck(){
        // The flag is always set to true here, so the no-internet modal in OnGUI is never shown.
        internetIsOkay = true; // forced
    }

	// beta version test only
	IEnumerator globalsUpdate() {
		// Runs for the lifetime of the object and only records Time.time every two seconds.
		while (true) {
			timer = Time.time;
			yield return new WaitForSeconds (2);
        }
    }

    void Update () {
		// The purchase flag is consumed on the main thread, so the PlayerPrefs update happens once
		// and the flag is cleared in the same frame.
		if (purchasedd) {
			playerPrefKafaYedirtenAyniYerdenCagiran(1);
			purchasedd = false;
		}

        if (Input.GetKeyDown(KeyCode.Space)) {
            GameObject go = GameObject.Find ("mapList");
            RectTransform rt = go.GetComponent<RectTransform>();
            Debug.Log("==>before setting, width: " + rt.rect.width + ", height: " 
            + rt.rect.height);
            rt.sizeDelta = new Vector2 (Screen.width, Screen.height);
            Debug.Log("==>after setting, width: " + rt.rect.width + ", height: " 
            + rt.rect.height);
            }

		// The width is compared every frame, so a rotation or resize re-sizes the header, the
		// scroll bar and every object tagged "map" once per change.
		if(screenWidthOld != Screen.width){
			mapListHeaderTextHeight = (int)(Screen.height * mapListHeaderTextHeightRatio);

			// A scrollBarWidth of zero means the scroll bar has not been built yet, so there is
			// nothing to adjust.
			if(scrollBarWidth != 0)
                scrollBarAdjustWidth();

            screenWidthOld = Screen.width;

			GameObject[] maps = GameObject.FindGameObjectsWithTag("map");
			foreach(GameObject map in maps){
				mapListAdjustWidth(map);
			}
        }

        // While on menu level 3 the Android result is polled every frame until
        // isMessageCameFromAndroid becomes true.
        if (menuLevel == 3 && !isMessageCameFromAndroid) {
                messageCheckAndroid();
            }

    }

    void OnGUI() {
        // check for connection because from time to time Internet goes awol, uses Get
        if (!internetIsOkay) {
            // The main menu is hidden while the connection modal is up so that its buttons cannot
            // be pressed underneath it.
            if (menuMain) {
                menuMain.SetActive(false);
            }

            GUI.ModalWindow(0, new Rect((Screen.width * 0.05f), (Screen.height * 0.3f),
                        (Screen.width * 0.9f), (Screen.height * 0.4f)), messageNoInternet, string.Empty, string.Empty);
            
            // refresh in case
            internetCheck();
            return;
        }

        if (messageSuccess) {
            GUI.ModalWindow(0, new Rect((Screen.width * 0.05f), (Screen.height * 0.3f),
                        (Screen.width * 0.9f), (Screen.height * 0.4f)), messageSuccessModal, string.Empty, string.Empty);

        }

        if (messageError) {
            GUI.ModalWindow(0, new Rect(0, (Screen.height * 0.3f),
                        Screen.width, (Screen.height * 0.4f)), messageErrorModal, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Restoring marks the purchase in PlayerPrefs and saves it at once, so the purchase survives
    /// if the app is killed before the next automatic save.
    /// </summary>
    void onTransactionsRestored(bool success) {
        playerPrefKafaYedirtenAyniYerdenCagiran(1);
        PlayerPrefs.Save();
        menuMainPurchasedRemoveButtons();
        showAdmobBanner();
    }

    // adjust screen and text based on original case: this returns guiMatrix
    Matrix4x4 getGUIMatrix()
    {
        return (guiMatrix);
    }

// ------------------======**** ADMOB AD FUNCTIONS

    void showAdmobBanner(){
        if (bannerView == null) {
            requestAdmobBanner();
        } else {
            bannerView.Show();
        }
    }
    void requestAdmobBanner(){
        bannerView = new BannerView(admobAndBannerID, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    void showAdmobInter(){
        // No interstitial is shown after a purchase or before one has finished loading; after it
        // is shown, the requested flag is cleared so a new request can be made.
        if(appPurchased < 1 && interstitial != null && interstitial.IsLoaded()){
            interstitial.Show();
            Debug.Log("================================>admob interstitial ad showed!");
            interstitalAdIsRequested = false;
        }
    }

    void requestAdmobInter(){
        string admob_env = "prod";
        interstitalAdIsRequested = true;
        string interstitalID = admobAndInterID;
        // Only the Android interstitial ID is used, and both branches build the same empty
        // request, so the environment string does not change what is loaded.
        interstitial = new InterstitialAd(interstitalID);
        AdRequest request1;
        if (admob_env == "test")
        {
            request1 = new AdRequest.Builder().Build();
        }
        else
        {
            request1 = new AdRequest.Builder().Build();
        }
        interstitial.LoadAd(request1);
    }

    // A video not loaded yet is requested, and shown once it has loaded.
    void showAdmobRewarded(){
        if (rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
        } else {
            requestAdmobRewarded();
        }
    }

    void requestAdmobRewarded()
    {
        rewardedAdIsRequested = true;
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), admobAndRewardID);
    }

    // map zip directory or file
    public void mapSubmitZipDirectory(String directoryPath){
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The Android activity writes map.zip into persistentDataPath, replacing any earlier zip
        // at that path.
        jo.Call("zipDirectory", Application.persistentDataPath + "/map.zip", directoryPath);
    }

    // POST METHODS START

	// copies file FROM resource folder to overall harddisk
    // LOCAL/NATIVE POST METHOD
    public void mapUnzipNativeAnd(string mapName){
        Debug.Log("==>inside mapUnzipNativeAnd ...");

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // zero the result
        isMessageCameFromAndroid = false;
        int intTemp =  jo.Get<int>("messageSuccess");
        Debug.Log("==>before, 1, intTemp==>" + intTemp);
        // The Java-side success field is reset before copyAssets, so a value read afterwards can
        // only come from this copy. The logged reads before and after only trace that change.
        messageSuccessResetFromUnity();

        intTemp = jo.Get<int>("messageSuccess");
        Debug.Log("==>after, 2, intTemp==>" + intTemp);

        //last step, call copy again
        jo.Call("copyAssets", mapName);

        intTemp = jo.Get<int>("messageSuccess");
        Debug.Log("==>after, 3, intTemp==>" + intTemp);
    }

    // PRODUCTION POST METHODS END
    
    public void messageSuccessResetFromUnity(){
        Debug.Log("==>inside messageSuccessResetFromUnity ...");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("messageSuccessReset");
    }

    // message
    public void messageCheckAndroid(){
    }
    // POST METHODS END

    string[,] mapListPopulateReferenceReturnFunction(string mapListPopulateReferenceName){
        // Unknown names fall back to the full directory list, so a mistyped key still returns a
        // list instead of null.
        switch(mapListPopulateReferenceName){
            case "mapsAll":
                return directoriesListSearchable;
            case "mapsFeatured":
                return mapsFeaturedTwoDimensional;
            case "mapListScreenshot":
				return screenshotsResults;
			case "searchResults":
                return searchResults;
            default:
                return directoriesListSearchable;
        }
    }

}
