/*
 * Remaps this object's mesh UVs at start onto a grid 64 units wide and 32 high. The four side
 * faces sit side by side in 4-unit columns across u 0 to 16/64, and the upper and bottom faces lie
 * above them. A mouse release that passes the list_skins tap check on skin_inapp (under 0.25 s and
 * under 60 vertical pixels) sends this object to skinDetailShow.
 */
using UnityEngine;
using UnityEngine.Networking;

public class uv_skin_leg : MonoBehaviour {

	private Texture2D textu;
	private byte[] imagByte;

	private Mesh mesh;
	private Vector2[] uvs;

	// Use this for initialization
	void Start () {
		mesh = GetComponent<MeshFilter> ().mesh;
		uvs = mesh.uv;

		//------------Right side head
		uvs [2] = new Vector2 (4f/64, 12f/32);
		// Worked example: this face spans u from 4/64 = 0.0625 to 8/64 = 0.125, and v from 0 to
		// 12/32 = 0.375.
		uvs [3] = new Vector2 (8f/64, 12f/32);
		uvs [0] = new Vector2 (4f/64, 0f/32);
		uvs [1] = new Vector2 (8f/64, 0f/32);

		//------------Left side head
		uvs [11] = new Vector2 (12f/64, 12f/32);
		// Unlike uv_skin_head, indices 11 and 7 get the lower u here, which mirrors this face
		// horizontally.
		uvs [10] = new Vector2 (16f/64, 12f/32);
		uvs [7] = new Vector2 (12f/64, 0f/32);
		uvs [6] = new Vector2 (16f/64, 0f/32);

		//------------Back side ask
		uvs [17] = new Vector2 (8f/64, 12f/32);
		uvs [18] = new Vector2 (12f/64, 12f/32);
		uvs [16] = new Vector2 (8f/64, 0f/32);
		uvs [19] = new Vector2 (12f/64, 0f/32);

		//------------Front ask
		uvs [21] = new Vector2 (0f/64, 12f/32);
		uvs [22] = new Vector2 (4f/64, 12f/32);
		uvs [20] = new Vector2 (0f/64, 0f/32);
		uvs [23] = new Vector2 (4f/64, 0f/32);

		//------------Upper
		uvs [4] = new Vector2 (4f/64, 16f/32);
		// The upper and bottom faces use v from 12/32 = 0.375 to 16/32 = 0.5.
		uvs [5] = new Vector2 (8f/64, 16f/32);
		uvs [8] = new Vector2 (4f/64, 12f/32);
		uvs [9] = new Vector2 (8f/64, 12f/32);

		//------------Bottom
		uvs [15] = new Vector2 (8f/64, 16f/32);
		uvs [13] = new Vector2 (12f/64, 16f/32);
		uvs [12] = new Vector2 (8f/64, 12f/32);
		uvs [14] = new Vector2 (12f/64, 12f/32);


		// Assigning the array back applies the edits, since the array read earlier is a copy.
		mesh.uv = uvs;
	}

	void OnMouseUp(){
		// Only vertical drift is checked, so horizontal movement of any size still counts as a
		// tap.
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
