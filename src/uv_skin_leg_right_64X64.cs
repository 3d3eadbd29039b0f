/*
 * Remaps this object's mesh UVs at start onto a 64 by 64 grid, using the same vertex order as
 * uv_skin_leg. The sides sit at u 0 to 16/64 and v 32/64 to 44/64, and the upper and bottom faces
 * sit at v 44/64 to 48/64. A mouse release within 0.25 s and 60 vertical pixels of the touch start
 * stored by list_skins on skin_inapp sends this object to skinDetailShow.
 */
using UnityEngine;
using UnityEngine.Networking;

public class uv_skin_leg_right_64X64 : MonoBehaviour {

	private Texture2D textu;
	private byte[] imagByte;

	private Mesh mesh;
	private Vector2[] uvs;

	// Use this for initialization
	void Start () {
		mesh = GetComponent<MeshFilter> ().mesh;
		uvs = mesh.uv;

		//------------Right side head
		uvs [2] = new Vector2 (4f/64, 44f/64);
		// Worked example: this face spans u from 4/64 = 0.0625 to 0.125, and v from 32/64 = 0.5 to
		// 44/64 = 0.6875.
		uvs [3] = new Vector2 (8f/64, 44f/64);
		uvs [0] = new Vector2 (4f/64, 32f/64);
		uvs [1] = new Vector2 (8f/64, 32f/64);

		//------------Left side head
		uvs [11] = new Vector2 (12f/64, 44f/64);
		uvs [10] = new Vector2 (16f/64, 44f/64);
		uvs [7] = new Vector2 (12f/64, 32f/64);
		uvs [6] = new Vector2 (16f/64, 32f/64);

		//------------Back side ask
		uvs [17] = new Vector2 (8f/64, 44f/64);
		uvs [18] = new Vector2 (12f/64, 44f/64);
		uvs [16] = new Vector2 (8f/64, 32f/64);
		uvs [19] = new Vector2 (12f/64, 32f/64);

		//------------Front ask
		uvs [21] = new Vector2 (0f/64, 44f/64);
		uvs [22] = new Vector2 (4f/64, 44f/64);
		uvs [20] = new Vector2 (0f/64, 32f/64);
		uvs [23] = new Vector2 (4f/64, 32f/64);

		//------------Upper
		uvs [4] = new Vector2 (4f/64, 48f/64);
		// The upper and bottom faces use v from 0.6875 to 48/64 = 0.75.
		uvs [5] = new Vector2 (8f/64, 48f/64);
		uvs [8] = new Vector2 (4f/64, 44f/64);
		uvs [9] = new Vector2 (8f/64, 44f/64);

		//------------Bottom
		uvs [15] = new Vector2 (8f/64, 48f/64);
		uvs [13] = new Vector2 (12f/64, 48f/64);
		uvs [12] = new Vector2 (8f/64, 44f/64);
		uvs [14] = new Vector2 (12f/64, 44f/64);


		// The edits reach the mesh only through this assignment, because mesh.uv returned a copy.
		mesh.uv = uvs;
	}


	void OnMouseUp(){
		if (Time.time - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().timerTouchStart < 0.25f) {
			// Only vertical drift is measured, so horizontal movement does not stop the tap.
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
