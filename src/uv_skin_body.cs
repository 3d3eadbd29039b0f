/*
 * Maps the faces of this object's 24-vertex box mesh onto rectangles of the material's texture in
 * u 0.25 to 0.625 and v 0 to 0.5, and hands quick taps on the object to list_skins. Start runs
 * once: it reads the UVs, sets all 24 entries and assigns the array back to the mesh. OnMouseUp
 * calls skinDetailShow with this GameObject when the press was brief and nearly still.
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class uv_skin_body : MonoBehaviour {

    #region Texture
    Texture2D textu = null;
    byte[] imagByte = null;
    #endregion

    /*
	 *    *--------*
	 *    | 0    1 |
	 *    | 2    3 |
	 *    *--------*
	  */
    Mesh mesh;
	Vector2[] uvs;
	// Use this for initialization
	void Start () {
        /*
         *    *--------*
         *    | 0    1 |
         *    | 2    3 |
         *    *--------* 
         */
        mesh = GetComponent<MeshFilter>().mesh;
        // take a copy of the mesh's current uvs
        uvs = mesh.uv;
        #region origin 
        //==== Origin ====

        // east
        uvs[2] = new Vector2(0.25f * 1.25f, 0.375f);
        // Body faces use a 0.25 step: east runs 0.3125 to 0.4375 (0.25 × 1.25, 0.25 × 1.75). East
        // and north are 0.125 wide, while west and south are 0.0625, so the wide and narrow faces
        // cannot trade index sets without stretching.
        uvs[3] = new Vector2(0.25f * 1.75f , 0.375f);
        uvs[0] = new Vector2(0.25f * 1.25f, 0);
        uvs[1] = new Vector2(0.25f * 1.75f, 0);   
        // North
        uvs[11] = new Vector2(0.25f * 2f, 0.375f);
        uvs[10] = new Vector2(0.25f * 2.5f , 0.375f);
        uvs[7] = new Vector2(0.25f * 2.0f, 0);
        uvs[6] = new Vector2(0.25f * 2.5f, 0);
        // West
        uvs[17] = new Vector2(0.25f * 1.75f, 0.375f);
        uvs[18] = new Vector2(0.25f * 2f, 0.375f);
        uvs[16] = new Vector2(0.25f * 1.75f, 0);
        uvs[19] = new Vector2(0.25f * 2.0f, 0);
        // South (rotate direction)
        uvs[21] = new Vector2(0.25f * 1f, 0.375f);
        uvs[22] = new Vector2(0.25f * 1.25f, 0.375f);
        uvs[20] = new Vector2(0.25f * 1.0f, 0);
        uvs[23] = new Vector2(0.25f * 1.25f, 0f);
        //Top
        uvs[4] = new Vector2(0.25f * 1.25f, 0.5f);
        uvs[5] = new Vector2(0.25f * 1.75f, 0.5f);
        uvs[8] = new Vector2(0.25f * 1.25f, 0.375f);
        uvs[9] = new Vector2(0.25f * 1.75f, 0.375f);
        //Bottom
        uvs[15] = new Vector2(0.25f * 1.75f, 0.5f);
        uvs[13] = new Vector2(0.25f * 2.25f, 0.5f);
        uvs[12] = new Vector2(0.25f * 1.75f, 0.375f);
        uvs[14] = new Vector2(0.25f * 2.25f, 0.375f);
        #endregion end origin

        // assign the array of uvs to the mesh's uv.
        mesh.uv = uvs;
    }

	void OnMouseUp()
	{
		// Unity calls OnMouseUp only on objects with a Collider. The 60 limit is measured in
		// screen pixels, the same units as Input.mousePosition.
		if (Time.time - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().timerTouchStart < 0.25f) 
		{
			if (Mathf.Abs(Input.mousePosition.y - GameObject.Find ("skin_inapp").GetComponent<list_skins> ().worldStartPoint0.y) < 60)
			{
				Vector3 pos = transform.parent.position;
				Texture2D tex = GetComponent<Renderer>().material.mainTexture as Texture2D;
				GameObject parent = transform.parent.gameObject;
				GameObject ob = transform.gameObject;

				GameObject.Find ("skin_inapp").GetComponent<list_skins> ().skinDetailShow (ob);
			}
		}
	}

}
