using System;
using UnityEngine;
using Facebook.Unity;

// The namespace that spike_FB_ShareLink names for this class's calls.
namespace XB_MCMAPS { }

/// <summary>
/// Facebook sharing, added to the menu object at start. shareLink shares a link through the
/// Facebook SDK and logs the result.
/// </summary>
public class socialFb : MonoBehaviour {

	public static void shareLink(string contentURL, string photoURL, string contentTitle, string contentDescription) {
		Debug.Log("==>inside socialFb.shareLink, contentURL==>" + contentURL);
		FB.ShareLink(new Uri(contentURL), contentTitle, contentDescription, new Uri(photoURL), shareLinkResult);
	}

	static void shareLinkResult(IShareResult result) {
		Debug.Log("==>socialFb.shareLinkResult, error==>" + result.Error);
	}
}
