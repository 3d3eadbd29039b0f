/*
 * Remaps this object's mesh UVs once at start so that each of its six four-vertex faces shows its
 * own rectangle of the texture. A mouse release over the object counts as a tap only if it comes
 * within 0.25 seconds of the list_skins timerTouchStart on the skin_inapp object and within 60
 * vertical pixels of its worldStartPoint0. A tap passes this object to skinDetailShow.
 */
using UnityEngine;
using UnityEngine.Networking;

public class uv_skin_head : MonoBehaviour {

	private Texture2D textu;
	private byte[] imagByte;

	private Mesh mesh;
	private Vector2[] uvs;

	// Use this for initialization
	void Start () {
		// Reading .mesh gives this object its own mesh copy, so the edits do not reach other
		// objects that use the same asset. Indices up to 23 require at least 24 vertices.
		mesh = GetComponent<MeshFilter> ().mesh;
		uvs = mesh.uv;

		//------------Right side head
		uvs [2] = new Vector2 (32f/256, 3f*64/256);
		// Worked example: the side faces span u from 32/256 = 0.125 to 64/256 = 0.25, and v from
		// 2*64/256 = 0.5 to 3*64/256 = 0.75.
		uvs [3] = new Vector2 (64f/256, 3f*64/256);
		uvs [0] = new Vector2 (32f/256, 2f*64/256);
		uvs [1] = new Vector2 (64f/256, 2f*64/256);

		//------------Left side head
		uvs [10] = new Vector2 ((96f/256), 3f*64/256);
		uvs [11] = new Vector2 (128f/256, 3f*64/256);
		uvs [6] = new Vector2 ((96f/256), 2f*64/256);
		uvs [7] = new Vector2 (128f/256, 2f*64/256);

		//------------Back side ask
		uvs [17] = new Vector2 (64f/256, 3f*64/256);
		uvs [18] = new Vector2 (96f/256, 3f*64/256);
		uvs [16] = new Vector2 (64f/256, 2f*64/256);
		uvs [19] = new Vector2 (96f/256, 2f*64/256);

		//------------Front ask
		uvs [21] = new Vector2 (0f/256, 3f*64/256);
		uvs [22] = new Vector2 (32f/256, 3f*64/256);
		uvs [20] = new Vector2 (0f/256, 2f*64/256);
		uvs [23] = new Vector2 (32f/256, 2f*64/256);

		//------------Upper
		uvs [4] = new Vector2 (32f/256, 4f*64/256);
		// The upper and bottom faces take the next band up, v 0.75 to 4*64/256 = 1.0.
		uvs [5] = new Vector2 (64f/256, 4f*64/256);
		uvs [8] = new Vector2 (32f/256, 3f*64/256);
		uvs [9] = new Vector2 (64f/256, 3f*64/256);

		//------------Bottom
		uvs [15] = new Vector2 (64f/256, 4f*64/256);
		uvs [13] = new Vector2 (96f/256, 4f*64/256);
		uvs [12] = new Vector2 (64f/256, 3f*64/256);
		uvs [14] = new Vector2 (96f/256, 3f*64/256);


		// mesh.uv returned a copy, so the edited array must be assigned back before the changes
		// take effect.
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
