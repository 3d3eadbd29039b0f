/*
 * Remaps the UVs of this object's cube mesh so each of its six faces samples its own rectangle of
 * the material's texture, then reacts to taps on it. Start reads the UV array, overwrites 24
 * entries by vertex index and writes the array back. OnMouseUp uses timing and position fields of
 * the list_skins component on the object named skin_inapp to tell a tap from a drag. On a tap it
 * hands this object to skinDetailShow.
 */
using UnityEngine;

public class cube_jacket_64X64 : MonoBehaviour {

	Texture2D textu;
	byte[] imagByte;
	
	Mesh mesh;
	
	Vector2[] uvs;
	
	// Use this for initialization
	void Start ()
	{
		// MeshFilter.mesh gives this object its own mesh instance, so these UV edits do not alter
		// other objects that share the mesh asset.
		mesh = GetComponent<MeshFilter>().mesh;
		
		// mesh.uv returns a copy, and the mesh needs at least 24 vertices or the writes below
		// throw IndexOutOfRangeException.
		uvs = mesh.uv;
				
		//Front
		uvs[2] = new Vector2 (0.3125f / 1.0f, 437.5f / 1000.0f);
		// Literals such as 437.5/1000 are just 0.4375. On a 64-pixel texture, u 0.3125 to 0.4375
		// is pixels 20 to 28 and v 0.25 to 0.4375 is 16 to 28, so the front is 8 wide and 12 tall.
		uvs[3] = new Vector2 (0.4375f / 1.0f, 437.5f / 1000.0f);
		uvs[0] = new Vector2 (0.3125f / 1.0f, 250.0f / 1000.0f);
		uvs[1] = new Vector2 (0.4375f / 1.0f, 250.0f / 1000.0f);
		
		//Right
		uvs[11] = new Vector2 (500.0f / 1000.0f, 437.5f / 1000.0f);
		uvs[10] = new Vector2 (625.0f / 1000.0f, 437.5f / 1000.0f);
		uvs[7] = new Vector2 (500.0f / 1000.0f, 250.0f / 1000.0f);
		uvs[6] = new Vector2 (625.0f / 1000.0f, 250.0f / 1000.0f);
		
		//Back
		uvs[17] = new Vector2 (437.5f / 1000.0f, 437.5f / 1000.0f);
		// Back and left span only 0.0625 in u, which is 4 pixels at width 64 and half the front's
		// width.
		uvs[18] = new Vector2 (500.0f / 1000.0f, 437.5f / 1000.0f);
		uvs[16] = new Vector2 (437.5f / 1000.0f, 250.0f / 1000.0f);
		uvs[19] = new Vector2 (500.0f / 1000.0f, 250.0f / 1000.0f);
		
		//left
		uvs[21] = new Vector2 (250.0f / 1000.0f, 437.5f / 1000.0f);
		uvs[22] = new Vector2 (312.5f / 1000.0f, 437.5f / 1000.0f);
		uvs[20] = new Vector2 (250.0f / 1000.0f, 250.0f / 1000.0f);
		uvs[23] = new Vector2 (312.5f / 1000.0f, 250.0f / 1000.0f);
			

		//Top
		uvs[4] = new Vector2 (312.5f / 1000.0f, 500.0f / 1000.0f);
		// Top and bottom sit in the band v 0.4375 to 0.5 just above the sides, and the bottom is
		// the top's rectangle moved right by 0.125.
		uvs[5] = new Vector2 (437.5f / 1000.0f, 500.0f / 1000.0f);
		uvs[8] = new Vector2 (312.5f / 1000.0f, 437.5f / 1000.0f);
		uvs[9] = new Vector2 (437.5f / 1000.0f, 437.5f / 1000.0f);
		
		
		//Bottom
		uvs[15] = new Vector2 (437.5f / 1000.0f, 500.0f / 1000.0f);
		uvs[13] = new Vector2 (562.5f / 1000.0f, 500.0f / 1000.0f);
		uvs[12] = new Vector2 (437.5f / 1000.0f, 437.5f / 1000.0f);
		uvs[14] = new Vector2 (562.5f / 1000.0f, 437.5f / 1000.0f);
		

		// The write-back is required, because editing the copied array alone leaves the mesh
		// unchanged.
		mesh.uv = uvs;
	}
	
	void OnMouseUp(){
		// A tap must end within 0.25 seconds of list_skins.timerTouchStart and move less than 60
		// screen pixels vertically from worldStartPoint0. Horizontal movement is not checked, and
		// anything slower or longer is ignored as a scroll.
		if (Time.time - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().timerTouchStart < 0.25f) {
			if (Mathf.Abs (Input.mousePosition.y - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().worldStartPoint0.y) < 60.0f) {

				Vector3 uv_position = this.transform.parent.position;
				Texture2D texture = this.GetComponent<Renderer>().material.mainTexture as Texture2D;
				GameObject parentObject = this.transform.parent.gameObject;
				GameObject cubeObject = this.transform.gameObject;

				// Passes this cube's own GameObject, not its parent, to the skin list.
				GameObject.Find ("skin_inapp").GetComponent<list_skins> ().skinDetailShow (cubeObject);
			}
		}
	}
}
