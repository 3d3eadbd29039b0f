// The scene that the code looks up, built in code because no scene file is written: each object by
// the name, tag, components and nesting that the code uses, and each scene button wired to the
// menu method that it calls.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// Build fills the static menuScript before wiring any button. Start calls Build before its
	/// first frame, so the whole tree and every listener exist before menu's Awake and Start run.
	/// </summary>
	public static class Scene
	{
		/// <summary>
		/// Show reads this each time a button fires, not when the listener is added.
		/// </summary>
		static menu menuScript;

		public static menu Build(bool withShareSpike = false)
		{
			Engine.Reset();
			var menuObject = new GameObject("menu") { tag = "gameObjMenuCs" };
			// Set before any button is wired, because method-group listeners such as
			// menuScript.mapSubmitButtonSubmit bind to this instance when the delegate is made.
			menuScript = menuObject.AddComponent<menu>();
			// Both prefab fields are set before the first frame, so menu code that copies them
			// finds them filled; the search list, for example, is an Instantiate of mapListPreFab.
			menuScript.mapListPreFab = Engine.MakePrefab(MapList("mapListPreFab"));
			menuScript.mapButtonSample = Engine.MakePrefab(MapButton());
			new GameObject("soundButton").AddComponent<AudioSource>();
			new GameObject("buttonCanvasLogOnOff");
			new GameObject("canvasLogScrollView");

			// This is the scene's own map list, kept apart from the prefab copy above; MapList
			// gives both the same children.
			GameObject mapList = MapList("mapList");
			Button(mapList, "imageUpgrade", "Unlock the install position", () => Show("locationIAP"));
			Obj("mapDetailPanel");
			Obj("mapInstallPanel");

			GameObject install = Obj("panelInstallResultsSchematic");
			// FillingObject_1 is an Image with its percentage Text as a child; schematicInstalling
			// finds both by name and resets them to 0 and "0%".
			Text(Image(install, "FillingObject_1").gameObject, "FillingObject_1_text", "0%");
			Text(install, "textSchematicNameResult", string.Empty);
			Image(install, "imageSchematicInstallResult");
			Button(install, "buttonInstallResultBack", "Back to the maps", () => Show("mapList"));

			// Obj's second argument is the parent, so the details panel sits under its own canvas.
			GameObject details = Obj("panelDetailsSchematic", Canvas("canvasDetailsSchematic"));
			Text(details, "textSchematicName", string.Empty);
			Image(details, "schematicScreenshotDetail").tag = "schematicScreenshot";
			Text(details, "textSchematicDimensions", string.Empty);
			// This is the only Dropdown under the details panel, so a lookup of the first Dropdown
			// below it returns this one.
			Obj("dropdownWorlds", details).AddComponent<Dropdown>();
			Button(details, "buttonUnlockLocation", "Unlock the install position", () => Show("locationIAP"));
			// Makes inputFieldPosX, inputFieldPosZ and inputFieldPosY, the names that
			// worldLocationSetValues fills with the player position.
			foreach (string axis in new[] { "X", "Z", "Y" }) Input(details, "inputFieldPos" + axis);
			Button(details, "buttonInstall", "Install", () => Show("mapInstall"));
			Button(details, "buttonDetailsBack", "Back", () => Show("mapList"));
			Image(details, "imageMapSubmitScreenshotPreview");
			// Renamed so this field's text child can be found by a name of its own; every other
			// InputField's child is just "Text".
			Input(details, "inputFieldMapSubmitMapName").textComponent.name = "textMapSubmitMapNameInputText";
			Text(details, "textMapSubmitVerify", string.Empty);
			Input(details, "inputFieldMapSubmitVerify");
			// A method group here becomes a UnityAction bound to the menuScript set above, whereas
			// the Show-based listeners look menuScript up when clicked.
			Button(details, "buttonMapSubmit", "Submit", menuScript.mapSubmitButtonSubmit);

			Text(Obj("imageMapSubmitResultMessage"), "textImageMapSubmitResultMessage", string.Empty);
			Text(Obj("imageMapSubmitUploading"), "textButtonMapSubmitUploadingMessage", string.Empty);
			// Matches the cases that mapSubmitButtonSubmit rejects: a wrong or non-numeric answer,
			// or dropdown index 0.
			Text(Obj("imageMapSubmitError"), "textMapSubmitError", "Wrong answer, or no world chosen: please try again.");

			GameObject search = Obj("mapSearchDialogImage");
			Input(search, "inputFieldMapSearch");
			Button(search, "buttonMapSearch", "Search", menuScript.mapSearchButtonSearch);
			Text(search, "mapSearchMessages", string.Empty);

			GameObject main = Obj("menuMain");
			Button(main, "mainMenuButtonMapsFeatured", "Featured Maps", () => Show("mapsFeatured"));
			Button(main, "mainMenuButtonMapListAll", "Browse All Maps", menuScript.menuMainButtonMapListAll);
			Button(main, "mainMenuButtonSearch", "Search Maps", () => Show("mapSearch"));
			Button(main, "mainMenuButtonSubmit", "Submit Map", menuScript.mapSubmitScreenshotsBrowse);
			Button(main, "mainMenuButtonIAP", "Remove Ads & Limits", () => Show("mainMenuIAP"));
			Button(main, "mainMenuButtonRestore", "Restore Purchase", () => Show("restorePurchase"));
			// Each foreach iteration has its own item, so every lambda shows its own entry; for
			// example, mainMenuButton_rateApp calls Show("rateApp").
			foreach (string item in new[] { "rateApp", "shareApp", "moreApp", "helpVideo", "contactForm", "feedbackForm" })
				Button(main, "mainMenuButton_" + item, item, () => Show(item));

			GameObject limits = Obj("panelLimits");
			// An empty label still makes a Text child, and HandleRewardBasedVideoFailedToLoad
			// later writes its message there.
			Button(limits, "buttonPanelLimitsRewardVideo", string.Empty, menuScript.panelLimitsVideoReward);
			Button(limits, "buttonPanelLimitsIAP", string.Empty, menuScript.panelLimitsButtonIAP);
			Button(limits, "buttonPanelLimitsCancel", "Cancel", menuScript.panelLimitsButtonCancel);

			GameObject messages = Obj("panelMessages", Canvas("canvasMessages"));
			// A null listener leaves this button with no click action; it only carries its Text
			// child.
			Button(messages, "buttonMessagesMessage", string.Empty, null);
			Button(messages, "buttonMessagesContinue", "Continue", menuScript.messagesButtonContinue);

			GameObject cp = Obj("panelCp");
			Image(cp, "imageCp");
			Text(cp, "textCp", string.Empty);
			Button(cp, "buttonCpOpenAppUrl", "Open", menuScript.buttonCpOpenAppUrl);
			Button(cp, "buttonCpCancel", "Cancel", menuScript.buttonCpCancel);

			Text(Obj("panelInAppContact"), "textContactForm", string.Empty);
			Button(GameObject.Find("panelInAppContact"), "buttonContactClose", "Close", () => Show("menuMain"));
			Text(Obj("panelInAppFeedback"), "textFeedbackForm", "Tell us what you think");
			Button(GameObject.Find("panelInAppFeedback"), "buttonFeedbackClose", "Close", () => Show("menuMain"));

			GameObject dialog = Obj("panelDialogYesNo");
			Text(dialog, "textDialogYesNo", "Are you sure?");
			// Yes and No here both return to the previous screen through backToScreen.
			Button(dialog, "buttonDialogYes", "Yes", () => Show("backToScreen"));
			Button(dialog, "buttonDialogNo", "No", () => Show("backToScreen"));

			GameObject help = Obj("panelDialogHelpVideo");
			Text(help, "textimageDialogYesNoHeader", string.Empty);
			Text(help, "imageDialogYesNoTextContainer", string.Empty);
			Button(help, "buttonDialogYesNo_YES", "Yes", () => Show("backToScreen"));
			Button(help, "buttonDialogYesNo_NO", "No", () => Show("helpVideo"));

			GameObject location = Obj("panelDialogLocationIAP");
			Text(location, "textDialogLocationIAP", "Choose where the map is installed in your world.");
			Button(location, "buttonLocationIAPUnlock", "Unlock", () => Show("panelLimits"));
			Button(location, "buttonLocationIAPCancel", "Cancel", () => Show("backToScreen"));

			GameObject adblock = Obj("panelDialogAdblock");
			Text(adblock, "textDialogAdblock", "The ad could not be loaded. Please turn off your ad blocker.");
			Button(adblock, "buttonAdblockRetry", "Retry", menuScript.buttonAdblockRetry);
			Button(adblock, "buttonAdBlockCancel", "Cancel", menuScript.buttonAdBlockCancel);

			SkinModel();
			// The share spike object exists only when Main saw --share-spike.
			if (withShareSpike) new GameObject("spike_FB_ShareLink").AddComponent<spike_FB_ShareLink_2016_06_30>();
			return menuScript;
		}

		static void Show(string menuItem) { menuScript.menuShow(menuItem); }

		// A map list: header, page buttons, the content panel with its loading button, a scroll bar.
		static GameObject MapList(string name)
		{
			GameObject list = Canvas(name);
			Text(list, "textMapListHeader", string.Empty).tag = "textMapListHeader";
			// No listener yet: buttonsLambdaActions finds both page buttons by name and adds their
			// listeners at run time.
			Button(list, "buttonMapListPrevPage", "Previous page", null);
			Button(list, "buttonMapListNextPage", "Next page", null);
			Button(list, "buttonMapListMenu", "Menu", () => Show("menuMain"));
			GameObject panel = Obj("mapListPanel", list);
			// panelContent gets panelContent as both its name and its tag; its child loadingButton
			// is tagged loadingButton and carries loadingButtonRotate.
			GameObject loading = Image(Obj("panelContent", panel, "panelContent"), "loadingButton").gameObject;
			loading.tag = "loadingButton";
			loading.AddComponent<loadingButtonRotate>();
			// scrollBarAdjustWidth finds this object by the name Scrollbar Vertical and sets its
			// width.
			Image(panel, "Scrollbar Vertical");
			return list;
		}

		// A map's button: its title first, its screenshot the fourth image, its details button the
		// second button.
		static GameObject MapButton()
		{
			// GetComponentsInChildren lists the root first, then the children in order. Images
			// therefore run root, imageDownloads, imageLikes, mapScreenshot (fourth), and buttons
			// run root, buttonDetails (second).
			GameObject root = Obj("mapButtonSample");
			mapButtonSample sample = root.AddComponent<mapButtonSample>();
			root.AddComponent<Image>();
			sample.button = root.AddComponent<Button>();
			sample.mapName = Text(root, "textMapName", string.Empty);
			Image(root, "imageDownloads");
			Image(root, "imageLikes");
			sample.mapScreenshot = Image(root, "mapScreenshot");
			// This Image comes after mapScreenshot in child order, so it does not move the
			// screenshot out of fourth place.
			Button(root, "buttonDetails", "Details", null).gameObject.AddComponent<Image>();
			return root;
		}

		// Two skins, one object per part class under each, with the default cube mesh.
		static void SkinModel()
		{
			GameObject skins = Obj("skin_inapp");
			// list_skins on the parent keeps the touch start that the parts read, and its
			// skinDetailShow writes into textSkinDetail and imageSkinDetail below.
			skins.AddComponent<list_skins>();
			Text(skins, "textSkinDetail", string.Empty);
			Image(skins, "imageSkinDetail");
			// The classic skin's texture is 64x32 and the other is 64x64; the part types passed in
			// decide which part objects exist.
			Skin(skins, "skin_classic", 64, 32, typeof(uv_skin_head), typeof(uv_skin_hat), typeof(uv_skin_body), typeof(uv_skin_arm), typeof(uv_skin_arm_left), typeof(uv_skin_leg), typeof(uv_skin_leg_left));
			Skin(skins, "skin_64X64", 64, 64, typeof(uv_skin_head_64X64), typeof(uv_skin_hat_64X64), typeof(uv_skin_body_64X64), typeof(uv_skin_arm_left_64X64), typeof(uv_skin_arm_right_64X64),
				typeof(uv_skin_leg_left_64X64), typeof(uv_skin_leg_right_64X64), typeof(cube_jacket_64X64), typeof(cube_pant_left_64X64), typeof(cube_pant_right_64X64), typeof(cube_sleeve_left_64X64), typeof(cube_sleeve_right_64X64));
		}

		static void Skin(GameObject skins, string name, int width, int height, params Type[] parts)
		{
			// Each skin object is the parent of its parts, which is how skinDetailShow gets from a
			// tapped part to the skin's name.
			GameObject skin = Obj(name, skins);
			// One texture per skin is shared by all of its parts and named after the skin plus
			// .png.
			var texture = new Texture2D(width, height) { name = name + ".png" };
			foreach (Type part in parts)
			{
				// Part names drop the prefixes and the suffix: uv_skin_arm_left becomes arm_left,
				// cube_jacket_64X64 becomes jacket, and uv_skin_head_64X64 becomes head.
				GameObject partObject = Obj(part.Name.Replace("uv_skin_", string.Empty).Replace("cube_", string.Empty).Replace("_64X64", string.Empty), skin);
				partObject.AddComponent<MeshFilter>();
				// The texture goes on each part's material, and skinDetailShow reads it back from
				// there as the skin's picture.
				partObject.AddComponent<MeshRenderer>().material.mainTexture = texture;
				// The part component is added last, after MeshFilter and MeshRenderer, through
				// reflection because its type is only known at run time.
				typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(part).Invoke(partObject, null);
			}
		}

		static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
		{
			var g = new GameObject(name) { tag = tag };
			if (parent != null) g.transform.SetParent(parent.transform);
			return g;
		}
		static GameObject Canvas(string name)
		{
			GameObject g = Obj(name);
			g.AddComponent<Canvas>();
			return g;
		}
		static Text Text(GameObject parent, string name, string text)
		{
			Text t = Obj(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}
		static Image Image(GameObject parent, string name) { return Obj(name, parent).AddComponent<Image>(); }
		static Button Button(GameObject parent, string name, string label, UnityAction onClick)
		{
			Button b = Obj(name, parent).AddComponent<Button>();
			// Only a null label skips the Text child.
			if (label != null) Text(b.gameObject, "Text", label);
			if (onClick != null) b.onClick.AddListener(onClick);
			return b;
		}
		static InputField Input(GameObject parent, string name)
		{
			InputField field = Obj(name, parent).AddComponent<InputField>();
			field.textComponent = Text(field.gameObject, "Text", string.Empty);
			return field;
		}
	}
}
