/*
 * Remaps this object's mesh UVs at start onto a 64 by 64 grid, using the same vertex order as
 * uv_skin_leg but placed elsewhere. The sides run across u 16/64 to 32/64 and v 0 to 12/64, and
 * the upper and bottom faces use v 12/64 to 16/64. A mouse release that passes the list_skins tap
 * check on skin_inapp sends this object to skinDetailShow.
 */
using UnityEngine;
using UnityEngine.Networking;

public class uv_skin_leg_left_64X64 : MonoBehaviour {

	private Texture2D textu;
	private byte[] imagByte;

	private Mesh mesh;
	private Vector2[] uvs;

	// Use this for initialization
	void Start () {
		mesh = GetComponent<MeshFilter> ().mesh;
		uvs = mesh.uv;

		//------------Right side head
		uvs [2] = new Vector2 (20f/64, 12f/64);
		// Worked example: this face runs from u 20/64 = 0.3125 to 24/64 = 0.375, and from v 0 to
		// 12/64 = 0.1875.
		uvs [3] = new Vector2 (24f/64, 12f/64);
		uvs [0] = new Vector2 (20f/64, 0f/64);
		uvs [1] = new Vector2 (24f/64, 0f/64);

		//------------Left side head
		uvs [11] = new Vector2 (28f/64, 12f/64);
		uvs [10] = new Vector2 (32f/64, 12f/64);
		uvs [7] = new Vector2 (28f/64, 0f/64);
		uvs [6] = new Vector2 (32f/64, 0f/64);

		//------------Back side ask
		uvs [17] = new Vector2 (24f/64, 12f/64);
		uvs [18] = new Vector2 (28f/64, 12f/64);
		uvs [16] = new Vector2 (24f/64, 0f/64);
		uvs [19] = new Vector2 (28f/64, 0f/64);

		//------------Front ask
		uvs [21] = new Vector2 (16f/64, 12f/64);
		uvs [22] = new Vector2 (20f/64, 12f/64);
		uvs [20] = new Vector2 (16f/64, 0f/64);
		uvs [23] = new Vector2 (20f/64, 0f/64);

		//------------Upper
		uvs [4] = new Vector2 (20f/64, 16f/64);
		// The upper and bottom faces use v from 0.1875 to 16/64 = 0.25.
		uvs [5] = new Vector2 (24f/64, 16f/64);
		uvs [8] = new Vector2 (20f/64, 12f/64);
		uvs [9] = new Vector2 (24f/64, 12f/64);

		//------------Bottom
		uvs [15] = new Vector2 (24f/64, 16f/64);
		uvs [13] = new Vector2 (28f/64, 16f/64);
		uvs [12] = new Vector2 (24f/64, 12f/64);
		uvs [14] = new Vector2 (28f/64, 12f/64);


		// Assigning the array back is what applies the new UVs to the mesh.
		mesh.uv = uvs;
	}


	void OnMouseUp(){
		// A press held 0.25 s or longer since timerTouchStart, or one that moved 60 or more pixels
		// vertically from worldStartPoint0, does not call skinDetailShow.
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
