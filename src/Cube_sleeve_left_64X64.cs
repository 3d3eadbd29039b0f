/*
 * Maps each face of this object's cube mesh to a rectangle in the lower-right part of the texture,
 * u 0.75 to 1.0 and v 0 to 0.25. Start pulls the UV array, rewrites 24 entries by vertex index and
 * stores it back on the mesh. OnMouseUp uses list_skins on skin_inapp to separate a quick tap from
 * a scroll. On a tap it opens that component's skin detail view for this object.
 */
using UnityEngine;

public class cube_sleeve_left_64X64 : MonoBehaviour {

	#region Fields
	Texture2D textu;
	byte[] imagByte;
	
	Mesh mesh;
	
	Vector2[] uvs;
	
	#endregion Fields
	
	#region Methods
	// Use this for initialization
	void Start ()
	{
		// Accessing mesh instantiates a copy for this object alone, so other users of the mesh
		// keep their UVs.
		mesh = GetComponent<MeshFilter>().mesh;
		
		// Indices up to 23 are written, so the mesh must have at least 24 vertices.
		uvs = mesh.uv;
		
		//Front
		uvs[2] = new Vector2 (0.8125f / 1.0f, 187.5f / 1000.0f);
		// Front is u 0.8125 to 0.875 by v 0 to 0.1875, a 4 by 12 pixel area at x 52 on a 64-pixel
		// texture.
		uvs[3] = new Vector2 (0.875f / 1.0f, 187.5f / 1000.0f);
		uvs[0] = new Vector2 (0.8125f / 1.0f, 0.0f);
		uvs[1] = new Vector2 (0.875f / 1.0f, 0.0f);
		
		//Right
		uvs[11] = new Vector2 (0.9375f, 187.5f / 1000.0f);
		// Right reaches u 1.0, the texture's right edge; left, front, back and right run in 0.0625
		// steps from 0.75.
		uvs[10] = new Vector2 (1.0f / 1.0f, 187.5f / 1000.0f);
		uvs[7] = new Vector2 (0.9375f / 1.0f, 0.0f);
		uvs[6] = new Vector2 (1.0f / 1.0f, 0.0f);
		
		//Back
		uvs[17] = new Vector2 (0.875f / 1.0f, 187.5f / 1000.0f);
		uvs[18] = new Vector2 (0.9375f / 1.0f, 187.5f / 1000.0f);
		uvs[16] = new Vector2 (0.875f /1.0f, 0.0f);
		uvs[19] = new Vector2 (0.9375f / 1.0f, 0.0f);
		
		//left
		uvs[21] = new Vector2 (0.75f, 187.5f / 1000.0f);
		uvs[22] = new Vector2 (0.8125f, 187.5f / 1000.0f);
		uvs[20] = new Vector2 (0.75f, 0.0f);
		uvs[23] = new Vector2 (0.8125f, 0.0f);
		
		//Top
		uvs[4] = new Vector2 (0.8125f / 1.0f, 0.25f / 1.0f);
		// Top and bottom use v 0.1875 to 0.25, the strip above the sides, with the bottom one
		// column to the right of the top.
		uvs[5] = new Vector2 (0.875f /1.0f, 0.25f / 1.0f);
		uvs[8] = new Vector2 (0.8125f / 1.0f, 0.1875f / 1.0f);
		uvs[9] = new Vector2 (0.875f /1.0f, 0.1875f/ 1.0f);
		
		//Bottom
		uvs[15] = new Vector2 (0.875f / 1.0f, 0.25f);
		uvs[13] = new Vector2 (0.9375f / 1.0f, 0.25f/ 1.0f);
		uvs[12] = new Vector2 (0.875f /1.0f, 0.1875f /1.0f);
		uvs[14] = new Vector2 (0.9375f/ 1.0f, 0.1875f / 1.0f);
		
		// The mesh only picks up the new coordinates once the array is assigned back.
		mesh.uv = uvs;
	}
	
	
	#endregion Methods
	void OnMouseUp(){
		// A release later than 0.25 seconds after timerTouchStart, or 60 or more pixels away
		// vertically from worldStartPoint0, is ignored.
		if (Time.time - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().timerTouchStart < 0.25f) {
			if (Mathf.Abs (Input.mousePosition.y - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().worldStartPoint0.y) < 60.0f) {

				Vector3 uv_position = this.transform.parent.position;
				Texture2D texture = this.GetComponent<Renderer>().material.mainTexture as Texture2D;
				GameObject parentObject = this.transform.parent.gameObject;
				GameObject cubeObject = this.transform.gameObject;
				
				// Sends this object, not the parent, to skinDetailShow.
				GameObject.Find ("skin_inapp").GetComponent<list_skins> ().skinDetailShow (cubeObject);
			}
		}
	}
}
