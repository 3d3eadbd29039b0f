/*
 * Remaps this object's mesh UVs at start in the same face order as uv_skin_head, but with rows
 * 32/256 high, so every face falls in the top quarter of the texture. A mouse release within 0.25
 * seconds and 60 vertical pixels of the touch start recorded by list_skins on skin_inapp passes
 * this object to skinDetailShow.
 */
using UnityEngine;
using UnityEngine.Networking;

public class uv_skin_head_64X64 : MonoBehaviour {

	private Texture2D textu;
	private byte[] imagByte;

	private Mesh mesh;
	private Vector2[] uvs;

	// Use this for initialization
	void Start () {
		mesh = GetComponent<MeshFilter> ().mesh;
		uvs = mesh.uv;

		//------------Right side head
		uvs [2] = new Vector2 (32f/256, 7f*32/256);
		// Worked example: the sides span u 0.125 to 0.25, and v from 6*32/256 = 0.75 to 7*32/256 =
		// 0.875.
		uvs [3] = new Vector2 (64f/256, 7f*32/256);
		uvs [0] = new Vector2 (32f/256, 6f*32/256);
		uvs [1] = new Vector2 (64f/256, 6f*32/256);

		//------------Left side head
		uvs [10] = new Vector2 ((96f/256), 7f*32/256);
		uvs [11] = new Vector2 (128f/256, 7f*32/256);
		uvs [6] = new Vector2 ((96f/256), 6f*32/256);
		uvs [7] = new Vector2 (128f/256, 6f*32/256);

		//------------Back side ask
		uvs [17] = new Vector2 (64f/256, 7f*32/256);
		uvs [18] = new Vector2 (96f/256, 7f*32/256);
		uvs [16] = new Vector2 (64f/256, 6f*32/256);
		uvs [19] = new Vector2 (96f/256, 6f*32/256);

		//------------Front ask
		uvs [21] = new Vector2 (0f/256, 7f*32/256);
		uvs [22] = new Vector2 (32f/256, 7f*32/256);
		uvs [20] = new Vector2 (0f/256, 6f*32/256);
		uvs [23] = new Vector2 (32f/256, 6f*32/256);

		//------------Upper
		uvs [4] = new Vector2 (32f/256, 8f*32/256);
		// The upper and bottom faces use v 0.875 to 8*32/256 = 1.0, the top edge of the texture.
		uvs [5] = new Vector2 (64f/256, 8f*32/256);
		uvs [8] = new Vector2 (32f/256, 7f*32/256);
		uvs [9] = new Vector2 (64f/256, 7f*32/256);

		//------------Bottom
		uvs [15] = new Vector2 (64f/256, 8f*32/256);
		uvs [13] = new Vector2 (96f/256, 8f*32/256);
		uvs [12] = new Vector2 (64f/256, 7f*32/256);
		uvs [14] = new Vector2 (96f/256, 7f*32/256);


		// The write-back is required, because the array read from mesh.uv is a copy.
		mesh.uv = uvs;
	}

	void OnMouseUp(){
		// GameObject.Find returns null when no active object named skin_inapp exists, and the
		// chained GetComponent call then throws.
		if (Time.time - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().timerTouchStart < 0.25f) {
			if (Mathf.Abs (Input.mousePosition.y - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().worldStartPoint0.y) < 60) {
				Vector3 local_pos = transform.parent.position;
				Texture2D texture = GetComponent<Renderer> ().material.mainTexture as Texture2D;
				GameObject game_object = transform.parent.gameObject;
				GameObject part_body = this.transform.gameObject;
				GameObject.Find ("skin_inapp").GetComponent<list_skins> ().skinDetailShow (part_body);
			}
		}
	}
}
