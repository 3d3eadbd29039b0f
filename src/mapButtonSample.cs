/*
 * Holds UI references for one map entry; its mouse-up handler only writes a debug log line.
 */
using UnityEngine;
using UnityEngine.UI;

public class mapButtonSample : MonoBehaviour {
	public Button button;
	public Text mapName;
	public Image mapScreenshot;
	public Text mapDownloads;
	public Text mapLikes;

	void OnMouseUp(){
		Debug.Log ("==>in OnMouseUp()");
	}
}
