using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skins on show. A touch's start is kept so that the skin parts can tell a tap from a long
/// press or a drag; a tapped part shows its skin's detail.
/// </summary>
public class list_skins : MonoBehaviour {

	public float timerTouchStart = 0f;
	public Vector3 worldStartPoint0;

	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			timerTouchStart = Time.time;
			worldStartPoint0 = Input.mousePosition;
		}
	}

	// The part's parent is its skin: its name and its texture are shown.
	public void skinDetailShow(GameObject partBody) {
		GameObject skin = partBody.transform.parent.gameObject;
		Texture2D skinTexture = partBody.GetComponent<Renderer>().material.mainTexture as Texture2D;
		GameObject.Find("textSkinDetail").GetComponent<Text>().text = skin.name;
		GameObject.Find("imageSkinDetail").GetComponent<Image>().sprite = Sprite.Create(skinTexture, new Rect(0, 0, skinTexture.width, skinTexture.height), new Vector2(0.5f, 0.5f));
		Debug.Log("==>list_skins.skinDetailShow, skin==>" + skin.name + ", part==>" + partBody.name);
	}
}
