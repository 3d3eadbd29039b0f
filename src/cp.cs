/*
 * Downloads a cross-promotion image and then a text holding an app address, through a coroutine
 * started on the instance that Awake saves, so cpLoad needs a cp that has already woken. On
 * success it sets appUrl and cpIsShowed, which tddCp clears. When cpShow is true, it also opens
 * panelCp with the image and the address.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Cross-promotion: another app's image and address, downloaded and shown once on panelCp.
/// </summary>
public class cp : MonoBehaviour {

	public static string appUrl = string.Empty;
	public static bool cpIsShowed = false;
	public static bool noCp_02 = false;

	static cp cpInstance;

	void Awake() {
		cpInstance = this;
	}

	public static void tddCp() {
		cpIsShowed = false;
		appUrl = string.Empty;
		Debug.Log("==>cp.tddCp, noCp_02==>" + noCp_02);
	}

	public static void cpLoad(bool cpShow, string cpImageUrl, string cpTextUrl) {
		cpInstance.StartCoroutine(cpLoading(cpShow, cpImageUrl, cpTextUrl));
	}

	// Without both the image and the text, no panel is shown.
	static IEnumerator cpLoading(bool cpShow, string cpImageUrl, string cpTextUrl) {
		WWW cpImage = new WWW(cpImageUrl);
		yield return cpImage;
		WWW cpText = new WWW(cpTextUrl);
		yield return cpText;
		// An error in either download ends the routine before appUrl or cpIsShowed change.
		if (!string.IsNullOrEmpty(cpImage.error) || !string.IsNullOrEmpty(cpText.error)) {
			Debug.Log("==>cp.cpLoading, image error==>" + cpImage.error + ", text error==>" + cpText.error);
			yield break;
		}
		appUrl = cpText.text;
		cpIsShowed = true;
		if (cpShow) {
			menu.menuInstance.menuShow("cpShow");
			Texture2D cpTexture = cpImage.texture;
			menu.panelCp.GetComponentInChildren<Image>().sprite = Sprite.Create(cpTexture, new Rect(0, 0, cpTexture.width, cpTexture.height), new Vector2(0.5f, 0.5f));
			menu.panelCp.GetComponentInChildren<Text>().text = appUrl;
		}
	}
}
