/*
 * Uses the same 64 by 32 rectangles as uv_skin_leg, with sides at v 0 to 0.375 and the upper and
 * bottom faces at 0.375 to 0.5. The sides are assigned to vertices differently, so their images
 * come out mirrored and the front and back strips trade places. Tap handling matches the other
 * parts: a release within 0.25 s and 60 vertical pixels of the list_skins start sends this object
 * to skinDetailShow.
 */
using UnityEngine;
using UnityEngine.Networking;

public class uv_skin_leg_left : MonoBehaviour {

	private Texture2D textu;
	private byte[] imagByte;

	private Mesh mesh;
	private Vector2[] uvs;

	// Use this for initialization
	void Start () {
		mesh = GetComponent<MeshFilter> ().mesh;
		uvs = mesh.uv;

		//------------Right side head
		uvs [3] = new Vector2 (4f/64, 12f/32);
		// Indices 3 and 1 take the lower u, the reverse of uv_skin_leg, which flips this face
		// horizontally.
		uvs [2] = new Vector2 (8f/64, 12f/32);
		uvs [1] = new Vector2 (4f/64, 0f/32);
		uvs [0] = new Vector2 (8f/64, 0f/32);

		//------------Left side head
		uvs [10] = new Vector2 (12f/64, 12f/32);
		// Indices 10 and 6 get the lower u, which is also reversed from uv_skin_leg.
		uvs [11] = new Vector2 (16f/64, 12f/32);
		uvs [6] = new Vector2 (12f/64, 0f/32);
		uvs [7] = new Vector2 (16f/64, 0f/32);

		//------------Back side ask
		uvs [21] = new Vector2 (8f/64, 12f/32);
		// Vertices 20 to 23 take the 8/64 to 12/64 strip and 16 to 19 take the 0 to 4/64 strip,
		// the opposite of uv_skin_leg.
		uvs [22] = new Vector2 (12f/64, 12f/32);
		uvs [20] = new Vector2 (8f/64, 0f/32);
		uvs [23] = new Vector2 (12f/64, 0f/32);

		//------------Front ask
		uvs [17] = new Vector2 (0f/64, 12f/32);
		uvs [18] = new Vector2 (4f/64, 12f/32);
		uvs [16] = new Vector2 (0f/64, 0f/32);
		uvs [19] = new Vector2 (4f/64, 0f/32);

		//------------Upper
		uvs [4] = new Vector2 (4f/64, 16f/32);
		// The upper and bottom faces keep exactly uv_skin_leg's values.
		uvs [5] = new Vector2 (8f/64, 16f/32);
		uvs [8] = new Vector2 (4f/64, 12f/32);
		uvs [9] = new Vector2 (8f/64, 12f/32);

		//------------Bottom
		uvs [15] = new Vector2 (8f/64, 16f/32);
		uvs [13] = new Vector2 (12f/64, 16f/32);
		uvs [12] = new Vector2 (8f/64, 12f/32);
		uvs [14] = new Vector2 (12f/64, 12f/32);


		// The write-back is needed because mesh.uv returned a copy.
		mesh.uv = uvs;
	}


	void OnMouseUp(){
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
